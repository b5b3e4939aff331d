using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
	/// <summary>
	/// A node with no named child list. Children, if any, are visited through ChildNodes.
	/// </summary>
	public class FloatSemantics : RangeObject {
		/// <summary>
		/// No child-list ID is declared, so the base is 5.
		/// </summary>
		protected const byte FloatSemanticsContextIDBase = 5;

		/// <summary>Initializes a new instance of the <see cref="FloatSemantics"/> class.</summary>
		public FloatSemantics(): base() {}

		/// <summary>Initializes a new instance of the <see cref="FloatSemantics"/> class with the specified <see cref="TextRange"/>.</summary>
		/// <param name="textRange">The <see cref="TextRange"/> which this node represents.</param>
		public FloatSemantics(TextRange textRange): base(textRange) {}

		/// <summary>Visits the <see cref="FloatSemantics"/> node.</summary>
		/// <param name="visitor">The <see cref="AstVisitor"/> which is visiting nodes.</param>
		protected override void AcceptCore(AstVisitor visitor) {
			if (visitor.OnVisiting(this)) {
				if (this.ChildNodeCount > 0) 
					this.AcceptChildren(visitor, this.ChildNodes);
			}
			
			// Runs even if OnVisiting declined the children.
			visitor.OnVisited(this);
		}
		
		/// <summary>
		/// Gets a string identifying the AST node type.
		/// </summary>
		public override HlslNodeType NodeType {
			get { return HlslNodeType.FloatSemantics; }
		}
	}
}
