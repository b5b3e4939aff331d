/*
 * An AST node that pairs a name with a reference to another AST node, kept in RelatedID, on top of
 * the range and visit behaviour of RangeObject.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class VariantItem : RangeObject {
        public VariantItem(string _name, AstNode _relatedId, TextRange textRange) :
            this(textRange) {
            name = _name;
            // Stores the given node reference in a field and does not add it as a child, so visits
            // to this item never reach the related node through it.
            this.RelatedID = _relatedId;
        }

        public VariantItem() { }

        public VariantItem(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.VariantItem;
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

        public AstNode RelatedID {
            get {
                return relatedID;
            }
            set {
                relatedID = value;
            }
        }

        protected const byte VariantItemContextIDBase = 5;

        private string name;
        private AstNode relatedID;
    }
}
