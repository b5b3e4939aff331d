/*
 * A RangeObject node that carries only a name and forwards visits to its children when the visitor
 * accepts it.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class Member : RangeObject {
        /// <summary>
        /// Chains to the parameterless constructor, so a member built from a name alone has no text
        /// range; one can be given later through SetRange.
        /// </summary>
        public Member(string _name) :
            this() {
            this.Name = _name;
        }

        public Member() { }

        public Member(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.Member;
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

        /// <summary>
        /// No child context IDs are declared here, so the base stays at RangeObject's 5.
        /// </summary>
        protected const byte MemberContextIDBase = 5;

        private string name;
    }
}
