// Stands in for the host's EffectScript.EffectFunctions: the effect file reader.
using System;
using System.IO;
using System.Text;

namespace EffectScript
{
    public static class EffectFunctions
    {
        const string EffectMarker = "<Effect/>";

        /// <summary>
        /// Reads an effect file in shift_jis (a BOM wins). After the "&lt;Effect/&gt;" line each
        /// "&lt;Tag&gt;value&lt;/Tag&gt;" is taken in turn, the value verbatim up to its own end tag,
        /// so values may span lines and hold '&lt;'. A file without the marker is raw code of type
        /// "Fx". Returns false, with an empty EffectText, when the file cannot be read.
        /// </summary>
        public static bool ParseEffectFile(string filename, out EffectText effectText)
        {
            effectText = new EffectText();
            string text;
            try
            {
                using (var reader = new StreamReader(filename, Encoding.GetEncoding(932), true))
                {
                    text = reader.ReadToEnd();
                }
            }
            catch (Exception)
            {
                return false;
            }
            if (!text.StartsWith(EffectMarker, StringComparison.Ordinal))
            {
                effectText.EffectTypeText = "Fx";
                effectText.Name = Path.GetFileNameWithoutExtension(filename);
                effectText.Code = text;
                return true;
            }
            int pos = EffectMarker.Length;
            while ((pos = text.IndexOf('<', pos)) >= 0)
            {
                int open = text.IndexOf('>', pos);
                if (open < 0)
                    break;
                string tag = text.Substring(pos + 1, open - pos - 1);
                int close = text.IndexOf("</" + tag + ">", open + 1, StringComparison.Ordinal);
                if (close < 0)
                    break;
                effectText.Set(tag, text.Substring(open + 1, close - open - 1));
                pos = close + tag.Length + 3;
            }
            return true;
        }
    }
}
