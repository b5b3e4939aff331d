using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
	public class FloatingConstant : Constant {
		private string constant;

		/// <summary>
		/// Shares 5 with Constant, since neither class declares a child-list ID.
		/// </summary>
		protected const byte FloatingConstantContextIDBase = 5;
		/// <summary>
		/// Chains to the range constructor before storing the text, so the range is set first. The
		/// literal is kept as text and is not parsed.
		/// </summary>
		public FloatingConstant(string _constant, TextRange textRange): this(textRange) {
			constant = _constant;
		}
		/// <summary>Initializes a new instance of the <see cref="FloatingConstant"/> class.</summary>
		public FloatingConstant(): base() {}

		/// <summary>Initializes a new instance of the <see cref="FloatingConstant"/> class with the specified <see cref="TextRange"/>.</summary>
		/// <param name="textRange">The <see cref="TextRange"/> which this node represents.</param>
		public FloatingConstant(TextRange textRange): base(textRange) {}

		/// <summary>Visits the <see cref="FloatingConstant"/> node.</summary>
		/// <param name="visitor">The <see cref="AstVisitor"/> which is visiting nodes.</param>
		protected override void AcceptCore(AstVisitor visitor) {
			// Binds to OnVisiting(FloatingConstant), not the Constant overload, because this has
			// static type FloatingConstant here.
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
			get { return HlslNodeType.FloatingConstant; }
		}

		public string Constant {
			get { return constant; }
			set { constant = value; }
		}
		
		/// <summary>
		/// Gets the text the represents the name of the node in user interface elements (such as explorer trees) where character formatting is supported.
		/// </summary>
		public override string DisplayText {
			get {
				// For example, "1.5" displays as "Float 1.5", and a null constant gives "Float ".
				return "Float " + constant;
			}
		}
	}
}
