using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
	/// <summary>
	/// The base class for all <see cref="IAstNode"/> implementations that are specific to Hlsl.
	/// </summary>
	public abstract class AstNode : AstNodeBase {
		/// <summary>
		/// Stored as a byte, so only values 0 to 255 survive the ContextID setter.
		/// </summary>
		private byte	contextID = 0;
		protected const byte AstNodeContextIDBase = 5;

		/// <summary>Initializes a new instance of the <b>AstNode</b> class.</summary>
		public AstNode(): base() {}
		
		/// <summary>Initializes a new instance of the <b>AstNode</b> class.</summary>
		/// <param name="textRange">The <see cref="TextRange"/> which this node represents.</param>
		public AstNode(TextRange textRange) : base(textRange) {}

		/// <summary>Visits the <b>AstNode</b> node.</summary>
		/// <param name="visitor">The <see cref="AstVisitor"/> which is visiting nodes.</param>
		protected abstract void AcceptCore(AstVisitor visitor);
		/// <summary>
		/// Lets callers branch on the node kind without type tests. Each subclass returns its own
		/// fixed value.
		/// </summary>
		public abstract HlslNodeType NodeType{get;}

		/// <summary>Accepts the specified visitor so that it can visit this node or its descendants.</summary>
		/// <param name="visitor">A <see cref="AstVisitor"/> implementation.</param>
		public void Accept(AstVisitor visitor) {
			// If OnPreVisiting returns false, AcceptCore is skipped, so the node's own callbacks
			// and its whole subtree are skipped. OnPostVisited still runs either way.
			if (visitor.OnPreVisiting(this))
				this.AcceptCore(visitor);
			
			visitor.OnPostVisited(this);
		}

		/// <summary>Accepts the specified <b>IAstNode</b> and its descendants.</summary>
		/// <param name="visitor">The <see cref="AstVisitor"/> which is visiting nodes.</param>
		/// <param name="childNode">The child node to visit.</param>
		public void AcceptChild(AstVisitor visitor, AstNode childNode) {
			// A null child is silently skipped, so optional children need no check at the call
			// site.
			if (childNode != null)
				childNode.Accept(visitor);
		}
		
		/// <summary>Accepts the specified list of <b>IAstNode</b> objects and their descendants.</summary>
		/// <param name="visitor">The <see cref="AstVisitor"/> which is visiting nodes.</param>
		/// <param name="nodeList">An <see cref="IAstNodeList"/> containing the items to visit.</param>
		public void AcceptChildren(AstVisitor visitor, IAstNodeList nodeList) {
			if (nodeList != null) {
				for (int i = 0; i < nodeList.Count; i++) {
					// Entries that are not AstNode are passed over without any visitor call. A
					// null list visits nothing.
					if (nodeList[i] is AstNode)
						((AstNode)nodeList[i]).Accept(visitor);
				}
			}
		}


		/// <summary>
		/// Gets the context ID of the node.
		/// </summary>
		public override int ContextID {
			get { return this.contextID; }
			// The cast keeps only the low 8 bits, so setting 261 reads back as 5.
			set { this.contextID = (byte)value; }
		}

		/// <summary>
		/// Gets the image index of the node.
		/// </summary>
		public override int ImageIndex {
			// The same index is shared by every node unless a subclass overrides it.
			get { return 51; }
		}
	}
}
