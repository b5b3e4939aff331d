using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
	/// <summary>Represents an annotation.
	/// </summary>
	public class Annotation : RangeObject {
		/// <summary>
		/// Set by whoever builds the node. It may be null, and nothing here checks it.
		/// </summary>
		private string typeName;

		public const byte ItemContextID = 5;
		/// <summary>
		/// The next free context ID after ItemContextID, for subclasses that add their own child
		/// lists.
		/// </summary>
		protected const byte AnnotationContextIDBase = 6;

		/// <summary>Initializes a new instance of the <see cref="Annotation"/> class.</summary>
		public Annotation(): base() {}

		/// <summary>Initializes a new instance of the <see cref="Annotation"/> class with the specified <see cref="TextRange"/>.</summary>
		/// <param name="textRange">The <see cref="TextRange"/> which this node represents.</param>
		public Annotation(TextRange textRange): base(textRange) {}

		/// <summary>Visits the <see cref="Annotation"/> node.</summary>
		/// <param name="visitor">The <see cref="AstVisitor"/> which is visiting nodes.</param>
		protected override void AcceptCore(AstVisitor visitor) {
			// When OnVisiting returns false the children are skipped, but OnVisited below still
			// runs.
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
			get { return HlslNodeType.Annotation; }
		}

		public string TypeName {
			get { return typeName; }
			set { typeName = value; }
		}


		/// <summary>
		/// Gets a list of the node's member nodes.
		/// </summary>
		public IAstNodeList Items {
			// Each read builds a new wrapper over the children filed under ItemContextID. Two
			// reads never return the same object.
			get { return new AstNodeListWrapper(this, ItemContextID); }
		}
	}
}
