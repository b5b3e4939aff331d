/*
 * A data-free AST node of kind TextureSemantics; it adds only that kind to RangeObject and
 * forwards visits to its children when OnVisiting accepts the node.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class TextureSemantics : RangeObject {
        public TextureSemantics() { }

        public TextureSemantics(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.TextureSemantics;
            }
        }

        /// <summary>
        /// Remains at 5, the RangeObject base, because this class declares no child context IDs.
        /// </summary>
        protected const byte TextureSemanticsContextIDBase = 5;
    }
}
