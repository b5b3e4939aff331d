using ActiproSoftware.SyntaxEditor;
using System.Collections;

namespace CaltaZa.Ast {
	/// <summary>Represents a function.
	/// </summary>
	public class Function : Statement {
		private string typeName;
		private string name;
        private string description;
        private string jpnDescription;

		/// <summary>
		/// Kept apart from the children under NodeContextID. DisplayText reads this list, not
		/// Nodes.
		/// </summary>
		public ArrayList Parameters {
			get { return this.parameters; }
			set { this.parameters = value; }
		}
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }
        public string JpnDescription
        {
            get { return this.jpnDescription; }
            set { this.jpnDescription = value; }
        }

		/// <summary>
		/// Nodes lists only children filed under this ID. The base for subclass IDs is 8, one past
		/// it.
		/// </summary>
		public const byte NodeContextID = 7;
		protected const byte FunctionContextIDBase = 8;

		private ArrayList parameters;

		/// <summary>
		/// Hands both declaration sets to Statement. No field of this class is set here.
		/// </summary>
		public Function(DeclaresList declslist, Declares decls): base(declslist, decls) {}

		/// <summary>Initializes a new instance of the <see cref="Function"/> class.</summary>
		public Function(): base() {}

		/// <summary>Initializes a new instance of the <see cref="Function"/> class with the specified <see cref="TextRange"/>.</summary>
		/// <param name="textRange">The <see cref="TextRange"/> which this node represents.</param>
		public Function(TextRange textRange): base(textRange) {}

		/// <summary>Visits the <see cref="Function"/> node.</summary>
		/// <param name="visitor">The <see cref="AstVisitor"/> which is visiting nodes.</param>
		protected override void AcceptCore(AstVisitor visitor) {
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
			get { return HlslNodeType.Function; }
		}
		
		/// <summary>
		/// Gets the type name.
		/// </summary>
		public string TypeName {
			get { return typeName; }
			set { typeName = value; }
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
		public IAstNodeList Nodes {
			get { return new AstNodeListWrapper(this, NodeContextID); }
		}

		/// <summary>
		/// Gets the text the represents the name of the node in user interface elements (such as explorer trees) where character formatting is supported.
		/// </summary>
		public override string DisplayText {
			get {
				// For example, type "float4", name "main" and parameters shown as "float2 uv" and
				// "float t" give "float4 main(float2 uv, float t)". With no parameters the result
				// is "float4 main()".
				string display = this.typeName + " " + this.name + "(";
				// Needs Parameters to be non-null and every entry to be an AstNode. The first
				// entry is written without a separator, so commas fall only between entries.
				if ((this.Parameters).Count > 0) {
					display += (this.Parameters[0] as AstNode).DisplayText;
					for (int i = 1; i < this.Parameters.Count; i++) {
						display += ", " + (this.Parameters[i] as AstNode).DisplayText;
					}
				}
				return display + ")";
			}
		}
	}
}
