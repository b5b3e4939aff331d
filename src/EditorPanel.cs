using System.Drawing;
using System.Windows.Forms;

namespace CaltaZa {
    /// <summary>
    /// Panel holding the editors; with AlwaysScrollActiveControlIntoView off, focusing a child
    /// does not scroll the panel.
    /// </summary>
    internal class EditorPanel : Panel {
        public bool AlwaysScrollActiveControlIntoView { get; set; } = true;

        protected override Point ScrollToControl(Control activeControl) {
            return AlwaysScrollActiveControlIntoView ? base.ScrollToControl(activeControl) : AutoScrollPosition;
        }
    }
}
