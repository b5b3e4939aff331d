/*
 * Assigns a fixed integer to each kind of token and lexical state an HLSL lexer can report, and
 * maps those integers back to their field names through reflection. The token numbers run from 0
 * to 213 without gaps or repeats. Several pairs of Start/End constants bracket groups of ids, so a
 * group can be tested with two comparisons. Both lookup methods scan the public constant fields of
 * their own class on every call, so a new constant can be found by name with no other change.
 */
using System;
using System.Reflection;

namespace CaltaZa.hlsl
{
    /// <summary>
    /// Holds only constants. The ids are plain ints rather than enum members, so they compare and
    /// index arrays directly, and their numeric order is what gives the range markers meaning.
    /// </summary>
    public class HlslTokenID
    {
        /// <summary>
        /// Zero is the default value of an int, so a token id that was never set reads as Invalid.
        /// </summary>
        public const int Invalid=0;
		public const int DocumentEnd=1;
		public const int LanguageTransitionStart=2;
		public const int LanguageTransitionEnd=3;
		public const int Whitespace=4;
		public const int LineTerminator=5;
		public const int SingleLineComment=6;
		public const int MultiLineComment=7;
		public const int IntegerNumber=8;
		public const int FloatNumber=9;
		public const int TextString=10;
		public const int Character=11;
        /// <summary>
        /// ScalerTypeStart and ScalerTypeEnd are markers, not tokens; the group is the ids strictly
        /// between them, 13 through 25. So id &gt; ScalerTypeStart &amp;&amp; id &lt; ScalerTypeEnd
        /// is true for _bool (13) and _typedeftype (25) but false for 12 and 26.
        /// </summary>
        public const int ScalerTypeStart = 12;
		public const int _bool=13;
		public const int _int=14;
		public const int _uint=15;
		public const int _half=16;
		public const int _float=17;
		public const int _double=18;
        public const int _bool_constructor = 19;
        public const int _int_constructor = 20;
        public const int _uint_constructor = 21;
        public const int _half_constructor = 22;
        public const int _float_constructor = 23;
        public const int _double_constructor = 24;
        public const int _typedeftype = 25;
        public const int ScalerTypeEnd = 26;
        /// <summary>
        /// The CaseSensitiveKeyword range, 28 through 103, encloses the nested ShaderFunction
        /// range, so an id such as _SetPixelShader (93) falls in both groups.
        /// </summary>
        public const int CaseSensitiveKeywordStart = 27;
		public const int _void=28;
		public const int _string=29;
		public const int _vector=30;
		public const int _matrix=31;
		public const int _Buffer=32;
		public const int _cbuffer=33;
		public const int _struct=34;
		public const int _typedef=35;
		public const int _true=36;
		public const int _false=37;
		public const int _asm=38;
		public const int _if=39;
		public const int _else=40;
		public const int _switch=41;
		public const int _case=42;
		public const int _default=43;
		public const int _do=44;
		public const int _for=45;
		public const int _while=46;
		public const int _break=47;
		public const int _continue=48;
		public const int _discard=49;
        public const int _return = 50;
		public const int _flatten=51;
		public const int _branch=52;
		public const int _forcecase=53;
		public const int _call=54;
		public const int _unroll=55;
		public const int _loop=56;
		public const int _in=57;
		public const int _inout=58;
		public const int _out=59;
		public const int _inline=60;
		public const int _target=61;
		public const int _linear=62;
		public const int _centroid=63;
		public const int _noperspective=64;
		public const int _sample=65;
		public const int _extern=66;
		public const int _nointerpolation=67;
		public const int _shared=68;
		public const int _static=69;
		public const int _uniform=70;
		public const int _volatile=71;
		public const int _const=72;
		public const int _row_major=73;
		public const int _column_major=74;
		public const int _packoffset=75;
		public const int _register=76;
		public const int _sampler=77;
		public const int _sampler1D=78;
		public const int _sampler2D=79;
		public const int _sampler3D=80;
		public const int _samplerCUBE=81;
		public const int _SamplerState=82;
		public const int _BlendState=83;
		public const int _DepthStencilState=84;
		public const int _RasterizerState=85;
		public const int _technique10=86;
		public const int _technique11=87;
        /// <summary>
        /// Ids 89 through 99 lie strictly between ShaderFunctionStart and ShaderFunctionEnd.
        /// </summary>
        public const int ShaderFunctionStart = 88;
		public const int _SetBlendState=89;
		public const int _SetDepthStencilState=90;
		public const int _SetRasterizerState=91;
		public const int _SetVertexShader=92;
		public const int _SetPixelShader=93;
		public const int _SetGeometryShader=94;
		public const int _SetDomainShader=95;
		public const int _SetHullShader=96;
		public const int _SetComputeShader=97;
		public const int _SetRenderTargets=98;
		public const int _CompileShader=99;
		public const int ShaderFunctionEnd=100;
		/// <summary>
		/// _vs, _ps and _NULL come after ShaderFunctionEnd but before CaseSensitiveKeywordEnd, so
		/// they fall in the outer range only.
		/// </summary>
		public const int _vs=101;
		public const int _ps=102;
        public const int _NULL = 103;
        
        public const int CaseSensitiveKeywordEnd = 104;
        /// <summary>
        /// Ids 106 through 124 lie strictly between KeywordsStart and KeywordsEnd; this group does
        /// not overlap the case-sensitive range.
        /// </summary>
        public const int KeywordsStart = 105;
		public const int _VERTEXSHADER=106;
		public const int _PIXELSHADER=107;
		public const int _GEOMETRYSHADER=108;
		public const int _DOMAINSHADER=109;
		public const int _HULLSHADER=110;
		public const int _PASS=111;
		public const int _ADDRESSU=112;
		public const int _ADDRESSV=113;
		public const int _ADDRESSW=114;
		public const int _BORDERCOLOR=115;
        public const int _FILTER = 116;
		public const int _MAXANISOTROPY=117;
		public const int _MAXLOD=118;
		public const int _MINLOD=119;
		public const int _MIPLODBIAS=120;
		public const int _COMPARISONFUNC=121;
		public const int _COMPARISONFILTER=122;
		public const int _TRUE=123;
		public const int _FALSE=124;
        public const int KeywordsEnd = 125;
		/// <summary>
		/// _Texture (126) and every id after it sit outside all marker ranges, so a range test
		/// alone never puts them in a group.
		/// </summary>
		public const int _Texture=126;
		public const int ReservedKeyword=127;
		public const int Zero=128;
		public const int BlendState_boolean=129;
		public const int BlendState_array=130;
		public const int BlendState_Blend=131;
		public const int BlendState_BlendOp=132;
		public const int DepthStencilState_value=133;
		public const int DepthStencilState_boolean=134;
		public const int DepthStencilState_CompFunc=135;
		public const int DepthStencilState_StencilOp=136;
		public const int RasterizerState_value=137;
		public const int RasterizerState_boolean=138;
		public const int RasterizerState_FillMode=139;
		public const int RasterizerState_CullMode=140;
		public const int ShaderProfile=141;
		public const int SamplerFilter=142;
		public const int SamplerComparisonFunc=143;
		public const int SamplerAddress=144;
		public const int Blend=145;
		public const int BlendOp=146;
		public const int StencilOp=147;
		public const int FillMode=148;
		public const int CullMode=149;
		public const int OpenCurlyBrace=150;
		public const int CloseCurlyBrace=151;
		public const int OpenParenthesis=152;
		public const int CloseParenthesis=153;
		public const int OpenBracket=154;
		public const int CloseBracket=155;
		public const int Identifier=156;
		public const int EmbeddedFunction=157;
		public const int ObjectFunction=158;
		public const int Assignment=159;
		public const int Plus=160;
		public const int Minus=161;
		public const int Multiply=162;
		public const int Slash=163;
		public const int Percent=164;
		public const int Question=165;
		public const int Exclamation=166;
		public const int Plus2=167;
		public const int Minus2=168;
		public const int And=169;
		public const int Or=170;
		public const int And2=171;
		public const int Or2=172;
		public const int ExclusiveOr=173;
		public const int Inequality=174;
		public const int Tilde=175;
		public const int PlusEqual=176;
		public const int MinusEqual=177;
		public const int MultiplyEqual=178;
		public const int SlashEqual=179;
		public const int OrEqual=180;
		public const int AndEqual=181;
		public const int PercentEqual=182;
		public const int ExclusiveEqual=183;
		public const int RightShiftEqual=184;
		public const int LeftShiftEqual=185;
		public const int Equality=186;
		public const int Less=187;
		public const int Greater=188;
		public const int LessThan=189;
		public const int GreaterThan=190;
		public const int LeftShift=191;
		public const int RightShift=192;
		public const int Dot=193;
		public const int Comma=194;
		public const int Colon=195;
		public const int SemiColon=196;
		public const int Sharp=197;
		public const int P_define=198;
		public const int P_elif=199;
		public const int P_else=200;
		public const int P_endif=201;
		public const int P_error=202;
		public const int P_if=203;
		public const int P_ifdef=204;
		public const int P_ifndef=205;
		public const int P_include=206;
		public const int P_line=207;
		public const int P_undef=208;
		public const int PreProcessor=209;
		public const int PreProcessorDefinedValue=210;
		public const int Disabled=211;
		public const int AssemblyInstraction=212;
        /// <summary>
        /// One past the last token id (212), so an array of MaxTokenID elements has one slot for
        /// each id from 0 through 212.
        /// </summary>
        public const int MaxTokenID = 213;

        /// <summary>
        /// IDからトークンキー名を取得します
        /// </summary>
        public static string GetTokenKey( int id )
        {
            // GetFields() with no binding flags returns public fields only; every constant here is
            // public, so all of them, markers included, are searched.
            FieldInfo[] infos = typeof( HlslTokenID ).GetFields();
            foreach( FieldInfo info in infos )
            {
                // A const field is both static and literal, and GetValue(null) returns its value
                // boxed as an int, which int.Equals(object) matches by value. Because the markers
                // are constants like any other, GetTokenKey(12) returns "ScalerTypeStart" and
                // GetTokenKey(213) returns "MaxTokenID".
                if ( info.IsStatic && info.IsLiteral && id.Equals(info.GetValue(null)) )
                    return info.Name;
            }
            // Reached for an id with no matching constant, such as -1 or 500; since no two
            // constants share a value, a found name is the only possible match.
            return null;

        }
	
    }

    /// <summary>
    /// Uses the same reflection lookup as HlslTokenID, applied to lexical state ids.
    /// </summary>
    public class HlslLexicalStateID
    {
		/// <summary>
		/// This is the only state defined, so GetLexicalStateKey(0) returns "Default" and every
		/// other id returns null.
		/// </summary>
		public const int Default=0;

        /// <summary>
        /// ステートIDからステート名を取得します
        /// </summary>

        public static string GetLexicalStateKey( int id )
        {
            // The reflection query runs again on each call; nothing is cached between calls.
            FieldInfo[] infos = typeof( HlslLexicalStateID ).GetFields();
            foreach( FieldInfo info in infos )
            {
                if ( info.IsStatic && info.IsLiteral && id.Equals(info.GetValue(null)) )
                    return info.Name;
            }
            return null;

        }
	
    }
}
