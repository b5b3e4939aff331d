/*
 * An AST node for a named group of state settings, whose settings are its children under context
 * ID 5, read through Parameters.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class StateGroup : RangeObject {
        public StateGroup() { }

        public StateGroup(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.StateGroup;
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
                // Every read returns a new wrapper bound to this node and ParameterContextID.
                return new AstNodeListWrapper(this, ParameterContextID);
            }
        }

        public const byte ParameterContextID = 5;

        /// <summary>
        /// One past ParameterContextID, leaving 6 onward for subclasses.
        /// </summary>
        protected const byte StateGroupContextIDBase = 6;

        private string name;
    }
}
