/*
 * A data-free AST node of kind SamplerComparisonFunc; besides that kind it only forwards visits to
 * its children when OnVisiting returns true.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class SamplerComparisonFunc : RangeObject {
        public SamplerComparisonFunc() { }

        public SamplerComparisonFunc(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.SamplerComparisonFunc;
            }
        }

        /// <summary>
        /// Stays at 5, the RangeObject base, because this class declares no child context IDs.
        /// </summary>
        protected const byte SamplerComparisonFuncContextIDBase = 5;
    }
}
