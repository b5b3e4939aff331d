/*
 * An AST node for a named shader state whose compile entries are its children under context ID 5,
 * read through CompileShader.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class ShaderState : RangeObject {
        public ShaderState() { }

        public ShaderState(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.ShaderState;
            }
        }

        public string Name {
            get {
                return name;
            }
            set {
                name = value;
            }
        }

        public IAstNodeList CompileShader {
            get {
                // A new wrapper bound to this node and CompileShaderContextID is built on every
                // read; nothing is cached.
                return new AstNodeListWrapper(this, CompileShaderContextID);
            }
        }

        public const byte CompileShaderContextID = 5;

        /// <summary>
        /// One past CompileShaderContextID, so a subclass would start its own IDs at 6.
        /// </summary>
        protected const byte ShaderStateContextIDBase = 6;

        private string name;
    }
}
