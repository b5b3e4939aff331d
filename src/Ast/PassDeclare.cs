/*
 * An AST node for a pass that exposes its children as two lists keyed by context ID: state groups
 * under 5 and shader states under 6.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class PassDeclare : RangeObject {
        public PassDeclare() { }

        public PassDeclare(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.PassDeclare;
            }
        }

        public IAstNodeList StateGroupList {
            get {
                // Each read creates a new wrapper bound to this node and the given context ID; no
                // list object is cached between reads.
                return new AstNodeListWrapper(this, StateGroupListContextID);
            }
        }

        public IAstNodeList ShaderStateList {
            get {
                return new AstNodeListWrapper(this, ShaderStateListContextID);
            }
        }

        public const byte StateGroupListContextID = 5;

        public const byte ShaderStateListContextID = 6;

        /// <summary>
        /// One past the two list IDs used here, leaving 7 onward for any subclass.
        /// </summary>
        protected const byte PassDeclareContextIDBase = 7;
    }
}
