/*
 * The base node for everything with a source span. It exposes the node's start and end offsets
 * through ICollapsibleNode and IOutliningNodeParseData, so a node with a valid span gets an
 * outlining indicator and can be collapsed. SetRange lets a parser fill in both offsets once the
 * span is known.
 */
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class RangeObject : AstNode, ICollapsibleNode, IOutliningNodeParseData {

        #region Constructor
        public RangeObject() { }

        public RangeObject(TextRange textRange) :
            base(textRange) { }
        #endregion

        #region Ast Methods
        protected override void AcceptCore(AstVisitor visitor) {
            // Children are skipped when OnVisiting returns false or when there are none, but
            // OnVisited runs in every case.
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }
        #endregion

        #region Properties
        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.RangeObject;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// 设置范围对象的范围属性
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public void SetRange(int start, int end) {
            // Neither offset is checked here; a span whose start is at or past its end is accepted
            // but then reports as not collapsible.
            this.StartOffset = start;
            this.EndOffset = end;
        }
        #endregion

        #region Fields
        protected const byte RangeObjectContextIDBase = 5;
        #endregion

        #region ICollapsibleNode Implementation
        int ICollapsibleNode.StartOffset {
            get {
                return base.StartOffset;
            }
        }

        int ICollapsibleNode.EndOffset {
            get {
                return base.EndOffset;
            }
        }

        bool ICollapsibleNode.IsCollapsible {
            get {
                // Needs a known start and either a span of positive length or an open end: 10..40
                // is true, 10..-1 is true, 40..40 is false and -1..40 is false.
                return ((base.StartOffset != -1) && ((base.StartOffset < base.EndOffset) || (base.EndOffset == -1)));
            }
        }

        bool IOutliningNodeParseData.IndicatorVisible {
            get {
                return true;
            }
        }

        bool IOutliningNodeParseData.IsLanguageTransition {
            get {
                return false;
            }
        }
        #endregion
    }
}
