using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
	/// <summary>
	/// A node with no named child list. Its children, if any, are reached through ChildNodes alone.
	/// </summary>
	public class DepthStencilState_StencilOp : RangeObject {
		/// <summary>
		/// Starts at 5 since no child-list ID is declared in this class.
		/// </summary>
		protected const byte DepthStencilState_StencilOpContextIDBase = 5;

		/// <summary>Initializes a new instance of the <see cref="DepthStencilState_StencilOp"/> class.</summary>
		public DepthStencilState_StencilOp(): base() {}

		/// <summary>Initializes a new instance of the <see cref="DepthStencilState_StencilOp"/> class with the specified <see cref="TextRange"/>.</summary>
		/// <param name="textRange">The <see cref="TextRange"/> which this node represents.</param>
		public DepthStencilState_StencilOp(TextRange textRange): base(textRange) {}

		/// <summary>Visits the <see cref="DepthStencilState_StencilOp"/> node.</summary>
		/// <param name="visitor">The <see cref="AstVisitor"/> which is visiting nodes.</param>
		protected override void AcceptCore(AstVisitor visitor) {
			if (visitor.OnVisiting(this)) {
				if (this.ChildNodeCount > 0) 
					this.AcceptChildren(visitor, this.ChildNodes);
			}
			
			// Runs even after OnVisiting returned false, keeping the visitor's calls balanced.
			visitor.OnVisited(this);
		}

		/// <summary>
		/// Gets a string identifying the AST node type.
		/// </summary>
		public override HlslNodeType NodeType {
			get { return HlslNodeType.DepthStencilState_StencilOp; }
		}

	}
}
