/*
 * Splits HLSL source into syntax-editor tokens through IMergableLexicalParser. The editor calls
 * GetNextTokenLexicalParseData once per token; it reads one character and then either hands off to
 * a helper (identifiers, numbers, comments, directives) or matches an operator by peeking ahead.
 * It returns the token ID wrapped in parse data, or NoMatch when nothing fits. The constructor
 * builds keyword, type and function tables once, from HlslTokenID ranges and text resources. State
 * then builds up as text is read in order: the asm flag, names declared by typedef or struct with
 * their offsets, macros defined so far, and branch flags for #else/#elif. A directive at the start
 * of a line is tokenized to its line end and its condition is evaluated with NCalc. When a branch
 * is inactive, a forward scan swallows the skipped text as one Disabled token.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ActiproSoftware.SyntaxEditor;
using CaltaZa.hlsl;
using NCalc;

namespace CaltaZa
{
    /// <summary>
    /// Implements the editor's mergeable lexical parser interface. An instance keeps state that
    /// grows as tokens are read: macros, typedef and struct names, preprocessor ranges and branch
    /// flags, and the asm flag. So the result for one token depends on earlier tokens having been
    /// requested in text order since the last Initialize.
    /// </summary>
    class HlslLexicalParser : IMergableLexicalParser
    {
        /// <summary>
        /// Set only when ParseIdentifier reads the keyword asm. It is cleared before every
        /// identifier and after every token that is not an identifier or whitespace. So "asm {"
        /// opens an assembly block, but "asm" followed by a newline and then "{" does not: the '\n'
        /// token clears the flag first.
        /// </summary>
        private bool asm;

        #region Keyword
        /// <summary>
        /// Maps exact spellings to token IDs. It is filled from the case-sensitive HlslTokenID
        /// range plus the reserved words and shader profile names added in the constructor. It is
        /// searched before notSensitiveKeywords, so a word present in both gets this table's ID.
        /// </summary>
        Dictionary<string, int> caseSensitiveKeywords = new Dictionary<string, int>();
        /// <summary>
        /// Intrinsic names keyed by the first '|'-separated field of each resource line. An
        /// identifier found here becomes EmbeddedFunction only when its next non-whitespace
        /// character is '('. Both resources load into this one dictionary with Add, which throws on
        /// a duplicate key, so the two resources must not share a first field.
        /// </summary>
        Dictionary<string, EmbeddedFunctionData> embeddedfunclist = new Dictionary<string, EmbeddedFunctionData>();
        /// <summary>
        /// Method names for texture objects. Duplicate names in the resource are skipped, so the
        /// first line for a name wins. It is checked after embeddedfunclist, so a name found in
        /// both with a following '(' is reported as EmbeddedFunction.
        /// </summary>
        Dictionary<string, EmbeddedFunctionData> objectfunclist = new Dictionary<string, EmbeddedFunctionData>();
        /// <summary>
        /// Lower-case scalar type names with their token IDs, kept as a list. ParseIdentifier walks
        /// it in order and matches by prefix, so it can accept vector and matrix suffixes after the
        /// name.
        /// </summary>
        List<TypeData> typelist = new List<TypeData>();
        /// <summary>
        /// Maps each name declared by a typedef or struct to the offset just after that keyword. An
        /// identifier is coloured as a typedef type only when it starts after that offset.
        /// Initialize drops entries whose offset lies past the start of the range being re-lexed.
        /// </summary>
        Dictionary<string, int> typedeflist = new Dictionary<string, int>();
        /// <summary>
        /// Keys here are compared against the word after it has gone through ToUpper. So only keys
        /// stored in upper case can ever match, and any casing of the word in the source matches
        /// them.
        /// </summary>
        Dictionary<string, int> notSensitiveKeywords = new Dictionary<string, int>();
        #endregion

        #region PreProcessor
        /// <summary>
        /// Text ranges of the preprocessor tokens produced at line starts, whether PreProcessor or
        /// Disabled. Each range runs from the '#' to where that token ended. Initialize clears the
        /// list.
        /// </summary>
        public List<TextRange> ppRangeList = new List<TextRange>();
        /// <summary>
        /// Macros defined so far in text order, keyed by name. #define adds or replaces an entry,
        /// and #undef removes one. #ifdef, #ifndef and #if read the entries, and ParseIdentifier
        /// uses them to colour macro names.
        /// </summary>
        public Dictionary<string, PPDefineData> ppDefineItems = new Dictionary<string, PPDefineData>();
        /// <summary>
        /// Branch flags keyed by a text offset at an #else or #elif directive. The forward scans
        /// write them when an #if, #ifdef or #ifndef is processed, and the P_else and P_elif paths
        /// read them later when the lexer reaches that directive. A true value means an earlier
        /// branch of the same chain was taken.
        /// </summary>
        public Dictionary<int, bool> ppIfBool = new Dictionary<int, bool>();
        #endregion


        /// <summary>
        /// Builds every lookup table once per instance. The HlslTokenID ranges are loaded first,
        /// then the three function resources, then the hand-added words. Dictionary.Add throws on a
        /// repeated key, so no word may be added twice to the same table.
        /// </summary>
        public HlslLexicalParser(bool caseSensitive)
        {
            // Both loops run strictly between the Start and End marker IDs, so the markers
            // themselves are never added. TrimStart('_') strips any leading underscores from a
            // token key, so a key spelt with a leading '_' is stored under the bare word.
            for (int ind = HlslTokenID.CaseSensitiveKeywordStart + 1; ind < HlslTokenID.CaseSensitiveKeywordEnd; ind++)
            {
                caseSensitiveKeywords.Add(HlslTokenID.GetTokenKey(ind).TrimStart('_'), ind);
            }
            for (int ind = HlslTokenID.KeywordsStart + 1; ind < HlslTokenID.KeywordsEnd; ind++)
            {
                notSensitiveKeywords.Add(HlslTokenID.GetTokenKey(ind).TrimStart('_'), ind);
            }
            for (int ind = HlslTokenID.ScalerTypeStart + 1; ind < HlslTokenID.ScalerTypeEnd; ind++)
            {
                // Type names are stored in lower case. ParseIdentifier compares them
                // case-sensitively against the source text, so only lower-case spellings of a type
                // name are recognised.
                typelist.Add(new TypeData(HlslTokenID.GetTokenKey(ind).TrimStart('_').ToLowerInvariant(), ind));
            }

            // The resource is read line by line and each line is split on '|'. Lines with fewer
            // than five fields are skipped, and this includes empty lines. The full field array
            // goes to EmbeddedFunctionData.
            using (StringReader sr = new StringReader(Properties.Resources.EmbeddedFunctions))
            {
                while (sr.Peek() > -1)
                {
                    string[] linedata = sr.ReadLine().Split('|');
                    if (linedata.Length >= 5)
                    {
                        embeddedfunclist.Add(linedata[0], new EmbeddedFunctionData(linedata));
                    }
                }
            }
            // The second intrinsic resource is merged into the same dictionary as the first, so
            // its first fields must differ from those already loaded.
            using (StringReader sr = new StringReader(Properties.Resources.EmbeddedFunction_SM5))
            {
                while (sr.Peek() > -1)
                {
                    string[] linedata = sr.ReadLine().Split('|');
                    if (linedata.Length >= 5)
                    {
                        embeddedfunclist.Add(linedata[0], new EmbeddedFunctionData(linedata));
                    }
                }
            }
            // Texture method lines go into objectfunclist. The ContainsKey guard lets the resource
            // repeat a name, for overloads for example, without an exception; only the first line
            // for each name is stored.
            using (StringReader sr = new StringReader(Properties.Resources.Texture2DFunction_SM5))
            {
                while (sr.Peek() > -1)
                {
                    string[] linedata = sr.ReadLine().Split('|');
                    if (linedata.Length >= 5)
                    {
                        if (!objectfunclist.ContainsKey(linedata[0]))
                        {
                            objectfunclist.Add(linedata[0], new EmbeddedFunctionData(linedata));
                        }
                    }
                }
            }
            // C++ words that are reserved but unused in HLSL are mapped to ReservedKeyword so they
            // are not shown as identifiers.
            caseSensitiveKeywords.Add("auto", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("catch", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("char", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("class", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("const_cast", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("delete", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("dynamic_cast", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("enum", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("explicit", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("friend", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("goto", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("long", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("mutable", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("new", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("operator", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("private", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("protected", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("public", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("reinterpret_cast", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("short", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("signed", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("sizeof", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("static_cast", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("template", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("this", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("throw", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("try", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("typename", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("union", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("unsigned", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("using", HlslTokenID.ReservedKeyword);
            caseSensitiveKeywords.Add("virtual", HlslTokenID.ReservedKeyword);
            // Shader profile names sit in the case-sensitive table, so "vs_5_0" matches but
            // "VS_5_0" does not. It falls through the other lookups and ends as a plain
            // Identifier.
            caseSensitiveKeywords.Add("vs_4_0", HlslTokenID.ShaderProfile);
            caseSensitiveKeywords.Add("vs_4_1", HlslTokenID.ShaderProfile);
            caseSensitiveKeywords.Add("vs_5_0", HlslTokenID.ShaderProfile);
            caseSensitiveKeywords.Add("ps_4_0", HlslTokenID.ShaderProfile);
            caseSensitiveKeywords.Add("ps_4_1", HlslTokenID.ShaderProfile);
            caseSensitiveKeywords.Add("ps_5_0", HlslTokenID.ShaderProfile);
            caseSensitiveKeywords.Add("gs_4_0", HlslTokenID.ShaderProfile);
            caseSensitiveKeywords.Add("gs_4_1", HlslTokenID.ShaderProfile);
            caseSensitiveKeywords.Add("gs_5_0", HlslTokenID.ShaderProfile);
            caseSensitiveKeywords.Add("ds_5_0", HlslTokenID.ShaderProfile);
            caseSensitiveKeywords.Add("hs_5_0", HlslTokenID.ShaderProfile);
            caseSensitiveKeywords.Add("cs_4_0", HlslTokenID.ShaderProfile);
            caseSensitiveKeywords.Add("cs_4_1", HlslTokenID.ShaderProfile);
            caseSensitiveKeywords.Add("cs_5_0", HlslTokenID.ShaderProfile);

            // These effect-state words go into the case-insensitive table, because lookups
            // upper-case the source word first. So "wrap", "Wrap" and "WRAP" all give the same
            // token ID.
            notSensitiveKeywords.Add("MIN_MAG_MIP_POINT", HlslTokenID.SamplerFilter);
            notSensitiveKeywords.Add("MIN_MAG_POINT_MIP_LINEAR", HlslTokenID.SamplerFilter);
            notSensitiveKeywords.Add("MIN_POINT_MAG_LINEAR_MIP_POINT", HlslTokenID.SamplerFilter);
            notSensitiveKeywords.Add("MIN_POINT_MAG_MIP_LINEAR", HlslTokenID.SamplerFilter);
            notSensitiveKeywords.Add("MIN_LINEAR_MAG_MIP_POINT", HlslTokenID.SamplerFilter);
            notSensitiveKeywords.Add("MIN_LINEAR_MAG_POINT_MIP_LINEAR", HlslTokenID.SamplerFilter);
            notSensitiveKeywords.Add("MIN_MAG_LINEAR_MIP_POINT", HlslTokenID.SamplerFilter);
            notSensitiveKeywords.Add("MIN_MAG_MIP_LINEAR", HlslTokenID.SamplerFilter);
            notSensitiveKeywords.Add("ANISOTROPIC", HlslTokenID.SamplerFilter);
            notSensitiveKeywords.Add("COMPARISON_MIN_MAG_MIP_POINT", HlslTokenID.SamplerFilter);
            notSensitiveKeywords.Add("COMPARISON_MIN_MAG_POINT_MIP_LINEAR", HlslTokenID.SamplerFilter);
            notSensitiveKeywords.Add("COMPARISON_MIN_POINT_MAG_LINEAR_MIP_POINT", HlslTokenID.SamplerFilter);
            notSensitiveKeywords.Add("COMPARISON_MIN_POINT_MAG_MIP_LINEAR", HlslTokenID.SamplerFilter);
            notSensitiveKeywords.Add("COMPARISON_MIN_LINEAR_MAG_MIP_POINT", HlslTokenID.SamplerFilter);
            notSensitiveKeywords.Add("COMPARISON_MIN_LINEAR_MAG_POINT_MIP_LINEAR", HlslTokenID.SamplerFilter);
            notSensitiveKeywords.Add("COMPARISON_MIN_MAG_LINEAR_MIP_POINT", HlslTokenID.SamplerFilter);
            notSensitiveKeywords.Add("COMPARISON_MIN_MAG_MIP_LINEAR", HlslTokenID.SamplerFilter);
            notSensitiveKeywords.Add("COMPARISON_ANISOTROPIC", HlslTokenID.SamplerFilter);
            notSensitiveKeywords.Add("TEXT_1BIT", HlslTokenID.SamplerFilter);

            // Comparison function names. LESS_EQUAL and similar underscore words are single
            // identifiers to ParseIdentifier, so each is one lookup.
            notSensitiveKeywords.Add("NEVER", HlslTokenID.SamplerComparisonFunc);
            notSensitiveKeywords.Add("LESS", HlslTokenID.SamplerComparisonFunc);
            notSensitiveKeywords.Add("EQUAL", HlslTokenID.SamplerComparisonFunc);
            notSensitiveKeywords.Add("LESS_EQUAL", HlslTokenID.SamplerComparisonFunc);
            notSensitiveKeywords.Add("GREATER", HlslTokenID.SamplerComparisonFunc);
            notSensitiveKeywords.Add("NOT_EQUAL", HlslTokenID.SamplerComparisonFunc);
            notSensitiveKeywords.Add("GREATER_EQUAL", HlslTokenID.SamplerComparisonFunc);
            notSensitiveKeywords.Add("ALWAYS", HlslTokenID.SamplerComparisonFunc);

            // Texture address modes, matched in any letter case.
            notSensitiveKeywords.Add("WRAP", HlslTokenID.SamplerAddress);
            notSensitiveKeywords.Add("MIRROR", HlslTokenID.SamplerAddress);
            notSensitiveKeywords.Add("CLAMP", HlslTokenID.SamplerAddress);
            notSensitiveKeywords.Add("BORDER", HlslTokenID.SamplerAddress);
            notSensitiveKeywords.Add("MIRROR_ONCE", HlslTokenID.SamplerAddress);

            // Blend state field names. Their IDs say which kind of value the field takes: boolean,
            // blend factor, blend operation or a write mask.
            notSensitiveKeywords.Add("ALPHATOCOVERAGEENABLE", HlslTokenID.BlendState_boolean);
            notSensitiveKeywords.Add("BLENDENABLE", HlslTokenID.BlendState_boolean);
            notSensitiveKeywords.Add("SRCBLEND", HlslTokenID.BlendState_Blend);
            notSensitiveKeywords.Add("DESTBLEND", HlslTokenID.BlendState_Blend);
            notSensitiveKeywords.Add("BLENDOP", HlslTokenID.BlendState_BlendOp);
            notSensitiveKeywords.Add("SRCBLENDALPHA", HlslTokenID.BlendState_Blend);
            notSensitiveKeywords.Add("DESTBLENDALPHA", HlslTokenID.BlendState_Blend);
            notSensitiveKeywords.Add("BLENDOPALPHA", HlslTokenID.BlendState_BlendOp);
            notSensitiveKeywords.Add("RENDERTARGETWRITEMASK", HlslTokenID.BlendState_array);

            // Depth-stencil state field names, again grouped by the kind of value each field
            // takes.
            notSensitiveKeywords.Add("DEPTHENABLE", HlslTokenID.DepthStencilState_boolean);
            notSensitiveKeywords.Add("DEPTHWRITEMASK", HlslTokenID.DepthStencilState_value);
            notSensitiveKeywords.Add("DEPTHFUNC", HlslTokenID.DepthStencilState_CompFunc);
            notSensitiveKeywords.Add("STENCILENABLE", HlslTokenID.DepthStencilState_boolean);
            notSensitiveKeywords.Add("STENCILREADMASK", HlslTokenID.DepthStencilState_value);
            notSensitiveKeywords.Add("STENCILWRITEMASK", HlslTokenID.DepthStencilState_value);
            notSensitiveKeywords.Add("FRONTFACESTENCILFAIL", HlslTokenID.DepthStencilState_StencilOp);
            notSensitiveKeywords.Add("FRONTFACESTENCILZFAIL", HlslTokenID.DepthStencilState_StencilOp);
            notSensitiveKeywords.Add("FRONTFACESTENCILPASS", HlslTokenID.DepthStencilState_StencilOp);
            notSensitiveKeywords.Add("FRONTFACESTENCILFUNC", HlslTokenID.DepthStencilState_CompFunc);
            notSensitiveKeywords.Add("BACKFACESTENCILFAIL", HlslTokenID.DepthStencilState_StencilOp);
            notSensitiveKeywords.Add("BACKFACESTENCILZFAIL", HlslTokenID.DepthStencilState_StencilOp);
            notSensitiveKeywords.Add("BACKFACESTENCILPASS", HlslTokenID.DepthStencilState_StencilOp);
            notSensitiveKeywords.Add("BACKFACESTENCILFUNC", HlslTokenID.DepthStencilState_CompFunc);

            // Rasterizer state field names.
            notSensitiveKeywords.Add("FILLMODE", HlslTokenID.RasterizerState_FillMode);
            notSensitiveKeywords.Add("CULLMODE", HlslTokenID.RasterizerState_CullMode);
            notSensitiveKeywords.Add("FRONTCOUNTERCLOCKWISE", HlslTokenID.RasterizerState_boolean);
            notSensitiveKeywords.Add("DEPTHBIAS", HlslTokenID.RasterizerState_value);
            notSensitiveKeywords.Add("DEPTHBIASCLAMP", HlslTokenID.RasterizerState_value);
            notSensitiveKeywords.Add("SLOPESCALEDDEPTHBIAS", HlslTokenID.RasterizerState_value);
            notSensitiveKeywords.Add("ZCLIPENABLE", HlslTokenID.RasterizerState_boolean);
            notSensitiveKeywords.Add("SCISSORENABLE", HlslTokenID.RasterizerState_boolean);
            notSensitiveKeywords.Add("MULTISAMPLEENABLE", HlslTokenID.RasterizerState_boolean);
            notSensitiveKeywords.Add("ANTIALIASEDLINEENABLE", HlslTokenID.RasterizerState_boolean);

            // ZERO has its own token ID, separate from the other blend factors listed after it.
            notSensitiveKeywords.Add("ZERO", HlslTokenID.Zero);
            notSensitiveKeywords.Add("ONE", HlslTokenID.Blend);
            notSensitiveKeywords.Add("SRC_COLOR", HlslTokenID.Blend);
            notSensitiveKeywords.Add("INV_SRC_COLOR", HlslTokenID.Blend);
            notSensitiveKeywords.Add("SRC_ALPHA", HlslTokenID.Blend);
            notSensitiveKeywords.Add("INV_SRC_ALPHA", HlslTokenID.Blend);
            notSensitiveKeywords.Add("DEST_ALPHA", HlslTokenID.Blend);
            notSensitiveKeywords.Add("INV_DEST_ALPHA", HlslTokenID.Blend);
            notSensitiveKeywords.Add("DEST_COLOR", HlslTokenID.Blend);
            notSensitiveKeywords.Add("INV_DEST_COLOR", HlslTokenID.Blend);
            notSensitiveKeywords.Add("SRC_ALPHA_SAT", HlslTokenID.Blend);
            notSensitiveKeywords.Add("BLEND_FACTOR", HlslTokenID.Blend);
            notSensitiveKeywords.Add("INV_BLEND_FACTOR", HlslTokenID.Blend);
            notSensitiveKeywords.Add("SRC1_COLOR", HlslTokenID.Blend);
            notSensitiveKeywords.Add("INV_SRC1_COLOR", HlslTokenID.Blend);
            notSensitiveKeywords.Add("SRC1_ALPHA", HlslTokenID.Blend);
            notSensitiveKeywords.Add("INV_SRC1_ALPHA", HlslTokenID.Blend);

            // MIN and MAX are matched in any case, so the words "min" and "max" give BlendOp
            // unless the embedded-function check earlier in ParseIdentifier already returned. That
            // check wins when the name is in the intrinsic resource and is followed by '('.
            notSensitiveKeywords.Add("ADD", HlslTokenID.BlendOp);
            notSensitiveKeywords.Add("SUBTRACT", HlslTokenID.BlendOp);
            notSensitiveKeywords.Add("REV_SUBTRACT", HlslTokenID.BlendOp);
            notSensitiveKeywords.Add("MIN", HlslTokenID.BlendOp);
            notSensitiveKeywords.Add("MAX", HlslTokenID.BlendOp);

            notSensitiveKeywords.Add("KEEP", HlslTokenID.StencilOp);
            notSensitiveKeywords.Add("REPLACE", HlslTokenID.StencilOp);
            notSensitiveKeywords.Add("INCR_SAT", HlslTokenID.StencilOp);
            notSensitiveKeywords.Add("DECR_SAT", HlslTokenID.StencilOp);
            notSensitiveKeywords.Add("INVERT", HlslTokenID.StencilOp);
            notSensitiveKeywords.Add("INCR", HlslTokenID.StencilOp);
            notSensitiveKeywords.Add("DECR", HlslTokenID.StencilOp);

            notSensitiveKeywords.Add("WIREFRAME", HlslTokenID.FillMode);
            notSensitiveKeywords.Add("SOLID", HlslTokenID.FillMode);

            // Cull modes. "none", "front" and "back" in any case become CullMode tokens wherever
            // they appear, not only inside state blocks.
            notSensitiveKeywords.Add("NONE", HlslTokenID.CullMode);
            notSensitiveKeywords.Add("FRONT", HlslTokenID.CullMode);
            notSensitiveKeywords.Add("BACK", HlslTokenID.CullMode);
            // This is a static, process-wide NCalc setting, not one for this instance. It turns
            // off NCalc's cache of parsed expressions, so every Expression built here parses its
            // own text.
            Expression.CacheEnabled = false;
        }

        #region IMergableLexicalParser メンバ
        /// <summary>
        /// Prepares for lexing from parseTextRange. The asm flag, macros, directive ranges and
        /// branch flags are all cleared, so they are rebuilt as the text is read again. Typedef and
        /// struct names declared after the range start are removed and re-added on the rescan,
        /// while earlier ones stay. For example, with a range starting at 100, a name recorded at
        /// 120 is removed, one at 80 is kept, and one at exactly 100 is kept because the test is
        /// strictly greater.
        /// </summary>
        public void Initialize(TextRange parseTextRange)
        {
            asm = false;
            ppRangeList.Clear();
            ppDefineItems.Clear();
            ppIfBool.Clear();
            // The names are gathered first and removed in a second loop, because removing from a
            // Dictionary while enumerating its Keys throws.
            List<string> staleNames = new List<string>();
            foreach (string name in typedeflist.Keys)
            {
                if (typedeflist[name] > parseTextRange.StartOffset)
                {
                    staleNames.Add(name);
                }
            }
            foreach (var name in staleNames)
            {
                typedeflist.Remove(name);
            }
        }

        /// <summary>
        /// Gives the default token of a lexical state. The ID is narrowed to a byte, like every
        /// token ID this parser reports.
        /// </summary>
        public ITokenLexicalParseData GetLexicalStateDefaultTokenLexicalParseData(ITextBufferReader reader, ILexicalState lexicalState)
        {
            return new LexicalStateAndIDTokenLexicalParseData(lexicalState, (byte)lexicalState.DefaultTokenID);
        }

        /// <summary>
        /// Reads exactly one token starting at the reader's offset. The first character picks the
        /// path, and multi-character operators are completed by peeking and reading ahead. A
        /// recognised token is wrapped with its state and ID, the ID cast to byte so only values up
        /// to 255 survive intact. An unrecognised character gives NoMatch.
        /// </summary>
        public MatchType GetNextTokenLexicalParseData(ITextBufferReader reader, ILexicalState lexicalState, ref ITokenLexicalParseData lexicalParseData)
        {
            int nResult = 0;
            char ch = reader.Read();

            // char.IsLetter accepts any Unicode letter, not just ASCII. The asm flag is cleared
            // before parsing so that only the identifier asm itself can leave it set.
            if (char.IsLetter(ch) || (ch == '_'))
            {
                asm = false;
                nResult = this.ParseIdentifier(reader, ch);
            }
            else if (ch != '\n' && char.IsWhiteSpace(ch))
            {
                // Whitespace stops before '\n' so that every line end comes out as its own LineTerminator
                // token.
                while (reader.Peek() != '\n' && char.IsWhiteSpace(reader.Peek()))
                {
                    reader.Read();
                }
                // A whitespace run is one token. The '\n' that ends it is left for the
                // LineTerminator case on the next call.
                nResult = HlslTokenID.Whitespace;
            }
            else
            {
                // Invalid is the fallback for any character the switch does not handle, for
                // example '@' or '~'. It leads to NoMatch at the end.
                nResult = HlslTokenID.Invalid;

                switch (ch)
                {
                    case ',': nResult = HlslTokenID.Comma;
                        break;
                    // A '.' directly followed by a digit starts a number, so ".5" is one
                    // FloatNumber token. Otherwise the '.' is a single Dot, as in member access
                    // like "v.x".
                    case '.':
                        nResult = HlslTokenID.Dot;
                        if (reader.Peek() >= '0' && reader.Peek() <= '9')
                        {
                            // Number here
                            nResult = this.ParseNumber(reader, ch);
                        }
                        break;
                    case '(': nResult = HlslTokenID.OpenParenthesis;
                        break;
                    case ')': nResult = HlslTokenID.CloseParenthesis;
                        break;
                    case ':': nResult = HlslTokenID.Colon;
                        break;
                    case ';': nResult = HlslTokenID.SemiColon;
                        break;
                    case '\n': nResult = HlslTokenID.LineTerminator;
                        break;
                    // Without the asm flag '{' is a single-character token. With the flag set, the
                    // loop below starts from ch being '{' and keeps reading until it has consumed
                    // a '}'. So the whole block including both braces becomes one token.
                    case '{':
                        nResult = HlslTokenID.OpenCurlyBrace;
                        // After the asm keyword, the next '{' swallows everything up to the first
                        // '}' as one AssemblyInstraction token, with no nesting. An unterminated block runs to the
                        // end of the text.
                        if (asm)
                        {
                            while (ch != '}' && !reader.IsAtEnd)
                            {
                                ch = reader.Read();
                            }
                            nResult = HlslTokenID.AssemblyInstraction;
                        }
                        break;
                    case '}': nResult = HlslTokenID.CloseCurlyBrace;
                        break;
                    case '[': nResult = HlslTokenID.OpenBracket;
                        break;
                    case ']': nResult = HlslTokenID.CloseBracket;
                        break;
                    // A '/' is a comment start if the next character is '/' or '*'. Otherwise it
                    // is '/=' or a lone Slash. The comment helpers are called with the second
                    // character still unread.
                    case '/':
                        // Comment?
                        nResult = HlslTokenID.Slash;
                        switch (reader.Peek())
                        {
                            // C++/C# Styled comments
                            case '/': nResult = this.ParseSingleLineComment(reader);
                                break;
                            case '*': nResult = this.ParseMultiLineComment(reader);
                                break;
                            default:
                                if (reader.Peek() == '=')
                                {
                                    reader.Read();
                                    nResult = HlslTokenID.SlashEqual;
                                }
                                break;
                        }
                        break;
                    // The token names are taken as they stand: ">=" gives GreaterThan and a lone
                    // ">" gives Greater. ">>=" is read as three characters into RightShiftEqual,
                    // and ">>" followed by anything else is RightShift.
                    case '>':
                        switch (reader.Peek())
                        {
                            case '>':
                                reader.Read();
                                if (reader.Peek() == '=')
                                {
                                    reader.Read();
                                    nResult = HlslTokenID.RightShiftEqual;
                                }
                                else
                                {
                                    nResult = HlslTokenID.RightShift;
                                }
                                break;
                            case '=':
                                reader.Read();
                                nResult = HlslTokenID.GreaterThan;
                                break;
                            default:
                                nResult = HlslTokenID.Greater;
                                break;
                        }
                        break;
                    // Mirrors the '>' case: "<=" gives LessThan, "<" gives Less, "<<" gives
                    // LeftShift and "<<=" gives LeftShiftEqual.
                    case '<':
                        switch (reader.Peek())
                        {
                            case '<':
                                reader.Read();
                                if (reader.Peek() == '=')
                                {
                                    reader.Read();
                                    nResult = HlslTokenID.LeftShiftEqual;
                                }
                                else
                                {
                                    nResult = HlslTokenID.LeftShift;
                                }
                                break;
                            case '=':
                                reader.Read();
                                nResult = HlslTokenID.LessThan;
                                break;
                            default:
                                nResult = HlslTokenID.Less;
                                break;
                        }
                        break;
                    case '=':
                        switch (reader.Peek())
                        {
                            case '=':
                                reader.Read();
                                nResult = HlslTokenID.Equality;
                                break;
                            default:
                                nResult = HlslTokenID.Assignment;
                                break;
                        }
                        break;
                    case '!':
                        switch (reader.Peek())
                        {
                            case '=':
                                reader.Read();
                                nResult = HlslTokenID.Inequality;
                                break;
                            default:
                                nResult = HlslTokenID.Exclamation;
                                break;
                        }
                        break;
                    // Sharp is kept unless the line-start test below passes and the text is handed
                    // to the directive parser.
                    case '#':
                        nResult = HlslTokenID.Sharp;
                        {
                            // After '#' has been read, the offset points just past it. It is saved
                            // so the reader can be put back after the backward look.
                            int indexstart = reader.Offset;
                            // A '#' starts a directive only when nothing but spaces or tabs come
                            // before it on its line. This walks back to check, then restores the
                            // offset. A '#' in the middle of a line stays a Sharp token.
                            reader.ReadReverse();
                            while (char.IsWhiteSpace(reader.PeekReverse()) && reader.PeekReverse() != '\n')
                            {
                                reader.ReadReverse();
                            }
                            // IsAtStart covers a '#' at the very start of the text, which has no
                            // preceding newline to find.
                            if (reader.PeekReverse() == '\n' || reader.IsAtStart == true)
                            {    //行最初の時に限り
                                reader.Offset = indexstart;
                                // indexstart moves back to the '#' itself, so the range recorded
                                // below covers the whole directive including its '#'.
                                indexstart--;
                                nResult = ParsePreProcessorItem(reader, ch);
                                if (nResult == HlslTokenID.PreProcessor || nResult == HlslTokenID.Disabled)
                                {
                                    ppRangeList.Add(new TextRange(indexstart, reader.Offset));
                                }
                            }
                            else
                            {
                                // A mid-line '#' is put back to just after itself and stays a
                                // one-character Sharp token.
                                reader.Offset = indexstart;
                            }
                        }
                        break;
                    case '?':
                        nResult = HlslTokenID.Question;
                        break;
                    case '+':
                        switch (reader.Peek())
                        {
                            case '+':
                                reader.Read();
                                nResult = HlslTokenID.Plus2;
                                break;
                            case '=':
                                reader.Read();
                                nResult = HlslTokenID.PlusEqual;
                                break;
                            default:
                                nResult = HlslTokenID.Plus;
                                break;
                        }
                        break;
                    case '-':
                        switch (reader.Peek())
                        {
                            case '-':
                                reader.Read();
                                nResult = HlslTokenID.Minus2;
                                break;
                            case '=':
                                reader.Read();
                                nResult = HlslTokenID.MinusEqual;
                                break;
                            default:
                                nResult = HlslTokenID.Minus;
                                break;
                        }
                        break;
                    case '*':
                        switch (reader.Peek())
                        {
                            case '=':
                                reader.Read();
                                nResult = HlslTokenID.MultiplyEqual;
                                break;
                            default:
                                nResult = HlslTokenID.Multiply;
                                break;
                        }
                        break;
                    case '%':
                        switch (reader.Peek())
                        {
                            case '=':
                                reader.Read();
                                nResult = HlslTokenID.PercentEqual;
                                break;
                            default:
                                nResult = HlslTokenID.Percent;
                                break;
                        }
                        break;
                    case '|':
                        switch (reader.Peek())
                        {
                            case '=':
                                reader.Read();
                                nResult = HlslTokenID.OrEqual;
                                break;
                            case '|':
                                reader.Read();
                                nResult = HlslTokenID.Or2;
                                break;
                            default:
                                nResult = HlslTokenID.Or;
                                break;
                        }
                        break;
                    case '&':
                        switch (reader.Peek())
                        {
                            case '&':
                                reader.Read();
                                nResult = HlslTokenID.And2;
                                break;
                            case '=':
                                reader.Read();
                                nResult = HlslTokenID.AndEqual;
                                break;
                            default:
                                nResult = HlslTokenID.And;
                                break;
                        }
                        break;
                    case '^':
                        switch (reader.Peek())
                        {
                            case '=':
                                reader.Read();
                                nResult = HlslTokenID.ExclusiveEqual;
                                break;
                            default:
                                nResult = HlslTokenID.ExclusiveOr;
                                break;
                        }
                        break;
                    case '"':
                        // There are no escape sequences. An unterminated string runs to the end of
                        // the text and is still reported as TextString.
                        while (reader.Peek() != '"')
                        {
                            reader.Read();
                            if (reader.IsAtEnd)
                            {
                                nResult = HlslTokenID.Invalid;
                                break;
                            }
                        }
                        // This consumes the closing quote. At the end of the text it reads nothing
                        // useful, and the token still ends there.
                        reader.Read();
                        nResult = HlslTokenID.TextString;
                        break;
                    case '\'':
                        // Accepts exactly one character between quotes. An empty pair or a longer
                        // run gives Invalid.
                        if (reader.Peek() != '\'')
                        {
                            reader.Read();
                            if (reader.Peek() == '\'')
                            {
                                reader.Read();
                                nResult = HlslTokenID.Character;
                                break;
                            }
                        }
                        nResult = HlslTokenID.Invalid;
                        break;

                    default:
                        // Only ASCII digits start a number here. A leading '.' reaches ParseNumber
                        // through the Dot case.
                        if ((ch >= '0' && ch <= '9'))
                        {
                            nResult = this.ParseNumber(reader, ch);
                        }
                        break;
                }
                // Every token handled by this else branch clears the flag, including
                // LineTerminator. The '{' case above has already read the flag before this point.
                asm = false;
            }

            if (nResult != HlslTokenID.Invalid)
            {
                lexicalParseData = new LexicalStateAndIDTokenLexicalParseData(lexicalState, (byte)nResult);
                return MatchType.Success;
            }

            // One character is stepped back before reporting NoMatch. Paths that read further,
            // such as an unclosed character literal, keep the extra characters they consumed.
            reader.ReadReverse();
            return MatchType.NoMatch;
        }
        #endregion

        /// <summary>
        /// Classifies the word that begins with ch. The checks run in a fixed order, and the first
        /// hit returns: intrinsic call, object method call, keyword (with typedef, struct and asm
        /// side effects), macro name, scalar type or constructor, texture type, declared typedef or
        /// struct name, and finally Identifier. Only the scalar-type path can add trailing
        /// whitespace to the token.
        /// </summary>
        protected virtual int ParseIdentifier(ITextBufferReader reader, char ch)
        {
            // ch has already been read, so the word starts one character before the current
            // offset.
            int indexorg = reader.Offset - 1;

            // The loop reads letters, digits and underscores. On the first other character it
            // steps back, so the token ends right after the word. At the end of the text it simply
            // stops.
            while (!reader.IsAtEnd)
            {
                char prech = reader.Read();
                if (!(char.IsLetterOrDigit(prech) || (prech == '_')))
                {
                    reader.ReadReverse();
                    break;
                }
            }

            // Identifiers starting with '_' skip every lookup and are always Identifier.
            if (char.IsLetter(ch)) // Keyword switch
            {
                int res;
                // sstr is the exact source text of the word. It is used for every lookup below.
                string sstr = reader.GetSubstring(indexorg, reader.Offset - indexorg);
                // The look-ahead skips all whitespace, newlines included, to find '(' and then
                // restores the offset. So the token covers only the name. For example, "sin (x)"
                // gives an EmbeddedFunction token for "sin", while "sin" with no call after it
                // falls through to the later checks.
                if (embeddedfunclist.ContainsKey(sstr))
                {
                    int index = reader.Offset;
                    while (char.IsWhiteSpace(reader.Peek()))
                    {
                        reader.Read();
                    }
                    reader.Offset = index;
                    if (reader.Peek() == '(')
                    {
                        return HlslTokenID.EmbeddedFunction;
                    }
                }
                // This is the same call test applied to texture object methods. It is tried only
                // after the intrinsic list has not returned.
                if (objectfunclist.ContainsKey(sstr))
                {
                    int index = reader.Offset;
                    while (char.IsWhiteSpace(reader.Peek()))
                    {
                        reader.Read();
                    }
                    reader.Offset = index;
                    if (reader.Peek() == '(')
                    {
                        return HlslTokenID.ObjectFunction;
                    }
                }
                // The case-sensitive table is searched first and the upper-cased word second. The
                // upper-casing uses ToUpper, which follows the current culture.
                if (caseSensitiveKeywords.TryGetValue(sstr, out res) || notSensitiveKeywords.TryGetValue(sstr.ToUpper(), out res))
                {
                    // A typedef's new name is taken as the last word before the first ';' after
                    // the keyword. For "typedef float3 Vec;" the backward walk skips any spaces
                    // before ';', collects "Vec" and records it with the offset just after
                    // "typedef". If no word sits right before ';', as in "typedef float v[4];",
                    // nothing is recorded. An existing entry for the name keeps its first offset.
                    if (sstr == "typedef")
                    {
                        indexorg = reader.Offset;
                        while (!reader.IsAtEnd)
                        {
                            char prech = reader.Read();
                            if (prech == ';')
                            {
                                reader.ReadReverse();
                                prech = reader.ReadReverse();
                                while (prech == '\n' || char.IsWhiteSpace(prech))
                                {
                                    prech = reader.ReadReverse();
                                }
                                int lrindex = reader.Offset;
                                while (!reader.IsAtStart && (char.IsLetterOrDigit(prech) || (prech == '_')))
                                {
                                    prech = reader.ReadReverse();
                                }
                                if (reader.Offset < lrindex)
                                {
                                    string name = reader.GetSubstring(reader.Offset + 1, lrindex - reader.Offset);
                                    if (!typedeflist.ContainsKey(name))
                                    {
                                        typedeflist.Add(name, indexorg);
                                    }
                                }
                                break;
                            }
                        }
                        // The reader goes back to just after the keyword, so the scan does not
                        // lengthen the token. The recorded name is lexed again later as its own
                        // token.
                        reader.Offset = indexorg;
                    }
                    // A struct's name is taken as the last word before the first '{', skipping
                    // spaces and newlines. So "struct VSIn\n{" records "VSIn". Unlike typedef, an
                    // existing entry is replaced, so the latest struct with that name sets the
                    // offset.
                    if (sstr == "struct")
                    {
                        indexorg = reader.Offset;
                        while (!reader.IsAtEnd)
                        {
                            char prech = reader.Read();
                            if (prech == '{')
                            {
                                reader.ReadReverse();
                                prech = reader.ReadReverse();
                                while (prech == '\n' || char.IsWhiteSpace(prech))
                                {
                                    prech = reader.ReadReverse();
                                }
                                int lrindex = reader.Offset;
                                while (!reader.IsAtStart && (char.IsLetterOrDigit(prech) || (prech == '_')))
                                {
                                    prech = reader.ReadReverse();
                                }
                                if (reader.Offset < lrindex)
                                {
                                    string name = reader.GetSubstring(reader.Offset + 1, lrindex - reader.Offset);
                                    if (typedeflist.ContainsKey(name))
                                    {
                                        typedeflist.Remove(name);
                                    }
                                    typedeflist.Add(name, indexorg);
                                }
                                break;
                            }
                        }
                        reader.Offset = indexorg;
                    }
                    else if (sstr == "asm")
                    {
                        // Setting the flag here makes the next '{' swallow the assembly block,
                        // provided no other non-whitespace token comes between them.
                        asm = true;
                    }
                    // res holds the keyword's ID from whichever table matched. It is returned even
                    // for typedef and struct, after their names were recorded.
                    return res;
                }
                else if (ppDefineItems.ContainsKey(sstr))
                {
                    // This test runs only after the keyword tables have missed, so a macro that
                    // shares a keyword's name is still coloured as the keyword.
                    return HlslTokenID.PreProcessorDefinedValue;
                }
                // A type matches when its lower-case name is the whole word, the name plus one
                // digit from 1 to 4, or the name plus digit, 'x', digit with both digits from 1 to
                // 4. So "float4x4" and "float3" match "float", while "float5" and "float4x" do
                // not. The first entry in typelist order that matches wins.
                int typeindex = -1;
                foreach (var type in typelist)
                {
                    int len = type.name.Length;
                    if (len <= sstr.Length)
                    {
                        if (type.name == sstr.Substring(0, len))
                        {
                            if (len == sstr.Length)
                            {
                                typeindex = type.index;
                                break;
                            }
                            if (len + 1 == sstr.Length && sstr[len] >= '1' && sstr[len] <= '4')
                            {
                                typeindex = type.index;
                                break;
                            }
                            if (len + 3 == sstr.Length && sstr[len] >= '1' && sstr[len] <= '4' && sstr[len + 1] == 'x' && sstr[len + 2] >= '1' && sstr[len + 2] <= '4')
                            {
                                typeindex = type.index;
                                break;
                            }
                        }
                    }
                }
                if (typeindex >= 0)
                {
                    // Spaces and tabs after a type name are consumed into this token, though not a
                    // newline. Then a '(' marks a constructor, and the ID six above the type's ID
                    // is returned. For example "float4 (" becomes a single constructor token that
                    // includes the space.
                    while (reader.Peek() != '\n' && char.IsWhiteSpace(reader.Peek()))
                    {
                        reader.Read();
                    }
                    if (reader.Peek() == '(')
                    {
                        typeindex += 6; //Constructor
                    }
                    return typeindex;
                }
                // Texture type names are compared in lower case, so any casing of these eight
                // names gives _Texture.
                string lstr = sstr.ToLower();
                if (lstr == "texture1d" || lstr == "texture2d" || lstr == "texture2darray" || lstr == "texture3d" ||
                    lstr == "texturecube" || lstr == "texturecubearray" || lstr == "texture2dms" || lstr == "texture2dmsarray")
                {
                    return HlslTokenID._Texture;
                }
                int declaredAt;
                // indexorg is still the word's start here, because the branches that change it
                // have already returned. A name counts only when it begins after the offset
                // recorded for its declaration. That includes the name in the declaring line
                // itself: in "struct S {" the S starts after the offset just past "struct".
                if (typedeflist.TryGetValue(sstr, out declaredAt) && declaredAt < indexorg)
                {
                    return HlslTokenID._typedeftype;
                }
            }
            // Words that begin with '_' skip every table and also land here.
            return HlslTokenID.Identifier;
        }

        /// <summary>
        /// Returns the token ID for the next multi-line comment.
        /// </summary>
        protected virtual int ParseMultiLineComment(ITextBufferReader reader)
        {
            //  Consume the * 
            reader.Read();

            while (reader.Offset < reader.Length)
            {
                if (reader.Peek() == '*')
                {
                    // When the '*' is the last character of the text, it is consumed and the
                    // comment ends there.
                    if (reader.Offset + 1 < reader.Length)
                    {
                        if (reader.Peek(2) == '/')
                        {
                            reader.Read();
                            reader.Read();
                            break;
                        }
                    }
                    else
                    {
                        reader.Read();
                        break;
                    }
                }
                // Runs for every character that does not end the comment, including a '*' that is
                // not followed by '/'.
                reader.Read();
            }

            return HlslTokenID.MultiLineComment;
        }

        /// <summary>
        /// Returns the token ID for the next number.
        /// </summary>
        protected virtual int ParseNumber(ITextBufferReader reader, char ch)
        {
            // Marks that a '.' has been consumed. At most one '.' is taken into a number, and real
            // also decides whether a float or integer suffix is accepted.
            bool real = false;

            // The Dot case in GetNextTokenLexicalParseData checks for a digit before calling, so
            // from there the Invalid return is not reached.
            if (ch == '.')
            {
                if (char.IsNumber(reader.Peek()))
                {
                    real = true;
                    reader.Read();
                }
                else
                {
                    return HlslTokenID.Invalid;
                }
            }
            else if (ch == '0')		//Hex Number
            {
                // Only lower-case 'x' starts hex here, and hex digits of either case follow. "0x"
                // with no digits still gives an IntegerNumber, and no u or l suffix is consumed
                // after hex digits.
                if (reader.Peek() == 'x')
                {
                    reader.Read();
                    while ((reader.Peek() >= '0' && reader.Peek() <= '9') ||
                           (reader.Peek() >= 'a' && reader.Peek() <= 'f') ||
                           (reader.Peek() >= 'A' && reader.Peek() <= 'F'))
                    {
                        reader.Read();
                    }
                    return HlslTokenID.IntegerNumber;
                }
                else if (reader.Peek() >= '0' && reader.Peek() <= '7')  //Octal Number
                {
                    // A leading 0 followed by 0 to 7 reads octal digits only, so "0189" ends after
                    // "01" and "89" becomes a separate number token. A 0 followed by '.', 8, 9 or
                    // anything else falls through to the decimal path below.
                    while (reader.Peek() >= '0' && reader.Peek() <= '7')
                        reader.Read();
                    return HlslTokenID.IntegerNumber;
                }
            }

            // This catches a '.' right after the first digit, as in "1.5", which the loop below
            // would otherwise miss.
            if (reader.Peek() == '.' && real == false)
            {
                real = true;
                reader.Read();
            }

            // The loop reads digits and takes at most one '.'. For "12.5f": '2' is read, the '.'
            // is taken, '5' is read, and the 'f' suffix below is consumed, giving FloatNumber.
            // There is no exponent handling, so in "1e5" the number ends at 'e' and "e5" is lexed
            // as an identifier.
            while (char.IsNumber(reader.Peek()))
            {
                reader.Read();
                if (reader.Peek() == '.' && !real)
                {
                    real = true;
                    reader.Read();
                }
            }
            if (real)
            {
                // Only one suffix letter is taken, and only h, H, f or F, and only on numbers that
                // contain a '.'.
                if (reader.Peek() == 'h' || reader.Peek() == 'H' || reader.Peek() == 'f' || reader.Peek() == 'F')
                {
                    reader.Read();
                }
                return HlslTokenID.FloatNumber;
            }
            // Integers accept a single u, U, l or L. A second suffix letter, as in "1ul", ends up
            // in a following identifier token.
            if (reader.Peek() == 'u' || reader.Peek() == 'U' ||
                reader.Peek() == 'l' || reader.Peek() == 'L')
            {
                reader.Read();
            }
            return HlslTokenID.IntegerNumber;
        }

        /// <summary>
        /// Returns the token ID for the next single line comment.
        /// </summary>
        protected virtual int ParseSingleLineComment(ITextBufferReader reader)
        {
            // This consumes the second '/'. The loop stops before the '\n', so the line end
            // becomes its own LineTerminator token and the comment never includes it.
            reader.Read();
            while (!reader.IsAtEnd && reader.Peek() != '\n')
            {
                reader.Read();
            }
            return HlslTokenID.SingleLineComment;
        }

        /// <summary>
        /// Returns the directive's token ID, or -1 when ch is not '#' or the word is not one of the
        /// listed directives. On return the reader sits just after the word.
        /// </summary>
        protected virtual int IdentifyPreProcessor(ITextBufferReader reader, char ch)
        {
            int nResult = -1;

            if (ch == '#')
            {
                // offset is the position of the '#', so the compared text includes it.
                int offset = reader.Offset - 1;

                // One character is read unconditionally, then reading stops at the next
                // whitespace. So "#define(X)" reads as a single word and matches nothing, and "#
                // define" with a space stops right after the space and also matches nothing.
                ch = reader.Read();
                while (!reader.IsAtEnd && (!char.IsWhiteSpace(reader.Peek()) && reader.Peek() != '\n'))
                {
                    reader.Read();
                }

                switch (reader.GetSubstring(offset, reader.Offset - offset))
                {
                    case "#define"://マクロ定義
                        nResult = HlslTokenID.P_define;
                        break;

                    case "#if":
                        nResult = HlslTokenID.P_if;
                        break;

                    case "#ifdef":
                        nResult = HlslTokenID.P_ifdef;
                        break;

                    case "#ifndef":
                        nResult = HlslTokenID.P_ifndef;
                        break;

                    case "#elif":
                        nResult = HlslTokenID.P_elif;
                        break;

                    case "#else":
                        nResult = HlslTokenID.P_else;
                        break;

                    case "#endif"://ifの終了
                        nResult = HlslTokenID.P_endif;
                        break;

                    case "#error":
                        nResult = HlslTokenID.P_error;
                        break;

                    case "#include":
                        nResult = HlslTokenID.P_include;
                        break;

                    case "#line":
                        nResult = HlslTokenID.P_line;
                        break;

                    case "#undef":
                        nResult = HlslTokenID.P_undef;
                        break;
                }
            }
            return nResult;
        }

        /// <summary>
        /// Handles one directive from just after its '#' and returns the token ID for the span
        /// read. Most directives return PreProcessor for the directive line. A false condition
        /// returns Disabled for the whole skipped region. An unknown directive, or one this method
        /// cannot evaluate, returns Whitespace covering the '#' and the word read.
        /// </summary>
        protected virtual int ParsePreProcessorItem(ITextBufferReader reader, char ch)
        {
            // indexorg is the offset just after this directive's '#'. The P_else and P_elif paths
            // use it to look up flags that forward scans stored for this directive.
            int indexorg = reader.Offset;
            int PPToken = IdentifyPreProcessor(reader, ch);
            if (PPToken >= 0)
            {
                switch (PPToken)
                {
                    // An #undef of a name that was never defined changes nothing. The line is
                    // still reported as PreProcessor.
                    case HlslTokenID.P_undef:
                        {
                            List<PPTokenData> pptorkenlist = ParesePreProcessor(reader);
                            string name;
                            string[] args;
                            Expression exp;
                            GetArguments(pptorkenlist, out name, out args, out exp);
                            if (!string.IsNullOrEmpty(name) && ppDefineItems.ContainsKey(name))
                            {
                                ppDefineItems.Remove(name);
                            }
                        }
                        return HlslTokenID.PreProcessor;
                    // A redefinition replaces the old entry. A define with no body, such as
                    // "#define FOO", is stored with a null expression, which still counts as
                    // defined for #ifdef and #ifndef.
                    case HlslTokenID.P_define:
                        {
                            List<PPTokenData> pptorkenlist = ParesePreProcessor(reader);
                            string name;
                            string[] args;
                            Expression exp;
                            GetArguments(pptorkenlist, out name, out args, out exp);
                            if (!string.IsNullOrEmpty(name))
                            {
                                if (ppDefineItems.ContainsKey(name))
                                {
                                    ppDefineItems.Remove(name);
                                }
                                PPDefineData data = new PPDefineData(exp, args);
                                ppDefineItems.Add(name, data);//追加
                            }
                        }
                        return HlslTokenID.PreProcessor;
                    case HlslTokenID.P_if:
                    case HlslTokenID.P_elif:
                        {
                            // The tokens run to the end of the directive, following backslash
                            // continuations. endindex marks that end, and the reader returns there
                            // whenever only the directive line should form the token.
                            List<PPTokenData> pptorkenlist = ParesePreProcessor(reader);
                            int endindex = reader.Offset;
                            if (pptorkenlist.Count > 0)
                            {
                                string exprText = "";
                                // The tokens are joined without spaces into an NCalc expression.
                                // Identifiers are replaced by their macro's evaluated value, and
                                // undefined or bodiless names become "0". For example, after
                                // "#define A 2", "#if A > 1" builds "2>1", which evaluates to
                                // true. Number tokens were stored as floats, so "#if 0x10 > 8"
                                // builds "16>8".
                                for (int i = 0; i < pptorkenlist.Count; i++)
                                {
                                    if (pptorkenlist[i].ID == HlslTokenID.Identifier)
                                    {
                                        string name = pptorkenlist[i].item.ToString();
                                        if (ppDefineItems.ContainsKey(name))
                                        {
                                            PPDefineData define = ppDefineItems[name];
                                            if (define.expression != null)
                                            {
                                                string[] args;
                                                // For a function-like macro, the arguments after the
                                                // name are collected and i jumps to the closing ')'.
                                                // For a name with no '(' after it, GetArguments
                                                // returns i unchanged and the loop goes on with the
                                                // next token.
                                                i = GetArguments(pptorkenlist, i + 1, out args);
                                                // Arguments bind to the define's parameter names by
                                                // position, and only when the counts match. A
                                                // non-numeric argument is bound as 0. The values are
                                                // written into the stored Expression's Parameters,
                                                // so they stay on that define until the next use
                                                // overwrites them.
                                                if (args.Length > 0 && args.Length == define.parameters.Length)
                                                {
                                                    for (int aind = 0; aind < args.Length; aind++)
                                                    {
                                                        float argValue;
                                                        if (float.TryParse(args[aind], out argValue))
                                                        {
                                                            define.expression.Parameters[define.parameters[aind]] = argValue;
                                                        }
                                                        else
                                                        {
                                                            define.expression.Parameters[define.parameters[aind]] = 0;
                                                        }
                                                    }
                                                }
                                                // The macro is evaluated and its value is appended
                                                // as text. An evaluation error or an exception
                                                // contributes "0" instead.
                                                if (!define.expression.HasErrors())
                                                {
                                                    try
                                                    {
                                                        object value;
                                                        if (!define.expression.HasErrors())
                                                        {
                                                            value = define.expression.Evaluate();
                                                        }
                                                        else
                                                        {
                                                            value = 0;
                                                        }
                                                        exprText += value.ToString();
                                                    }
                                                    catch (Exception)
                                                    {
                                                        exprText += "0";
                                                    }
                                                }
                                                else
                                                {
                                                    exprText += "0";
                                                }
                                            }
                                            else
                                            {
                                                exprText += "0";
                                            }
                                        }
                                        else
                                        {
                                            exprText += "0";
                                        }
                                    }
                                    else if (pptorkenlist[i].item != null)
                                    {
                                        exprText += pptorkenlist[i].item.ToString();
                                    }
                                }
                                try
                                {
                                    // An empty expression skips all of the handling below. The
                                    // switch then breaks, and the directive is returned as
                                    // Whitespace.
                                    if (!string.IsNullOrEmpty(exprText))
                                    {
                                        object value;
                                        // A condition that fails to parse gives a value of 0. The
                                        // deactivation test below also requires that the
                                        // expression has no errors, so such a condition leaves the
                                        // block active.
                                        Expression exp = new Expression(exprText);
                                        if (!exp.HasErrors())
                                        {
                                            value = exp.Evaluate();
                                        }
                                        else
                                        {
                                            value = 0;
                                        }
                                        bool branchTaken;
                                        // For an #elif, a stored true flag keyed by this
                                        // directive's offset means an earlier branch was taken, so
                                        // its body is skipped whatever its condition. Without a
                                        // flag, the #elif acts like a fresh #if.
                                        if (PPToken == HlslTokenID.P_elif && ppIfBool.ContainsKey(indexorg))
                                        {
                                            branchTaken = ppIfBool[indexorg];
                                        }
                                        else
                                        {
                                            branchTaken = false;
                                        }
                                        // A bool false or an int 0 result deactivates the block;
                                        // a condition that fails to parse stays active.
                                        if ((value is bool && (bool)value == false || value is int && (int)value == 0 && !exp.HasErrors()) || branchTaken)
                                        {
                                            // Inactive branch: the scan moves forward directive by
                                            // directive, counting nested #if, #ifdef and #ifndef
                                            // on the stack, so their own #else and #endif are
                                            // passed over. Reaching the matching #endif makes
                                            // everything from this '#' through the end of the
                                            // #endif line one Disabled token. Reaching a
                                            // same-level #else or #elif ends the token just before
                                            // that directive.
                                            Stack<string> ifList = new Stack<string>();
                                            // SearchPreProcessor returns an empty string at the
                                            // end of the text, which ends the loop. With no
                                            // matching directive found, only the directive line is
                                            // reported.
                                            string PreP = SearchPreProcessor(reader);
                                            while (!string.IsNullOrEmpty(PreP))
                                            {
                                                switch (PreP)
                                                {
                                                    case "if":
                                                    case "ifdef":
                                                    case "ifndef":
                                                        ifList.Push("if");
                                                        break;
                                                    case "endif":
                                                        if (ifList.Count > 0)
                                                        {
                                                            ifList.Pop();
                                                            break;
                                                        }
                                                        // The rest of the #endif line and its newline are
                                                        // consumed, so the Disabled token includes the whole
                                                        // closing line.
                                                        while (reader.Peek() != '\n' && !reader.IsAtEnd)
                                                        {
                                                            reader.Read();
                                                        }
                                                        reader.Read();

                                                        return HlslTokenID.Disabled;
                                                    case "else":
                                                    case "elif":
                                                        if (ifList.Count != 0)
                                                        {
                                                            break;
                                                        }
                                                        // Backs up to the '#' of the #else/#elif and records
                                                        // false for that offset. It then steps one more
                                                        // character back, so the lexer next meets that
                                                        // directive afresh and handles it through the
                                                        // P_else/P_elif path.
                                                        while (reader.Peek() != '#' && !reader.IsAtStart)
                                                        {
                                                            reader.ReadReverse();
                                                        }
                                                        if (ppIfBool.ContainsKey(reader.Offset))
                                                        {
                                                            ppIfBool.Remove(reader.Offset);
                                                        }
                                                        ppIfBool.Add(reader.Offset, false);
                                                        reader.ReadReverse();

                                                        return HlslTokenID.Disabled;
                                                }
                                                PreP = SearchPreProcessor(reader);
                                            }
                                            // This is reached when the text ends without a
                                            // matching #endif or same-level #else. The reader goes
                                            // back to the end of the directive line.
                                            reader.Offset = endindex;
                                            return HlslTokenID.PreProcessor;
                                        }
                                        else
                                        {
                                            // Active branch: the scan only looks ahead. Each
                                            // same-level #else or #elif gets a true flag, so when
                                            // the lexer reaches it, it knows a branch was already
                                            // taken and skips that body. The reader always returns
                                            // to endindex, so the body of this branch is lexed
                                            // normally.
                                            Stack<string> ifList = new Stack<string>();
                                            string PreP = SearchPreProcessor(reader);
                                            while (!string.IsNullOrEmpty(PreP))
                                            {
                                                switch (PreP)
                                                {
                                                    case "if":
                                                    case "ifdef":
                                                    case "ifndef":
                                                        ifList.Push("if");
                                                        break;
                                                    case "endif":
                                                        if (ifList.Count > 0)
                                                        {
                                                            ifList.Pop();
                                                            break;
                                                        }
                                                        // The matching #endif ends the look-ahead. No more
                                                        // flags are written past it.
                                                        reader.Offset = endindex;
                                                        return HlslTokenID.PreProcessor;
                                                    case "else":
                                                    case "elif":
                                                        // Only branches at this directive's own nesting
                                                        // level are flagged. Ones inside nested conditionals
                                                        // are left alone.
                                                        if (ifList.Count == 0)
                                                        {
                                                            if (ppIfBool.ContainsKey(reader.Offset))
                                                            {
                                                                ppIfBool.Remove(reader.Offset);
                                                            }
                                                            // The key is the offset just after that directive's
                                                            // '#', the same value indexorg has when the lexer
                                                            // later handles the directive.
                                                            ppIfBool.Add(reader.Offset, true);
                                                        }
                                                        break;
                                                }
                                                PreP = SearchPreProcessor(reader);
                                            }
                                            reader.Offset = endindex;
                                            return HlslTokenID.PreProcessor;
                                        }
                                    }
                                }
                                catch (Exception)
                                {

                                }
                            }
                        }
                        break;
                    case HlslTokenID.P_ifdef:
                    case HlslTokenID.P_ifndef:
                        {
                            // The same tokenizer is used as for #if, but only the first token is
                            // examined. A directive with no tokens, or whose first token is not an
                            // identifier, falls through and is returned as Whitespace.
                            List<PPTokenData> pptorkenlist = ParesePreProcessor(reader);
                            int endindex = reader.Offset;
                            if (pptorkenlist.Count > 0)
                            {
                                if (pptorkenlist[0].ID == HlslTokenID.Identifier)
                                {
                                    // #ifdef/#ifndef look only at the first identifier. The branch
                                    // logic below mirrors #if's.
                                    string name = pptorkenlist[0].item.ToString();
                                    bool ifdef = false;
                                    // The directive's outcome depends only on whether the name is
                                    // in ppDefineItems at this point in the text. Any value the
                                    // macro has is not used.
                                    if (name != null)
                                    {
                                        ifdef = ppDefineItems.ContainsKey(name);
                                    }
                                    // This condition selects the inactive branch. For example,
                                    // "#ifndef GUARD" with GUARD not yet defined takes the active
                                    // path, so the guarded body is lexed normally.
                                    if ((ifdef == true && PPToken == HlslTokenID.P_ifndef) ||
                                        (ifdef == false && PPToken == HlslTokenID.P_ifdef))
                                    {
                                        Stack<string> ifList = new Stack<string>();
                                        string PreP = SearchPreProcessor(reader);
                                        while (!string.IsNullOrEmpty(PreP))
                                        {
                                            switch (PreP)
                                            {
                                                case "if":
                                                case "ifdef":
                                                case "ifndef":
                                                    ifList.Push("if");
                                                    break;
                                                case "endif":
                                                    if (ifList.Count > 0)
                                                    {
                                                        ifList.Pop();
                                                        break;
                                                    }
                                                    while (reader.Peek() != '\n' && !reader.IsAtEnd)
                                                    {
                                                        reader.Read();
                                                    }
                                                    reader.Read();

                                                    return HlslTokenID.Disabled;
                                                case "else":
                                                case "elif":
                                                    if (ifList.Count != 0)
                                                    {
                                                        break;
                                                    }
                                                    while (reader.Peek() != '#' && !reader.IsAtStart)
                                                    {
                                                        reader.ReadReverse();
                                                    }
                                                    if (ppIfBool.ContainsKey(reader.Offset))
                                                    {
                                                        ppIfBool.Remove(reader.Offset);
                                                    }
                                                    ppIfBool.Add(reader.Offset, false);
                                                    reader.ReadReverse();

                                                    return HlslTokenID.Disabled;
                                            }
                                            PreP = SearchPreProcessor(reader);
                                        }
                                        reader.Offset = endindex;
                                        return HlslTokenID.PreProcessor;
                                    }
                                    else
                                    {
                                        Stack<string> ifList = new Stack<string>();
                                        string PreP = SearchPreProcessor(reader);
                                        while (!string.IsNullOrEmpty(PreP))
                                        {
                                            switch (PreP)
                                            {
                                                case "if":
                                                case "ifdef":
                                                case "ifndef":
                                                    ifList.Push("if");
                                                    break;
                                                case "endif":
                                                    if (ifList.Count > 0)
                                                    {
                                                        ifList.Pop();
                                                        break;
                                                    }
                                                    reader.Offset = endindex;
                                                    return HlslTokenID.PreProcessor;
                                                case "else":
                                                case "elif":
                                                    if (ifList.Count == 0)
                                                    {
                                                        if (ppIfBool.ContainsKey(reader.Offset))
                                                        {
                                                            ppIfBool.Remove(reader.Offset);
                                                        }
                                                        ppIfBool.Add(reader.Offset, true);
                                                    }
                                                    break;
                                            }
                                            PreP = SearchPreProcessor(reader);
                                        }
                                        reader.Offset = endindex;
                                        return HlslTokenID.PreProcessor;
                                    }
                                }
                            }
                        }
                        break;
                    case HlslTokenID.P_else:
                        {
                            // sind is one character past the "else" word. For "#else" followed
                            // directly by a newline, the PreProcessor token includes that line
                            // break.
                            int sind = reader.Offset + 1;
                            // With no flag stored, the #else line is reported on its own and its
                            // body is lexed normally.
                            if (ppIfBool.ContainsKey(indexorg))
                            {
                                // A true flag means an earlier branch of the chain was taken, so
                                // this body is skipped up to the matching #endif. A false flag
                                // falls through the switch, and the directive is returned as
                                // Whitespace.
                                if (ppIfBool[indexorg])
                                {
                                    Stack<string> ifList = new Stack<string>();
                                    string PreP = SearchPreProcessor(reader);
                                    while (!string.IsNullOrEmpty(PreP))
                                    {
                                        switch (PreP)
                                        {
                                            case "if":
                                            case "ifdef":
                                            case "ifndef":
                                                ifList.Push("if");
                                                break;
                                            case "endif":
                                                if (ifList.Count > 0)
                                                {
                                                    ifList.Pop();
                                                    break;
                                                }
                                                // After SearchPreProcessor the reader sits just
                                                // after the #endif's '#'. Stepping back onto the '#'
                                                // ends the Disabled token before the #endif, which
                                                // the lexer then reads as its own PreProcessor
                                                // token.
                                                while (reader.PeekReverse() != '#' && !reader.IsAtStart)
                                                {
                                                    reader.ReadReverse();
                                                }
                                                reader.ReadReverse();
                                                return HlslTokenID.Disabled;
                                        }
                                        PreP = SearchPreProcessor(reader);
                                    }
                                    // The text ended without a matching #endif. Only the #else
                                    // line is reported.
                                    reader.Offset = sind;
                                    return HlslTokenID.PreProcessor;
                                }
                            }
                            else
                            {
                                reader.Offset = sind;
                                return HlslTokenID.PreProcessor;
                            }
                        }
                        break;
                    // #endif is just the directive word. Everything after it on the line is lexed
                    // as ordinary tokens.
                    case HlslTokenID.P_endif:
                        return HlslTokenID.PreProcessor;
                }
            }

            // This fallback covers unknown directives and the unresolved cases above. The span
            // read so far, the '#' and the directive word, becomes Whitespace.
            return HlslTokenID.Whitespace;
        }

        /// <summary>
        /// Splits a #define or #undef line into a name, parameter names and a compiled body. When
        /// the second token is "(", the tokens up to ")" are joined and split on ',' to give the
        /// parameters. The remaining tokens form the body, with parameter names wrapped in brackets
        /// so NCalc treats them as parameters. For example, "SQ(x) x*x" gives name SQ, parameters
        /// ["x"] and the expression "[x]*[x]".
        /// </summary>
        protected void GetArguments(List<PPTokenData> pptokenlist, out string name, out string[] args, out Expression exp)
        {
            if (pptokenlist.Count > 0 && pptokenlist[0].ID == HlslTokenID.Identifier)
            {
                name = pptokenlist[0].item.ToString();
                args = new string[0];
                int lp = 0;
                // Count must exceed 2 so that index 2 exists. A name followed by "(" and nothing
                // else is treated as object-like.
                if (pptokenlist.Count > 2 && pptokenlist[1].item != null && pptokenlist[1].item.ToString() == "(")
                {
                    lp = 2;
                    string str = pptokenlist[lp].item.ToString();
                    for (lp += 1; lp < pptokenlist.Count && pptokenlist[lp].item.ToString() != ")"; lp++)
                    {
                        str += pptokenlist[lp].item.ToString();
                    }
                    // Whitespace tokens were never recorded, so "(a, b)" splits cleanly into "a"
                    // and "b".
                    args = str.Split(',');
                }
                string exprText = "";
                // lp is 0 for an object-like macro, so the body starts at index 1. For a
                // function-like macro it is the index of ")", and the body starts after it.
                for (int i = lp + 1; i < pptokenlist.Count; i++)
                {
                    if (pptokenlist[i].item != null)
                    {
                        string arg = pptokenlist[i].item.ToString();
                        for (int j = 0; j < args.Length; j++)
                        {
                            if (args[j] == arg)
                            {
                                arg = "[" + arg + "]";
                            }
                        }
                        exprText += arg;
                    }
                }
                if (!string.IsNullOrEmpty(exprText))
                {
                    try
                    {
                        // If constructing the NCalc Expression throws, the body is stored as null.
                        // The caller then keeps a define with no value.
                        exp = new Expression(exprText);
                    }
                    catch (Exception)
                    {
                        exp = null;
                    }
                }
                else
                {
                    exp = null;
                }
            }
            else
            {
                // When the first token is not an identifier, all three outputs are null. Callers
                // check the name with IsNullOrEmpty before using the others.
                name = null;
                args = null;
                exp = null;
            }
        }

        /// <summary>
        /// Reads a call's argument list that starts at index start. It returns the index of the
        /// closing ')', or the last index reached when there is no ')'. When no '(' follows, or
        /// nothing follows it, it returns start-1, so the caller re-reads from start.
        /// </summary>
        protected int GetArguments(List<PPTokenData> pptokenlist, int start, out string[] args)
        {
            // An empty array means no arguments. The caller then skips binding parameters.
            args = new string[0];
            int lp = start - 1;
            if (pptokenlist.Count > lp + 2 && pptokenlist[lp + 1].item.ToString() == "(")
            {
                lp += 2;
                string str = pptokenlist[lp].item.ToString();
                // Tokens are concatenated up to the first ')', so nested parentheses are not
                // tracked. For "MAX(3,4)" the text gathered is "3,4", args becomes ["3","4"], and
                // the returned index points at the ')'.
                for (lp += 1; lp < pptokenlist.Count && pptokenlist[lp].item.ToString() != ")"; lp++)
                {
                    str += pptokenlist[lp].item.ToString();
                }
                args = str.Split(',');
            }
            return lp;
        }

        /// <summary>
        /// Tokenizes the rest of a directive into a list of (ID, text or value) pairs, dropping
        /// whitespace. It stops before the line's '\n', or at the end of the text. A backslash sets
        /// nextLine, so the following newline does not end the loop. For example, "A 1 \" followed
        /// by a newline and "+ 2" yields A, 1, + and 2.
        /// </summary>
        protected virtual List<PPTokenData> ParesePreProcessor(ITextBufferReader reader)
        {
            int nResult = -1;
            char ch;
            bool nextLine = false;
            List<PPTokenData> pptorkenlist = new List<PPTokenData>();

            // The reader is left on the '\n', so the directive token ends before the line break
            // unless a caller moves the reader further.
            while (reader.Peek() != '\n' || nextLine)
            {
                if (reader.IsAtEnd)
                {
                    break;
                }
                ch = reader.Read();
                if (char.IsLetter(ch) || (ch == '_'))
                {
                    nextLine = false;
                    string text;
                    // Identifiers are always stored with the Identifier ID and their text.
                    // Keywords are not told apart here.
                    nResult = this.ParsePPIdentifier(reader, ch, out text);
                    pptorkenlist.Add(new PPTokenData(nResult, text));
                }
                else if (ch == '\n')
                {
                }
                else if (char.IsWhiteSpace(ch))
                {
                    while (reader.Peek() != '\n' && char.IsWhiteSpace(reader.Peek()))
                    {
                        reader.Read();
                    }
                    nResult = HlslTokenID.Whitespace;
                }
                else
                {
                    nextLine = false;
                    nResult = HlslTokenID.Invalid;

                    switch (ch)
                    {
                        // nextLine stays true across the newline and any whitespace after it, and
                        // the next real token clears it. So a backslash continues the directive
                        // onto the next line.
                        case '\\':
                            nextLine = true;
                            continue;
                        case '(':
                            nResult = HlslTokenID.OpenParenthesis;
                            pptorkenlist.Add(new PPTokenData(nResult, ch.ToString()));
                            break;
                        case ')':
                            nResult = HlslTokenID.CloseParenthesis;
                            pptorkenlist.Add(new PPTokenData(nResult, ch.ToString()));
                            break;
                        case ':':
                            nResult = HlslTokenID.Colon;
                            pptorkenlist.Add(new PPTokenData(nResult, ch.ToString()));
                            break;
                        case '?':
                            nResult = HlslTokenID.Question;
                            pptorkenlist.Add(new PPTokenData(nResult, ch.ToString()));
                            break;
                        case ';':
                            nResult = HlslTokenID.SemiColon;
                            pptorkenlist.Add(new PPTokenData(nResult, ch.ToString()));
                            break;
                        case ',':
                            nResult = HlslTokenID.Comma;
                            pptorkenlist.Add(new PPTokenData(nResult, ch.ToString()));
                            break;
                        case '!':
                            nResult = HlslTokenID.Exclamation;
                            string bs = ch.ToString();
                            ch = reader.Peek();
                            if (ch == '=')
                            {
                                bs += reader.Read();
                                nResult = HlslTokenID.Inequality;
                            }
                            pptorkenlist.Add(new PPTokenData(nResult, bs));
                            break;
                        case '+':
                            nResult = HlslTokenID.Plus;
                            bs = ch.ToString();
                            ch = reader.Peek();
                            switch (ch)
                            {
                                case '+':
                                    bs += reader.Read();
                                    nResult = HlslTokenID.Plus2;
                                    break;
                                case '=':
                                    bs += reader.Read();
                                    nResult = HlslTokenID.PlusEqual;
                                    break;
                            }
                            pptorkenlist.Add(new PPTokenData(nResult, bs));
                            break;
                        case '-':
                            nResult = HlslTokenID.Minus;
                            bs = ch.ToString();
                            ch = reader.Peek();
                            switch (ch)
                            {
                                case '-':
                                    bs += reader.Read();
                                    nResult = HlslTokenID.Minus2;
                                    break;
                                case '=':
                                    bs += reader.Read();
                                    nResult = HlslTokenID.MinusEqual;
                                    break;
                            }
                            pptorkenlist.Add(new PPTokenData(nResult, bs));
                            break;
                        case '*':
                            nResult = HlslTokenID.Multiply;
                            bs = ch.ToString();
                            ch = reader.Peek();
                            if (ch == '=')
                            {
                                bs += reader.Read();
                                nResult = HlslTokenID.MultiplyEqual;
                            }
                            pptorkenlist.Add(new PPTokenData(nResult, bs));
                            break;
                        case '/':
                            nResult = HlslTokenID.Exclamation;
                            bs = ch.ToString();
                            ch = reader.Peek();
                            if (ch == '=')
                            {
                                bs += reader.Read();
                                nResult = HlslTokenID.SlashEqual;
                            }
                            pptorkenlist.Add(new PPTokenData(nResult, bs));
                            break;
                        case '%':
                            nResult = HlslTokenID.Percent;
                            bs = ch.ToString();
                            ch = reader.Peek();
                            if (ch == '=')
                            {
                                bs += reader.Read();
                                nResult = HlslTokenID.PercentEqual;
                            }
                            pptorkenlist.Add(new PPTokenData(nResult, bs));
                            break;
                        case '&':
                            nResult = HlslTokenID.And;
                            bs = ch.ToString();
                            ch = reader.Peek();
                            switch (ch)
                            {
                                case '&':
                                    bs += reader.Read();
                                    nResult = HlslTokenID.And2;
                                    break;
                                case '=':
                                    bs += reader.Read();
                                    nResult = HlslTokenID.AndEqual;
                                    break;
                            }
                            pptorkenlist.Add(new PPTokenData(nResult, bs));
                            break;
                        case '|':
                            nResult = HlslTokenID.Or;
                            bs = ch.ToString();
                            ch = reader.Peek();
                            switch (ch)
                            {
                                case '=':
                                    bs += reader.Read();
                                    nResult = HlslTokenID.OrEqual;
                                    break;
                                case '|':
                                    bs += reader.Read();
                                    nResult = HlslTokenID.Or2;
                                    break;
                            }
                            pptorkenlist.Add(new PPTokenData(nResult, bs));
                            break;
                        case '=':
                            nResult = HlslTokenID.Assignment;
                            bs = ch.ToString();
                            ch = reader.Peek();
                            if (ch == '=')
                            {
                                bs += reader.Read();
                                nResult = HlslTokenID.Equality;
                            }
                            pptorkenlist.Add(new PPTokenData(nResult, bs));
                            break;
                        case '<':
                            nResult = HlslTokenID.Less;
                            bs = ch.ToString();
                            ch = reader.Peek();
                            switch (ch)
                            {
                                case '<':
                                    bs += reader.Read();
                                    nResult = HlslTokenID.LeftShift;
                                    ch = reader.Peek();
                                    if (ch == '=')
                                    {
                                        bs += reader.Read();
                                        nResult = HlslTokenID.LeftShiftEqual;
                                    }
                                    break;
                                case '=':
                                    bs += reader.Read();
                                    nResult = HlslTokenID.LessThan;
                                    break;
                            }
                            pptorkenlist.Add(new PPTokenData(nResult, bs));
                            break;
                        case '>':
                            nResult = HlslTokenID.Greater;
                            bs = ch.ToString();
                            ch = reader.Peek();
                            switch (ch)
                            {
                                case '=':
                                    bs += reader.Read();
                                    nResult = HlslTokenID.GreaterThan;
                                    break;
                                case '>':
                                    bs += reader.Read();
                                    nResult = HlslTokenID.RightShift;
                                    ch = reader.Peek();
                                    if (ch == '=')
                                    {
                                        bs += reader.Read();
                                        nResult = HlslTokenID.RightShiftEqual;
                                    }
                                    break;
                            }
                            pptorkenlist.Add(new PPTokenData(nResult, bs));
                            break;
                        case '"':
                        case '#':
                        case '$':
                        case '\'':
                        case '.':
                        case '0':
                        case '1':
                        case '2':
                        case '3':
                        case '4':
                        case '5':
                        case '6':
                        case '7':
                        case '8':
                        case '9':
                            // Numbers are stored as parsed float values, not source text. So when
                            // tokens are joined, "0x10" comes out as "16". The other listed
                            // characters are kept as entries with a null item, which the joiners
                            // skip.
                            if ((ch >= '0' && ch <= '9') || ch == '.')
                            {
                                float number;
                                nResult = this.PPParseNumber(reader, ch, out number);
                                pptorkenlist.Add(new PPTokenData(nResult, number));
                            }
                            else
                            {
                                pptorkenlist.Add(new PPTokenData(nResult, null));
                            }
                            break;

                        // Characters with no case, such as '[' or '~', are dropped without adding
                        // any entry.
                        default:
                            break;
                    }
                }
            }
            return pptorkenlist;
        }

        /// <summary>
        /// Searches backward from the reader for the nearest #define or #undef of name. It returns
        /// the body's evaluated value as text, or "" when the body is empty, and null when an
        /// #undef is met first or nothing is found. An evaluation error gives "0". The reader is
        /// always put back to where it started.
        /// </summary>
        protected virtual string GetPreProcessorDefineValue(ITextBufferReader reader, string name)
        {
            int start = reader.Offset;
            string str;
            while (!string.IsNullOrEmpty((str = SearchPreProcessorReverse(reader))))
            {
                switch (str)
                {
                    case "undef":
                        {
                            int index = reader.Offset;
                            // SearchPreProcessorReverse leaves the reader one character before the
                            // '#'. Adding the word's length plus 2 steps over the '#' and the
                            // word. For "#define" at offset p, the reader moves to p+7, just past
                            // "define".
                            reader.Offset += str.Length + 2;
                            List<PPTokenData> pptorkenlist = ParesePreProcessor(reader);
                            if (pptorkenlist.Count > 0 && pptorkenlist[0].ID == HlslTokenID.Identifier && pptorkenlist[0].item.ToString() == name)
                            {
                                reader.Offset = start;
                                return null;
                            }
                            // This is not the name being looked for. The reader goes back to just
                            // before this '#', so the next reverse search finds an earlier
                            // directive.
                            reader.Offset = index;
                        }
                        break;
                    case "define":
                        {
                            int index = reader.Offset;
                            reader.Offset += str.Length + 2;
                            List<PPTokenData> pptorkenlist = ParesePreProcessor(reader);
                            if (pptorkenlist.Count > 0 && pptorkenlist[0].ID == HlslTokenID.Identifier && pptorkenlist[0].item.ToString() == name)
                            {
                                // The body is joined from token text without spaces, exactly as
                                // the #if path does, but parameters are not bound here.
                                string exprText = "";
                                for (int i = 1; i < pptorkenlist.Count; i++)
                                {
                                    if (pptorkenlist[i].item != null)
                                    {
                                        exprText += pptorkenlist[i].item.ToString();
                                    }
                                }
                                try
                                {
                                    pptorkenlist[0].item.ToString();
                                    if (!string.IsNullOrEmpty(exprText))
                                    {
                                        object result;
                                        try
                                        {
                                            // The text is parsed once to check for errors and
                                            // again to evaluate. A parse error or an exception
                                            // during evaluation gives 0.
                                            if (!(new Expression(exprText)).HasErrors())
                                                result = (new Expression(exprText)).Evaluate();
                                            else
                                                result = 0;
                                        }
                                        catch (Exception)
                                        {
                                            result = 0;
                                        }
                                        reader.Offset = start;
                                        return result.ToString();
                                    }
                                }
                                catch (EvaluationException) { }
                                reader.Offset = start;
                                return "";
                            }
                            reader.Offset = index;
                        }
                        break;
                }
            }
            reader.Offset = start;
            return null;
        }

        /// <summary>
        /// Moves back to the nearest '#' at or before the reader and returns the letters right
        /// after it. It leaves the reader one character before that '#', so repeated calls walk
        /// back through the directives. At the start of the text it returns "", which ends the
        /// caller's loop.
        /// </summary>
        protected virtual string SearchPreProcessorReverse(ITextBufferReader reader)
        {
            string item = "";
            if (reader.IsAtStart)
            {
                return item;
            }
            while (!reader.IsAtStart && reader.Peek() != '#')
            {
                reader.ReadReverse();
            }
            int rlindex = reader.Offset;
            reader.Read();
            while (char.IsLetter(reader.Peek()) && !reader.IsAtEnd)
            {
                item += reader.Read();
            }
            reader.Offset = rlindex - 1;
            // A '#' at offset 0 would leave the reader at -1, so the offset is clamped to 0. The
            // next call then sees IsAtStart and stops.
            if (reader.Offset < 0)
            {
                reader.Offset = 0;
            }
            return item;
        }

        /// <summary>
        /// Moves forward to the next '#' and returns the letters after it. The reader is left just
        /// after the '#', so repeated calls advance one directive at a time. Any '#' counts,
        /// wherever it sits on a line. At the end of the text it returns "", which ends every scan
        /// loop that calls it.
        /// </summary>
        protected virtual string SearchPreProcessor(ITextBufferReader reader)
        {
            string item = "";
            while (reader.Peek() != '#' && !reader.IsAtEnd)
            {
                reader.Read();
            }
            reader.Read();
            int lrindex = reader.Offset;
            while (char.IsLetter(reader.Peek()) && !reader.IsAtEnd)
            {
                item += reader.Read();
            }
            reader.Offset = lrindex;
            return item;
        }

        /// <summary>
        /// Reads a number like ParseNumber does, but also builds its value into number. For
        /// example, ".5" gives 0.5, "0x1F" gives 31, "017" gives 15 and "12.5" gives 12.5. Suffixes
        /// are consumed only on integers, and the token ID says whether the value came from a real
        /// or an integer literal.
        /// </summary>
        protected virtual int PPParseNumber(ITextBufferReader reader, char ch, out float number)
        {
            string bld = ch.ToString();
            bool real = false;
            if (ch == '.')
            {
                if (char.IsNumber(reader.Peek()))
                {
                    real = true;
                    bld = "0." + reader.Read();
                }
                else
                {
                    number = -1;
                    return HlslTokenID.Invalid;
                }
            }
            else if (ch == '0')		//Hex Number
            {
                string str = "";
                if (reader.Peek() == 'x' || reader.Peek() == 'X')
                {
                    reader.Read();
                    while ((reader.Peek() >= '0' && reader.Peek() <= '9') ||
                           (reader.Peek() >= 'a' && reader.Peek() <= 'f') ||
                           (reader.Peek() >= 'A' && reader.Peek() <= 'F'))
                    {
                        str += reader.Read();
                    }

                    if (!string.IsNullOrEmpty(str))
                    {
                        // Convert.ToInt32 with base 16 reads the digits as the bits of an int. So
                        // 0xFFFFFFFF gives -1, and the result is then widened to float.
                        number = System.Convert.ToInt32(str, 16);
                    }
                    else
                    {
                        number = 0;
                    }
                    return HlslTokenID.IntegerNumber;
                }
                else      //Octal Number
                {
                    number = 0;
                    while (reader.Peek() >= '0' && reader.Peek() <= '7')
                        str += reader.Read();
                    if (!string.IsNullOrEmpty(str))
                    {
                        // A bare "0" has no octal digits after it, so str stays empty and the
                        // value is 0.
                        number = System.Convert.ToInt32(str, 8);
                    }
                    else
                    {
                        number = 0;
                    }
                    return HlslTokenID.IntegerNumber;
                }
            }

            if (reader.Peek() == '.' && real == false)
            {
                real = true;
                bld = ch + "." + reader.Read();
            }

            // Digits and at most one '.' are appended to bld. For "12.5": '2' is appended, the '.'
            // is appended, then '5', giving "12.5" for float.TryParse.
            while (char.IsNumber(reader.Peek()))
            {
                bld += reader.Read();
                if (reader.Peek() == '.' && !real)
                {
                    real = true;
                    bld += reader.Read();
                }
            }
            if (real)
            {
                float result;
                if (float.TryParse(bld, out result))
                {
                    number = result;
                }
                else
                {
                    number = 0;
                }
                return HlslTokenID.FloatNumber;

            }
            int resulti;
            // A decimal integer too large for int fails TryParse and is stored as 0. For example,
            // "99999999999" becomes 0.
            if (int.TryParse(bld, out resulti))
            {
                number = resulti;
            }
            else
            {
                number = 0;
            }
            if (reader.Peek() == 'u' || reader.Peek() == 'U' ||
                reader.Peek() == 'l' || reader.Peek() == 'L')
            {
                reader.Read();
            }
            return HlslTokenID.IntegerNumber;
        }

        /// <summary>
        /// Uses the same word scan as ParseIdentifier and returns the word's text through text. The
        /// ID is always Identifier, so keywords and macro names are resolved later by name.
        /// </summary>
        protected virtual int ParsePPIdentifier(ITextBufferReader reader, char ch, out string text)
        {
            int indexorg = reader.Offset - 1;

            while (!reader.IsAtEnd)
            {
                char prech = reader.Read();
                if (!(char.IsLetterOrDigit(prech) || (prech == '_')))
                {
                    reader.ReadReverse();
                    break;
                }
            }
            text = reader.GetSubstring(indexorg, reader.Offset - indexorg);
            return HlslTokenID.Identifier;
        }

        /// <summary>
        /// Assembly-mode lexing: a whole line up to a newline or ';' is one AssemblyInstraction token, and ';'
        /// starts a comment that runs to the end of the line.
        /// </summary>
        protected virtual int ParseAssembler(ITextBufferReader reader, char ch)
		{
			int nResult;
			// char.IsWhiteSpace is true for '\n', so newlines here join the whitespace run instead
			// of forming separate tokens.
			if (char.IsWhiteSpace(ch))
			{
				while (char.IsWhiteSpace(reader.Peek()))
				{
					reader.Read();
				}
				nResult = HlslTokenID.Whitespace;
			}
			else
			{
				nResult = HlslTokenID.Invalid;
				switch (ch)
				{
					case '\n':
						nResult = HlslTokenID.Whitespace;
						break;
					case ';':
						nResult = ParseAssemblySingleLineComment(reader);
						break;
					default:
						// Everything up to the next newline or ';' forms one instruction token, so
						// a trailing comment after ';' starts a new token.
						while (reader.Peek() != '\n' && reader.Peek() != ';')
						{
							reader.Read();
						}
						nResult = HlslTokenID.AssemblyInstraction;
						break;
				}
			}

			return nResult;
		}

		/// <summary>
		/// Reads one character, then everything up to the end of the line. The '\n' itself is left
		/// unread, as in the C-style single-line comment.
		/// </summary>
		protected virtual int ParseAssemblySingleLineComment(ITextBufferReader reader)
		{
			reader.Read();

			while (!reader.IsAtEnd && reader.Peek() != '\n')
			{
				reader.Read();
			}

			return HlslTokenID.SingleLineComment;
		}

    }
}
