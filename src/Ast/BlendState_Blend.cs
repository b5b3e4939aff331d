using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
	/// <summary>
	/// A node with no named child list. Any children it has are still visited in order when the
	/// visitor allows.
	/// </summary>
	public class BlendState_Blend : RangeObject {
		/// <summary>
		/// Without any child-list ID, the base starts at 5, the value other nodes give to their
		/// first list.
		/// </summary>
		protected const byte BlendState_BlendContextIDBase = 5;

		/// <summary>Initializes a new instance of the <see cref="BlendState_Blend"/> class.</summary>
		public BlendState_Blend(): base() {}

		/// <summary>Initializes a new instance of the <see cref="BlendState_Blend"/> class with the specified <see cref="TextRange"/>.</summary>
		/// <param name="textRange">The <see cref="TextRange"/> which this node represents.</param>
		public BlendState_Blend(TextRange textRange): base(textRange) {}

		/// <summary>Visits the <see cref="BlendState_Blend"/> node.</summary>
		/// <param name="visitor">The <see cref="AstVisitor"/> which is visiting nodes.</param>
		protected override void AcceptCore(AstVisitor visitor) {
			if (visitor.OnVisiting(this)) {
				if (this.ChildNodeCount > 0) 
					this.AcceptChildren(visitor, this.ChildNodes);
			}
			
			// Runs whether or not OnVisiting returned false, so the visitor's closing call always
			// pairs with its opening one.
			visitor.OnVisited(this);
		}

		/// <summary>
		/// Gets a string identifying the AST node type.
		/// </summary>
		public override HlslNodeType NodeType {
			get { return HlslNodeType.BlendState_Blend; }
		}

	}
}
