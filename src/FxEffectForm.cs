/*
 * Provides the editor form for plain Fx effects, where the whole editor text is the effect: it is
 * loaded from an EffectText, and Save writes it to the stream unchanged.
 */
using System.IO;
using System.Windows.Forms;

using ActiproSoftware.SyntaxEditor;

using EffectScript;

namespace CaltaZa
{
    class FxEffectForm : EditorForm
    {
        /// <summary>初期表示テキスト</summary>
        public static string defaultCode = "";

        /// <param name="effecttext">読み込むエフェクトファイル</param>
        public FxEffectForm(EffectText effecttext)
        {
            this.headerPanel.Visible = false;
            this.commandButton.Enabled = false;

            // defaultCode starts out empty, so a form created with a null effect opens blank.
            this.HlslEditor.Document.Text = defaultCode;

            if (effecttext != null)
            {
                this.LoadEffectFile(effecttext);
            }

            this.DefaultCarretOffset = 0;
        }

        public override string EffectTypeDisplayName
        {
            get { return "Fx"; }
        }

        public override string EffectTypeName
        {
            get { return "Fx"; }
        }

        /// <param name="stream"></param>
        public override void Save(StreamWriter stream)
        {
            stream.Write(this.HlslEditor.Document.Text);
        }

        /// <summary>
        /// エフェクトファイルの読み込み
        /// </summary>
        /// <param name="effecttext"></param>
        public override void LoadEffectFile(EffectText effecttext)
        {
            // Inserts at offset 0, ahead of any default text, instead of replacing the document;
            // clearing changed after the insert keeps the load itself from counting as an unsaved
            // edit.
            this.HlslEditor.Document.InsertText(DocumentModificationType.UndoRedoAggregable, 0, effecttext.Code);
            this.changed = false;
        }

    }
}
