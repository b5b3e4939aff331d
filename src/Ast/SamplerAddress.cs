/*
 * A data-free AST node of kind SamplerAddress; it reports that kind and forwards visits to its
 * children only when OnVisiting accepts the node.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class SamplerAddress : RangeObject {
        public SamplerAddress() { }

        public SamplerAddress(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.SamplerAddress;
            }
        }

        /// <summary>
        /// Equal to RangeObject's base of 5, as no child context IDs are declared here.
        /// </summary>
        protected const byte SamplerAddressContextIDBase = 5;
    }
}
