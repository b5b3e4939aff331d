/*
 * A data-free AST node of kind RasterizerState_CullMode; it only reports that kind and forwards
 * visits to its children when OnVisiting accepts the node.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class RasterizerState_CullMode : RangeObject {
        public RasterizerState_CullMode() { }

        public RasterizerState_CullMode(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.RasterizerState_CullMode;
            }
        }

        /// <summary>
        /// Left at 5, the RangeObject base, since this class declares no child context IDs.
        /// </summary>
        protected const byte RasterizerState_CullModeContextIDBase = 5;
    }
}
