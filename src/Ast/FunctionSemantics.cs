/*
 * An AST node of kind FunctionSemantics that stores nothing of its own; it only reports that kind
 * and passes visits on to its children.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class FunctionSemantics : RangeObject {
        public FunctionSemantics() { }

        public FunctionSemantics(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.FunctionSemantics;
            }
        }

        /// <summary>
        /// Stays at 5, the same value as RangeObjectContextIDBase, because this class declares no
        /// child context IDs of its own.
        /// </summary>
        protected const byte FunctionSemanticsContextIDBase = 5;
    }
}
