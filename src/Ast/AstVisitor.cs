/*
 * Base class for walking the HLSL syntax tree through paired hooks. AstNode.Accept calls
 * OnPreVisiting first. The node's AcceptCore then calls the OnVisiting overload for its own class,
 * walks its ChildNodes if that returned true, and calls the matching OnVisited. Accept ends with
 * OnPostVisited. Every hook here does nothing or returns true, so a subclass overrides only the
 * node kinds it needs and still gets a full depth-first walk. For a parent with one child the
 * order is: pre, visiting, the child's four calls, visited, then post on the parent.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
	/// <summary>
	/// Base class for HLSL AST visitors.
	/// </summary>
	public abstract class AstVisitor {

		/// <summary>Handles post-visiting an AST node.</summary>
		/// <param name="node">The <see cref="AstNode"/> that was visited.</param>
		public virtual void OnPostVisited(AstNode node) {}

		/// <summary>Handles pre-visiting an AST node.</summary>
		/// <param name="node">The <see cref="AstNode"/> being visited.</param>
		public virtual bool OnPreVisiting(AstNode node) {
			// Returning false skips the node's AcceptCore, so neither its OnVisiting nor its
			// OnVisited overload runs and its children are not walked. OnPostVisited is still
			// called for that node.
			return true;
		}

		/// <summary>Handles visiting an <see cref="CompilationUnit"/> node.</summary>
		/// <param name="node">The <see cref="CompilationUnit"/> node being visited.</param>
		public virtual bool OnVisiting(CompilationUnit node) {
			// Returning false here skips every child of the document root, but
			// OnVisited(CompilationUnit) and OnPostVisited still follow.
			return true;
		}
		
		/// <summary>Handles visiting a <see cref="RangeObject"/> node.</summary>
		/// <param name="node">The <see cref="RangeObject"/> node being visited.</param>
		public virtual bool OnVisiting(RangeObject node) {
			// The shown classes derived from RangeObject pass this with their own static type, so
			// overload resolution binds them to their more specific overloads, not this one. For
			// example, overriding this method does not catch an Annotation.
			return true;
		}
		
		public virtual bool OnVisiting(Function node) {
			return true;
		}
		
		/// <summary>
		/// CompilationUnit and Function derive from Statement, but their AcceptCore calls bind to
		/// their own overloads, so this one does not fire for them.
		/// </summary>
		public virtual bool OnVisiting(Statement node) {
			return true;
		}
		
		public virtual bool OnVisiting(Root node) {
			return true;
		}
		
		public virtual bool OnVisiting(SamplerDeclare node) {
			return true;
		}
		
		public virtual bool OnVisiting(BlendStateDeclare node) {
			return true;
		}
		
		public virtual bool OnVisiting(DepthStencilDeclare node) {
			return true;
		}
		
		public virtual bool OnVisiting(RasterizerDeclare node) {
			return true;
		}
		
		public virtual bool OnVisiting(SamplerFilter node) {
			return true;
		}
		
		public virtual bool OnVisiting(SamplerAddress node) {
			return true;
		}
		
		public virtual bool OnVisiting(SamplerComparisonFunc node) {
			return true;
		}
		
		public virtual bool OnVisiting(BlendState_Blend node) {
			return true;
		}
		
		public virtual bool OnVisiting(BlendState_BlendOp node) {
			return true;
		}
		
		public virtual bool OnVisiting(DepthStencilState_CompFunc node) {
			return true;
		}
		
		public virtual bool OnVisiting(DepthStencilState_StencilOp node) {
			return true;
		}
		
		public virtual bool OnVisiting(RasterizerState_FillMode node) {
			return true;
		}
		
		public virtual bool OnVisiting(RasterizerState_CullMode node) {
			return true;
		}
		
		public virtual bool OnVisiting(BooleanValue node) {
			return true;
		}
		
		public virtual bool OnVisiting(FunctionSemantics node) {
			return true;
		}
		
		/// <summary>
		/// The overload is picked by the calling AcceptCore from the node's own class, so seeing
		/// every kind of semantics node means overriding each of these overloads separately.
		/// </summary>
		public virtual bool OnVisiting(Float4x4Semantics node) {
			return true;
		}
		
		public virtual bool OnVisiting(Float4Semantics node) {
			return true;
		}
		
		public virtual bool OnVisiting(Float2Semantics node) {
			return true;
		}
		
		public virtual bool OnVisiting(FloatSemantics node) {
			return true;
		}
		
		public virtual bool OnVisiting(TextureSemantics node) {
			return true;
		}
		
		public virtual bool OnVisiting(BooleanSemantics node) {
			return true;
		}
		
		/// <summary>Handles visiting an <see cref="Annotation"/> node.</summary>
		/// <param name="node">The <see cref="Annotation"/> node being visited.</param>
		public virtual bool OnVisiting(Annotation node) {
			// Returning false skips all of the annotation's ChildNodes, while
			// OnVisited(Annotation) is still called for it.
			return true;
		}
		
		/// <summary>Handles visiting an <see cref="AnnotationItem"/> node.</summary>
		/// <param name="node">The <see cref="AnnotationItem"/> node being visited.</param>
		public virtual bool OnVisiting(AnnotationItem node) {
			return true;
		}
		
		public virtual bool OnVisiting(ObjectFunction node) {
			return true;
		}
		
		public virtual bool OnVisiting(Member node) {
			return true;
		}
		
		public virtual bool OnVisiting(StructDeclare node) {
			return true;
		}
		
		public virtual bool OnVisiting(TechniqueDeclare node) {
			return true;
		}
		
		public virtual bool OnVisiting(PassDeclare node) {
			return true;
		}
		
		public virtual bool OnVisiting(StateGroup node) {
			return true;
		}
		
		public virtual bool OnVisiting(ShaderState node) {
			return true;
		}
		
		public virtual bool OnVisiting(CompileShader node) {
			return true;
		}
		
		public virtual bool OnVisiting(Parameter node) {
			return true;
		}
		
		public virtual bool OnVisiting(VariantItem node) {
			return true;
		}
		
		/// <summary>
		/// FloatingConstant derives from Constant, but its AcceptCore calls
		/// OnVisiting(FloatingConstant), so a floating constant never reaches this overload.
		/// </summary>
		public virtual bool OnVisiting(Constant node) {
			return true;
		}
		
		public virtual bool OnVisiting(IntegerConstant node) {
			return true;
		}
		
		public virtual bool OnVisiting(FloatingConstant node) {
			return true;
		}
		
		public virtual bool OnVisiting(Identifier node) {
			return true;
		}
		
		public virtual bool OnVisiting(SimpleName node) {
			return true;
		}
		
		/// <summary>Handles post-visiting a <see cref="CompilationUnit"/> node.</summary>
		/// <param name="node">The <see cref="CompilationUnit"/> node that was visited.</param>
		public virtual void OnVisited(CompilationUnit node) {}

		/// <summary>Handles post-visiting a <see cref="RangeObject"/> node.</summary>
		/// <param name="node">The <see cref="RangeObject"/> node that was visited.</param>
		public virtual void OnVisited(RangeObject node) {}
		
		/// <summary>
		/// OnVisited runs after the children whether or not the matching OnVisiting returned true.
		/// Code here must not assume the children were walked.
		/// </summary>
		public virtual void OnVisited(Function node) {}
		
		public virtual void OnVisited(Statement node) {}
		
		public virtual void OnVisited(Root node) {}
		
		public virtual void OnVisited(SamplerDeclare node) {}
		
		public virtual void OnVisited(BlendStateDeclare node) {}
		
		public virtual void OnVisited(DepthStencilDeclare node) {}
		
		public virtual void OnVisited(RasterizerDeclare node) {}
		
		public virtual void OnVisited(SamplerFilter node) {}
		
		public virtual void OnVisited(SamplerAddress node) {}
		
		public virtual void OnVisited(SamplerComparisonFunc node) {}
		
		public virtual void OnVisited(BlendState_Blend node) {}
		
		public virtual void OnVisited(BlendState_BlendOp node) {}
		
		public virtual void OnVisited(DepthStencilState_CompFunc node) {}
		
		public virtual void OnVisited(DepthStencilState_StencilOp node) {}
		
		public virtual void OnVisited(RasterizerState_FillMode node) {}
		
		public virtual void OnVisited(RasterizerState_CullMode node) {}
		
		public virtual void OnVisited(BooleanValue node) {}
		
		public virtual void OnVisited(FunctionSemantics node) {}
		
		public virtual void OnVisited(Float4x4Semantics node) {}
		
		public virtual void OnVisited(Float4Semantics node) {}
		
		public virtual void OnVisited(Float2Semantics node) {}
		
		public virtual void OnVisited(FloatSemantics node) {}
		
		public virtual void OnVisited(TextureSemantics node) {}
		
		public virtual void OnVisited(BooleanSemantics node) {}
		
		/// <summary>Handles post-visiting an <see cref="Annotation"/> node.</summary>
		/// <param name="node">The <see cref="Annotation"/> node that was visited.</param>
		public virtual void OnVisited(Annotation node) {}

		/// <summary>Handles post-visiting an <see cref="AnnotationItem"/> node.</summary>
		/// <param name="node">The <see cref="AnnotationItem"/> node that was visited.</param>
		public virtual void OnVisited(AnnotationItem node) {}
		
		public virtual void OnVisited(ObjectFunction node) {}
		
		public virtual void OnVisited(Member node) {}
		
		public virtual void OnVisited(StructDeclare node) {}
		
		public virtual void OnVisited(TechniqueDeclare node) {}
		
		public virtual void OnVisited(PassDeclare node) {}
		
		public virtual void OnVisited(StateGroup node) {}
		
		public virtual void OnVisited(ShaderState node) {}
		
		public virtual void OnVisited(CompileShader node) {}
		
		public virtual void OnVisited(Parameter node) {}
		
		public virtual void OnVisited(VariantItem node) {}
		
		public virtual void OnVisited(Constant node) {}
		
		public virtual void OnVisited(IntegerConstant node) {}
		
		public virtual void OnVisited(FloatingConstant node) {}
		
		public virtual void OnVisited(Identifier node) {}
		
		/// <summary>
		/// In the shown node classes, OnVisited is the last call inside AcceptCore, and Accept
		/// calls OnPostVisited on the same node right after it returns.
		/// </summary>
		public virtual void OnVisited(SimpleName node) {}

	}
}
