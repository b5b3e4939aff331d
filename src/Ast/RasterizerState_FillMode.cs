/*
 * A data-free AST node of kind RasterizerState_FillMode; apart from that kind it relies on
 * RangeObject, forwarding visits to its children when the visitor accepts it.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class RasterizerState_FillMode : RangeObject {
        public RasterizerState_FillMode() { }

        public RasterizerState_FillMode(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.RasterizerState_FillMode;
            }
        }

        /// <summary>
        /// Kept at 5, matching RangeObject, because no child context IDs are added here.
        /// </summary>
        protected const byte RasterizerState_FillModeContextIDBase = 5;
    }
}
