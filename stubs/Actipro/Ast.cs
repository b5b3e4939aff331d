// Stands in for the Actipro SyntaxEditor AST base types and outlining interfaces.
using System.Collections;
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
	public interface IAstNode
	{
		IAstNode ParentNode { get; }
		int ContextID { get; set; }
		int StartOffset { get; }
		int EndOffset { get; }
		IAstNodeList ChildNodes { get; }
	}

	public interface IAstNodeList : IEnumerable
	{
		int Count { get; }
		IAstNode this[int index] { get; }
		void Add(IAstNode node);
	}

	/// <summary>A node with offsets (-1 while unset) and child nodes tagged by context ID.</summary>
	public abstract class AstNodeBase : IAstNode
	{
		private readonly List<IAstNode> children = new List<IAstNode>();

		protected AstNodeBase()
		{
			StartOffset = EndOffset = -1;
		}

		protected AstNodeBase(TextRange textRange)
		{
			StartOffset = textRange.StartOffset;
			EndOffset = textRange.EndOffset;
		}

		public abstract int ContextID { get; set; }
		public abstract int ImageIndex { get; }

		public virtual string DisplayText
		{
			get { return GetType().Name; }
		}

		public virtual bool IsLanguageRoot
		{
			get { return false; }
		}

		public int StartOffset { get; set; }
		public int EndOffset { get; set; }
		public IAstNode ParentNode { get; internal set; }

		public int ChildNodeCount
		{
			get { return children.Count; }
		}

		/// <summary>All children; Add sets their parent.</summary>
		public IAstNodeList ChildNodes
		{
			get { return new AstNodeListWrapper(this, -1); }
		}

		internal List<IAstNode> Children
		{
			get { return children; }
		}

		/// <summary>The deepest descendant with StartOffset &lt;= offset &lt; EndOffset, or null; never this node.</summary>
		public IAstNode FindNodeRecursive(int offset)
		{
			foreach (IAstNode child in children)
			{
				AstNodeBase node = child as AstNodeBase;
				if (node == null)
				{
					continue;
				}
				if (node.StartOffset <= offset && offset < node.EndOffset)
				{
					return node.FindNodeRecursive(offset) ?? node;
				}
				if (node.StartOffset == -1 || node.EndOffset == -1)
				{
					IAstNode inner = node.FindNodeRecursive(offset);
					if (inner != null)
					{
						return inner;
					}
				}
			}
			return null;
		}
	}

	/// <summary>A live view of an owner's children with one context ID (-1: all of them).</summary>
	public class AstNodeListWrapper : IAstNodeList
	{
		private readonly AstNodeBase owner;
		private readonly int contextID;

		public AstNodeListWrapper(AstNodeBase owner, int contextID)
		{
			this.owner = owner;
			this.contextID = contextID;
		}

		private List<IAstNode> Items
		{
			get { return contextID < 0 ? owner.Children : owner.Children.FindAll(n => n.ContextID == contextID); }
		}

		public int Count
		{
			get { return Items.Count; }
		}

		public IAstNode this[int index]
		{
			get { return Items[index]; }
		}

		/// <summary>Appends to the owner's children, setting the node's parent and context ID.</summary>
		public void Add(IAstNode node)
		{
			if (contextID >= 0)
			{
				node.ContextID = contextID;
			}
			AstNodeBase child = node as AstNodeBase;
			if (child != null)
			{
				child.ParentNode = owner;
			}
			owner.Children.Add(node);
		}

		public IEnumerator GetEnumerator()
		{
			return Items.GetEnumerator();
		}
	}

	public interface ICompilationUnit
	{
		bool ShouldVisitChildNodesForOutlining(IAstNode node);
		void UpdateOutliningParser(CollapsibleNodeOutliningParser outliningParser);
	}

	/// <summary>Builds folding regions from an AST; only named as a parameter type.</summary>
	public class CollapsibleNodeOutliningParser
	{
	}

	public interface ICollapsibleNode
	{
		int StartOffset { get; }
		int EndOffset { get; }
		bool IsCollapsible { get; }
	}

	public interface IOutliningNodeParseData
	{
		bool IndicatorVisible { get; }
		bool IsLanguageTransition { get; }
	}
}
