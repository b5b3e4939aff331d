/*
 * A data-free AST node of kind ObjectFunction; beyond RangeObject it only reports that kind and
 * forwards visits to its children when OnVisiting accepts the node.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class ObjectFunction : RangeObject {
        public ObjectFunction() { }

        public ObjectFunction(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.ObjectFunction;
            }
        }

        protected const byte ObjectFunctionContextIDBase = 5;
    }
}
