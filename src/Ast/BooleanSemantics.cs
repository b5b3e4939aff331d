using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
	/// <summary>
	/// A node with no named child list. Children, if present, are reached only through ChildNodes.
	/// </summary>
	public class BooleanSemantics : RangeObject {
		/// <summary>
		/// No child-list ID is declared, so the free range starts at 5.
		/// </summary>
		protected const byte BooleanSemanticsContextIDBase = 5;

		/// <summary>Initializes a new instance of the <see cref="BooleanSemantics"/> class.</summary>
		public BooleanSemantics(): base() {}

		/// <summary>Initializes a new instance of the <see cref="BooleanSemantics"/> class with the specified <see cref="TextRange"/>.</summary>
		/// <param name="textRange">The <see cref="TextRange"/> which this node represents.</param>
		public BooleanSemantics(TextRange textRange): base(textRange) {}

		/// <summary>Visits the <see cref="BooleanSemantics"/> node.</summary>
		/// <param name="visitor">The <see cref="AstVisitor"/> which is visiting nodes.</param>
		protected override void AcceptCore(AstVisitor visitor) {
			if (visitor.OnVisiting(this)) {
				if (this.ChildNodeCount > 0) 
					this.AcceptChildren(visitor, this.ChildNodes);
			}
			
			// Called even when OnVisiting declined the children, keeping the visitor's calls
			// balanced.
			visitor.OnVisited(this);
		}
		
		/// <summary>
		/// Gets a string identifying the AST node type.
		/// </summary>
		public override HlslNodeType NodeType {
			get { return HlslNodeType.BooleanSemantics; }
		}
	}
}
