/*
 * A Statement subclass that adds a name and an integer position, while keeping the statement child
 * lists, the declaration links and ItemList.
 */
using System;
using System.Collections;
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class Parameter : Statement {
        /// <summary>
        /// Only this constructor creates an ItemList; a Parameter built with either other
        /// constructor has a null ItemList until one is assigned.
        /// </summary>
        public Parameter(string _name, int _index, TextRange textRange) :
            this(textRange) {
            name = _name;
            // The index is stored as given; nothing here checks its range or that it is unique
            // among siblings.
            index = _index;
            this.ItemList = new ArrayList();
        }

        public Parameter() { }

        public Parameter(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.Parameter;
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

        public int Index {
            get {
                return index;
            }
            set {
                index = value;
            }
        }

        /// <summary>
        /// Set to 7 because Statement already uses context IDs 5 and 6 for its Statements and Nodes
        /// lists.
        /// </summary>
        protected const byte ParameterContextIDBase = 7;

        private string name;
        private int index;
    }
}
