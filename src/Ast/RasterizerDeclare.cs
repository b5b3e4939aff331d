/*
 * An AST node for a named rasterizer declaration whose settings are its children under context ID
 * 5, read through Parameters.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class RasterizerDeclare : RangeObject {
        public RasterizerDeclare() { }

        public RasterizerDeclare(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.RasterizerDeclare;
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

        public IAstNodeList Parameters {
            get {
                // A new wrapper is created on every read, so callers never share a cached list
                // object.
                return new AstNodeListWrapper(this, ParameterContextID);
            }
        }

        public const byte ParameterContextID = 5;

        /// <summary>
        /// One past ParameterContextID, so a subclass would start its own context IDs at 6.
        /// </summary>
        protected const byte RasterizerDeclareContextIDBase = 6;

        private string name;
    }
}
