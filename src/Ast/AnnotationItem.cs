using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
	/// <summary>Represents an annotation item.
	/// </summary>
	public class AnnotationItem : RangeObject {
		private string typeName;
		private string name;
		/// <summary>
		/// No child-list ID is declared here, so the base stays at 5 instead of one past an ID.
		/// </summary>
		protected const byte AnnotationItemContextIDBase = 5;

		/// <summary>Initializes a new instance of the <see cref="AnnotationItem"/> class.</summary>
		public AnnotationItem(string _typename, string _name, TextRange textRange): this(textRange) {
			typeName = _typename;
			name = _name;
		}

		/// <summary>Initializes a new instance of the <see cref="AnnotationItem"/> class.</summary>
		public AnnotationItem(): base() {}

		/// <summary>Initializes a new instance of the <see cref="AnnotationItem"/> class with the specified <see cref="TextRange"/>.</summary>
		/// <param name="textRange">The <see cref="TextRange"/> which this node represents.</param>
		public AnnotationItem(TextRange textRange): base(textRange) {}

		/// <summary>Visits the <see cref="AnnotationItem"/> node.</summary>
		/// <param name="visitor">The <see cref="AstVisitor"/> which is visiting nodes.</param>
		protected override void AcceptCore(AstVisitor visitor) {
			// A false return skips the children but not OnVisited, so the visitor's opening and
			// closing calls stay paired.
			if (visitor.OnVisiting(this)) {
				if (this.ChildNodeCount > 0) 
					this.AcceptChildren(visitor, this.ChildNodes);
			}
			
			visitor.OnVisited(this);
		}

		/// <summary>
		/// Gets a string identifying the AST node type.
		/// </summary>
		public override HlslNodeType NodeType {
			get { return HlslNodeType.AnnotationItem; }
		}

		public string TypeName {
			get { return typeName; }
			set { typeName = value; }
		}
		public string Name {
			get { return name; }
			set { name = value; }
		}
	}
}
