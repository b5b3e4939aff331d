/*
 * An AST node for a technique whose passes are its children under context ID 5, exposed as
 * PassList.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class TechniqueDeclare : RangeObject {
        public TechniqueDeclare() { }

        public TechniqueDeclare(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.TechniqueDeclare;
            }
        }

        public IAstNodeList PassList {
            get {
                // Each read builds a new wrapper rather than returning a stored list.
                return new AstNodeListWrapper(this, PassListContextID);
            }
        }

        public const byte PassListContextID = 5;

        /// <summary>
        /// One past PassListContextID, so subclasses would start their context IDs at 6.
        /// </summary>
        protected const byte TechniqueDeclareContextIDBase = 6;
    }
}
