/*
 * The statement node that ties parsed spans to declaration lookups. It holds links to a
 * DeclaresList and a Declares, an untyped ItemList, and two child lists keyed by context ID:
 * Statements under 5 and Nodes under 6. The SetRangeObject overloads give a RangeObject its span
 * from tokens or offsets and append it to Nodes, doing nothing when the input is missing or empty.
 * FindIdentifier and FindStruct search every Declares in DeclaresList for the first name match, so
 * DeclaresList must be set before either is called.
 */
using System.Collections;
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class Statement : RangeObject {

        #region Constructors
        /// <summary>
        /// Builds a statement with no text range, with both declaration links and an empty
        /// ItemList, so it is ready for FindIdentifier and FindStruct.
        /// </summary>
        public Statement(DeclaresList declslist, Declares decls) :
            this() {
            DeclaresList = declslist;
            Declares = decls;
            this.ItemList = new ArrayList();
        }

        public Statement() { }

        public Statement(TextRange textRange) :
            base(textRange) { }
        #endregion

        #region Ast Methods
        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }
        #endregion

        #region Properties
        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.Statement;
            }
        }

        public IAstNodeList Statements {
            get {
                return new AstNodeListWrapper(this, StatementContextID);
            }
        }

        public IAstNodeList Nodes {
            get {
                return new AstNodeListWrapper(this, NodeContextID);
            }
        }

        public DeclaresList DeclaresList {
            get {
                return declaresList;
            }
            set {
                declaresList = value;
            }
        }

        public Declares Declares {
            get {
                return declares;
            }
            set {
                declares = value;
            }
        }

        public ArrayList ItemList {
            get {
                return itemList;
            }
            set {
                itemList = value;
            }
        }
        #endregion

        #region Fields
        public const byte StatementContextID = 5;

        public const byte NodeContextID = 6;

        protected const byte StatementContextIDBase = 7;

        private DeclaresList declaresList;
        private Declares declares;
        private ArrayList itemList;
        #endregion

        #region Public Methods
        /// <summary>
        /// 增加Token为语法树节点
        /// </summary>
        /// <param name="node">Statement节点</param>
        /// <param name="token">当前Token语素</param>
        /// <param name="offset">Token偏移量</param>
        public void SetRangeObject(RangeObject node, IToken token, int offset) {
            if (token != null) {
                // The span runs from the token's start to its end plus offset: a token at 100..105
                // with offset 2 gives 100..107. A null token adds nothing.
                node.SetRange(token.TextRange.StartOffset, token.TextRange.EndOffset + offset);
                this.Nodes.Add(node);
            }
        }

        /// <summary>
        /// 增加2个Token为语法树节点
        /// </summary>
        /// <param name="node">Statement节点</param>
        /// <param name="fromtoken">开始Token语素</param>
        /// <param name="totoken">结束Token语素</param>
        public void SetRangeObject(RangeObject node, IToken fromtoken, IToken totoken) {
            if (fromtoken != null && totoken != null) {
                // Ends at the second token's start, not its end, so that token is left out: from
                // 10..13 to 50..51 gives 10..50. If either token is null the node is not added.
                node.SetRange(fromtoken.TextRange.StartOffset, totoken.TextRange.StartOffset);
                this.Nodes.Add(node);
            }
        }

        /// <summary>
        /// 增加指定文本起始偏移量到结束偏移量至语法树
        /// </summary>
        /// <param name="node">Statement节点</param>
        /// <param name="start">文本起始偏移量</param>
        /// <param name="end">文本结束偏移量</param>
        public void SetRangeObject(RangeObject node, int start, int end) {
            // Empty or reversed spans are dropped: 20..20 and 30..10 add nothing, while 20..30 is
            // set and added to Nodes.
            if (start < end) {
                node.SetRange(start, end);
                this.Nodes.Add(node);
            }
        }

        /// <summary>
        /// 获取指定的变量
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public Identifier FindIdentifier(string name) {
            foreach (Declares decls in this.DeclaresList.Declares) {
                foreach (Identifier identifier in decls.IdentifierList) {
                    // Uses ordinal, case-sensitive string equality; with duplicate names the first
                    // one in DeclaresList order wins, and null comes back when nothing matches.
                    if (identifier.Name == name) {
                        return identifier;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获取指定的结构体定义
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public StructDeclare FindStruct(string name) {
            foreach (Declares decls in this.DeclaresList.Declares) {
                foreach (StructDeclare declare in decls.StructList) {
                    // Same search order and first-match rule as FindIdentifier, but over each
                    // Declares' StructList.
                    if (declare.Name == name) {
                        return declare;
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
