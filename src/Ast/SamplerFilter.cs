/*
 * A data-free AST node of kind SamplerFilter; it reports that kind and forwards visits to its
 * children when OnVisiting accepts the node.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class SamplerFilter : RangeObject {
        public SamplerFilter() { }

        public SamplerFilter(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.SamplerFilter;
            }
        }

        /// <summary>
        /// Left at RangeObject's 5 because no child context IDs are declared here.
        /// </summary>
        protected const byte SamplerFilterContextIDBase = 5;
    }
}
