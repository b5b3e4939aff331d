/*
 * Pairs a description with its Japanese counterpart; the constructor sets both public fields
 * together.
 */
using System.Text;

namespace CaltaZa
{
    internal struct TypeDescription
    {
        public string Description;
        public string JpnDescription;

        public TypeDescription(string _description, string _jpnDescription)
        {
            Description = _description;
            Encoding.GetEncoding("shift-jis");
            JpnDescription = _jpnDescription;
        }

    }
}
