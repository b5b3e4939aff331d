using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
	/// <summary>
	/// A named declaration whose parameters are kept as children under ParameterContextID.
	/// </summary>
	public class DepthStencilDeclare : RangeObject {
		private string name;

		/// <summary>
		/// Parameters includes only children filed under this ID. Children under other IDs are not
		/// listed there.
		/// </summary>
		public const byte ParameterContextID = 5;
		protected const byte DepthStencilDeclareContextIDBase = 6;

		/// <summary>Initializes a new instance of the <see cref="DepthStencilDeclare"/> class.</summary>
		public DepthStencilDeclare(): base() {}

		/// <summary>Initializes a new instance of the <see cref="DepthStencilDeclare"/> class with the specified <see cref="TextRange"/>.</summary>
		/// <param name="textRange">The <see cref="TextRange"/> which this node represents.</param>
		public DepthStencilDeclare(TextRange textRange): base(textRange) {}

		/// <summary>Visits the <see cref="DepthStencilDeclare"/> node.</summary>
		/// <param name="visitor">The <see cref="AstVisitor"/> which is visiting nodes.</param>
		protected override void AcceptCore(AstVisitor visitor) {
			// If OnVisiting returns false the parameters are not visited, yet OnVisited still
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
			get { return HlslNodeType.DepthStencilDeclare; }
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		public string Name {
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Gets a list of the node's member nodes.
		/// </summary>
		public IAstNodeList Parameters {
			// A new wrapper is built each time this is read, so two reads are not the same object.
			get { return new AstNodeListWrapper(this, ParameterContextID); }
		}
	}
}
