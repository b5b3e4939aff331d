/*
 * An AST node for an integer literal that keeps the literal's source text as a string instead of a
 * parsed number, and marks it for display with an "Integer " prefix. It adds no child lists;
 * visits are forwarded to its children as in the other node classes.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class IntegerConstant : Constant {

        #region Constructors
        public IntegerConstant(string _constant, TextRange textRange) :
            this(textRange) {
            // The text is stored exactly as given; nothing here parses it, so no range or overflow
            // check happens at this point.
            constant = _constant;
        }

        public IntegerConstant() { }

        public IntegerConstant(TextRange textRange) :
            base(textRange) { }

        #endregion

        #region Ast Methods
        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }
        #endregion

        #region Properties
        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.IntegerConstant;
            }
        }

        public string Constant {
            get {
                return constant;
            }
            set {
                constant = value;
            }
        }

        public override string DisplayText {
            get {
                // A constant with text "42" displays as "Integer 42"; a null constant gives
                // "Integer ".
                return "Integer " + constant;
            }
        }
        #endregion

        #region Fields
        protected const byte IntegerConstantContextIDBase = 5;

        private string constant;
        #endregion
    }
}
