/*
 * Plain value structs that hold parsed results: a named type with an index, a built-in function
 * description, a preprocessor token pairing an ID with an item, an identifier with start and end
 * offsets, and a define pairing an NCalc expression with parameter names.
 */
using EffectScript;
using SharpDX.D3DCompiler;

namespace CaltaZa
{
    struct TypeData
    {
        public int index;
        public string name;
        public TypeData(string _name, int _index)
        {
            name = _name;
            index = _index;
        }
    }

    struct EmbeddedFunctionData
    {
        public string name;
        public string returnvalue;
        public string arguments;
        public string description_eng;
        public string description_jpn;

        /// <summary>
        /// The split array needs at least five entries, read in the order name, return value,
        /// arguments, English description, Japanese description; a shorter array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public EmbeddedFunctionData(string[] split)
        {
            name = split[0];
            returnvalue = split[1];
            arguments = split[2];
            description_eng = split[3];
            description_jpn = split[4];
        }
    }

    struct PPTokenData
    {
        public int ID;
        public object item;

        public PPTokenData(int _id, object _item)
        {
            ID = _id;
            item = _item;
        }
    }

    struct PPIdentifierData
    {
        public string name;
        public int offset;
        public int endoffset;

        public PPIdentifierData(string _name, int _offset)
        {
            name = _name;
            offset = _offset;
            // Each new entry starts with endoffset set to -1; only the start offset comes from the
            // caller.
            endoffset = -1;
        }
    }

    struct PPDefineData
    {
        public NCalc.Expression expression;
        /// <summary>
        /// The struct keeps the caller's array reference rather than a copy, so later changes to
        /// that array show up here.
        /// </summary>
        public string[] parameters;

        public PPDefineData(NCalc.Expression _expression, string[] _parameters)
        {
            expression = _expression;
            parameters = _parameters;
        }
    }
}
