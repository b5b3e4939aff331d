using System.Collections;
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
	/// <summary>
	/// Represents a parsed Hlsl document and compilation unit.
	/// </summary>
	public class CompilationUnit : Statement, ICompilationUnit, ISemanticParseData{
		/// <summary>
		/// Stored as given, with no check for null or uniqueness.
		/// </summary>
		private string  sourceKey;
		private bool hasLanguageTransitions;
		private ArrayList syntaxErrors;

		/// <summary>
		/// Children filed under this ID make up Functions. The base for subclass IDs is 8, one past
		/// it.
		/// </summary>
		public const byte FunctionContextID = 7;
		protected const byte CompilationUnitContextIDBase = 8;

		/// <summary>Initializes a new instance of the <b>CompilationUnit</b> class.</summary>
		public CompilationUnit(): base() {}
		
		/// <summary>Initializes a new instance of the <b>CompilationUnit</b> class with the specified <see cref="TextRange"/>.</summary>
		/// <param name="textRange">The <see cref="TextRange"/> which this node represents.</param>
		public CompilationUnit(TextRange textRange) : base(textRange) {}

		/// <summary>Visits the <b>CompilationUnit</b> node.</summary>
		/// <param name="visitor">The <see cref="AstVisitor"/> which is visiting nodes.</param>
		protected override void AcceptCore(AstVisitor visitor) {
			// When OnVisiting returns false the functions and other children are skipped, but
			// OnVisited still runs.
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
			get { return HlslNodeType.CompilationUnit; }
		}
		
		/// <summary>
		/// Gets a list of the node's member nodes.
		/// </summary>
		public IAstNodeList Functions {
			get { return new AstNodeListWrapper(this, FunctionContextID); }
		}

		/// <summary>
		/// Gets the key that identifies the source.
		/// </summary>
		public string SourceKey { 
			get { return sourceKey; }
			set { sourceKey = value; }
		}

		// ICompilationUnit

		bool ICompilationUnit.ShouldVisitChildNodesForOutlining(IAstNode node) {
			// Outlining always descends into every child node, whatever its type.
			return true;
		}
		
		void ICompilationUnit.UpdateOutliningParser(CollapsibleNodeOutliningParser outliningParser) {
		}
		
		// Properties
		
		/// <summary>
		/// Gets a value indicating whether the object has errors.
		/// </summary>
		public bool HasErrors {
			// Reads the field directly, so checking for errors never allocates the list. A list
			// that was never read or is empty gives false.
			get { return (this.syntaxErrors != null) && (this.syntaxErrors.Count > 0); }
		}

		/// <summary>Gets or sets a value indicating whether the compilation unit has language transitions.</summary>
		public bool HasLanguageTransitions {
			get { return this.hasLanguageTransitions; }
			set { this.hasLanguageTransitions = value; }
		}
		
		/// <summary>
		/// Gets a value indicating whether this <see cref="CompilationUnit"/> represents the root node of a nested language.
		/// </summary>
		/// <value>
		/// <c>true</c> if this <see cref="CompilationUnit"/> represents the root node of a nested language; otherwise, <c>false</c>. The default is <c>false</c>.
		/// </value>
		public override bool IsLanguageRoot {
			get { return true; }
		}
		
		/// <summary>Gets the syntax errors.</summary>
		/// <value>An <see cref="IList"/> that contains <see cref="SyntaxError"/> instances.</value>
		public IList SyntaxErrors {
			get {
				// Created on first read. Callers add errors through the returned list, which then
				// feeds HasErrors.
				if (this.syntaxErrors == null)
					this.syntaxErrors = new ArrayList();
				
				return this.syntaxErrors;
			}
		}
		
		public bool ContainsFunctionName(string name) {
			// Every entry under FunctionContextID must be a Function, or the cast throws.
			foreach (object item in this.Functions)
				if (((Function)item).Name == name)
					return true;
			
			return false;
		}
		
		public bool TryGetFunctionName(string name, out Function function) {
			// Returns the first match in child order, so a later function with the same name is
			// never found. A null name matches a function whose Name is null.
			foreach (Function item in this.Functions)
				if (item.Name == name) {
					function = item;
					return true;
				}
			
			function = null;
			return false;
		}

		/// <summary>
		/// The same first-match search as TryGetFunctionName, returning null when nothing matches.
		/// </summary>
		public Function FindFunction(string name) {
			foreach (Function item in this.Functions)
				if (item.Name == name)
					return item;
			
			return null;
		}
	}
}
