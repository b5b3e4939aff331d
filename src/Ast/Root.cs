/*
 * A data-free AST node of kind Root that adds nothing to RangeObject except that kind and the
 * usual forwarding of visits to its children.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class Root : RangeObject {
        public Root() { }

        public Root(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.Root;
            }
        }

        /// <summary>
        /// No child context IDs are declared here, so the value stays at 5.
        /// </summary>
        protected const byte RootContextIDBase = 5;
    }
}
