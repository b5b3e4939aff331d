/*
 * An AST node for a named struct declaration whose members are its children under context ID 5,
 * read through Members.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class StructDeclare : RangeObject {
        public StructDeclare(string _name, TextRange textRange) :
            this(textRange) {
            name = _name;
        }

        public StructDeclare() { }

        public StructDeclare(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.StructDeclare;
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

        public IAstNodeList Members {
            get {
                // A new wrapper bound to this node and MemberContextID is created on each read.
                return new AstNodeListWrapper(this, MemberContextID);
            }
        }

        /// <summary>
        /// Set to 6, one past MemberContextID, even though it is declared before that constant.
        /// </summary>
        protected const byte StructDeclareContextIDBase = 6;

        public const byte MemberContextID = 5;

        private string name;

        public override string DisplayText {
            get {
                // A struct named "Light" displays as "Name Light"; an unset name gives "Name ".
                return "Name " + name;
            }
        }
    }
}
