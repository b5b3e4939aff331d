/*
 * Implements an HLSL language service for the SyntaxEditor control: it creates and colors tokens,
 * outlines function bodies, and supplies IntelliPrompt member lists, parameter info and quick
 * info. The constructor builds every lookup table once: keyword arrays keyed by syntax node type,
 * swizzle lists, and built-in, texture-object and state-group function signatures read from
 * pipe-separated resource text. Later calls only read these tables. Semantic parsing is queued to
 * SemanticParserService, and each IntelliPrompt method reads the resulting CompilationUnit back
 * from the document to find the node at the caret and the variables, structs and functions
 * declared before it. Typed keys drive most of the flow: '(' ',' and ')' open parameter info, '.'
 * and ':' open member lists, and Return and '}' adjust indentation. An edit that touches a range
 * in the lexical parser's ppRangeList forces a full reparse.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

using ActiproSoftware.Shared;
using ActiproSoftware.Shared.Collections;
using ActiproSoftware.Shared.Threading;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;
using ActiproSoftware.SyntaxEditor.Addons.DotNet;

using CaltaZa.Ast;
using CaltaZa.hlsl;
using System.Collections.Generic;
using CaltaZa.Properties;

namespace CaltaZa
{
    /// <summary>
    /// One instance both answers the editor's callbacks and performs the semantic parses it queues,
    /// because it is also the ISemanticParserServiceProcessor named in each request. All tables are
    /// filled in the constructor and are not changed afterwards. The only mutable state is the
    /// per-instance 'updating' flag and the static 'sbuilder' buffer.
    /// </summary>
    public class HlslSyntaxLanguage
        : DynamicOutliningSyntaxLanguage, ISemanticParserServiceProcessor
    {
        #region 変数宣言

        /// <summary>
        /// 字句解析器
        /// </summary>
        private HlslLexicalParser lexicalParser = new HlslLexicalParser(true);

        /// <summary>
        /// 入力補完リスト
        /// </summary>
        private Dictionary<HlslNodeType, IntelliPromptMemberListItem[]> proposeList;

        /// <summary>
        /// 入力補完に出てくるメンバのリスト(xとrみたいなやつ)
        /// </summary>
        private Dictionary<char, IntelliPromptMemberListItem[]> memberDic =
            new Dictionary<char, IntelliPromptMemberListItem[]>();

        /// <summary>
        /// 埋め込み関数リスト
        /// </summary>
        private IntelliPromptMemberListItem[] embeddedFuncList;

        /// <summary>
        /// テクスチャ関数リスト
        /// </summary>
        private Dictionary<string, IntelliPromptMemberListItem[]> textureFuncList =
            new Dictionary<string, IntelliPromptMemberListItem[]>();

        /// <summary>
        /// 関数リスト
        /// </summary>
        private Dictionary<string, List<Function>> functionDic =
            new Dictionary<string, List<Function>>();

        /// <summary>
        /// テクスチャ関数リスト
        /// </summary>
        private Dictionary<string, Dictionary<string, List<Function>>> texFunctionDic =
            new Dictionary<string, Dictionary<string, List<Function>>>();

        /// <summary>
        /// シェーダ関数リスト
        /// </summary>
        private Dictionary<string, List<Function>> shaderFunctionDic =
            new Dictionary<string, List<Function>>();

        /// <summary>
        /// 型説明リスト
        /// </summary>
        private Dictionary<string, TypeDescription> typeDescriptions =
            new Dictionary<string, TypeDescription>();

        /// <summary>
        /// Holds the icons for member-list entries. The order of the Add calls in the constructor
        /// fixes the image index that every SetNodeTable call and IntelliPromptMemberListItem
        /// constructor passes.
        /// </summary>
        private ImageList iconImages = new ImageList();

        /// <summary>
        /// 日本語化フラグ
        /// </summary>
        private static bool Japanese = true;

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HlslSyntaxLanguage()
            : base("Hlsl", false)
        {
            // Sample source for previewing the language. It covers preprocessor branches, an asm
            // block, structs, declarations with initializers, functions with semantics and an
            // attribute, cbuffer packoffsets, register bindings, state blocks, and a technique
            // with passes.
            this.ExampleText = "/*\r\n\tTEST Hlsl\r\n*/\r\n"
                + "#define AAA 0\r\n#define BBB(x) x + 2\r\n\r\n"
                + "#ifdef AAA\r\n\r\nint a = 2;\r\n\r\n#else\r\n\r\nint b = 2;\r\n\r\n#endif\r\n\r\n"
                + "\r\n#if AAA > 1\r\n \r\nint a = 2; \r\nint b = 3;\r\n\r\n#elif BBB(2) > 5\r\n\r\n#else\r\n\r\nint b = 4;\r\nint a = 5 * 10;\r\n\r\n#endif\r\n\r\n"
                + "int a = 1;\r\n\r\n\r\nvertexShader vstest = asm {\r\n\tvs_2_0\r\n\t;comment\r\n}; "
                + "\r\nstruct aaa {\r\n\tfloat a;\r\n};\r\n\r\n"
                + "\r\nint a = 1, b, c;\r\nfloat aaa;"
                + "\r\nfloat aaa = 1.0;"
                + "\r\nfloat aaa, bbb = (1 + 2) * 3 << 6, ccc;\r\nfloat b = 0, ccc, ddd;\r\n\r\n"
                + "float func(int x)\r\n{\r\n\tint a = 1;\r\n\tfor (int i = 0; i < 3; i++)\r\n\t\ti = 1;\r\n\t\t\r\n\tfor (int b = 0; i >= 3; b--)\r\n\t{\r\n\t\ttest *= 3 + 2;\r\n\t}\r\n\r\n}\r\n\r\n"
                + "int b;\r\n"
                + "int c, d, e = 2;\r\n\r\n\r\n"
                + "float func(int x, float y : TEST)\r\n{\r\n\ta = (int2)a[2][3 * 2++];\r\n}\r\n"
                + "float func(int x, float y : TEST)\r\n{\r\n\ta = (int2)a[2][3 * 2++].xyz;\r\n\ta.xyz = float(1,2).rgb;\r\n}\r\n\r\n"
                + "typedef int dword;\r\n"
                + "[inline]\r\nfloat func(int x, float y : TEST)\r\n{\r\n\tdword a = (int2)a[2][3 * 2++].xyz;\r\n\ta.xyz = float3x3  (1,2).rgb;\r\n"
                + "\tfloat3 test = {0, 0, 0};\r\n\tmatrix<float2, 1, 1> test = {1.0, a, b++};\r\n\tvector<int, 2> aaa;\r\n\r\n\tfloat a = mul(a, b);\r\n}"
                + "\r\n\r\ncbuffer MyBuffer\r\n{\r\n    float4 Element1 : packoffset(c0);\r\n    float1 Element2 : packoffset(c1);\r\n    float1 Element3 : packoffset(c1.y);\r\n}\r\n\r\n"
                + "sampler myVar : register( ps, s[2] );\r\n"
                + "sampler test : register( ps_5_0, s[0] );\r\n"
                + "sampler test2: register( vs, s[8] );\r\n\r\n"
                + "BlendState Croquis_BlendState\r\n{\r\n    BlendEnable[0] = FALSE;\t//アルファブレンドOFF\r\n};\r\nDepthStencilState Croquis_DepthState\r\n{\r\n"
                + "\tDepthWriteMask = 0x00000000;\t//深度書き込みOFF\r\n};\r\n\r\n\r\n"
                + "technique10 Croquis\r\n{\r\n    pass DrawEdgePass {\r\n        SetBlendState(Croquis_BlendState, float4(0.0f, 0.0f, 0.0f, 0.0f), 0xFFFFFFFF);\r\n"
                + "\t\tSetDepthStencilState(Croquis_DepthState, 0);\r\n        SetVertexShader(CompileShader(vs_4_0, VS()));\r\n"
                + "        SetPixelShader(CompileShader(ps_4_0, PS_DrawEdge()));\r\n    }\r\n    pass BlendPass {\r\n"
                + "        SetBlendState(Croquis_BlendState, float4(0.0f, 0.0f, 0.0f, 0.0f), 0xFFFFFFFF);\r\n"
                + "        SetDepthStencilState(Croquis_DepthState, 0);\r\n\t\tSetVertexShader(CompileShader(vs_4_0, VS()));\r\n"
                + "        SetPixelShader(CompileShader(ps_4_0, PS_Blend()));\r\n    }\r\n}\r\n\r\n";

            // ハイライトスタイルの登録
            HighlightingStyles.Add(new HighlightingStyle("KeywordStyle", null, Color.Blue, Color.Empty));
            // These style names are the keys that GetHighlightingStyle looks up by string, so
            // renaming a style means changing both places.
            HighlightingStyles.Add(new HighlightingStyle("CommentStyle", null, Color.Green, Color.Empty));
            HighlightingStyles.Add(new HighlightingStyle("NumberStyle", null, Color.Purple, Color.Empty));
            HighlightingStyles.Add(new HighlightingStyle("DisableStyle", null, Color.LightGray, Color.Empty));
            HighlightingStyles.Add(new HighlightingStyle("ObjectStyle", null, Color.FromArgb(43, 145, 175), Color.Empty));
            HighlightingStyles.Add(new HighlightingStyle("PreProcessorStyle", null, Color.DimGray, Color.Empty));
            HighlightingStyles.Add(new HighlightingStyle("FunctionStyle", null, Color.DarkBlue, Color.Empty));

            // This is the only lexical state registered here. The ',', ':' and '.' key handlers
            // compare the current token's state with it before opening IntelliPrompt.
            LexicalStates.Add(new DefaultLexicalState(0, "DefaultState"));
            DefaultLexicalState = LexicalStates["DefaultState"];
            LexicalStates["DefaultState"].DefaultHighlightingStyle = HighlightingStyles["DefaultStyle"];

            #region 静的構文登録

            // Image indices follow the order of these calls: 0 keyword, 1 value type, 2 method, 3
            // code snippet, 4 constant, 5 field icon, 6 type, 7 fields header, 8 field. The icon
            // numbers in the SetNodeTable calls and the ImageIndex test in the description handler
            // rely on this order, so inserting an image shifts every later index.
            iconImages.Images.Add(Resources.IntelliSense_Keywords_6226);
            iconImages.Images.Add(Resources.ValueType_547);
            iconImages.Images.Add(Resources.Method_636);
            iconImages.Images.Add(Resources.CodeSnippet_6225);
            iconImages.Images.Add(Resources.Constant_495);
            iconImages.Images.Add(Resources.FieldIcon);
            iconImages.Images.Add(Resources.Type_527);
            iconImages.Images.Add(Resources.FieldsHeader_16x);
            iconImages.Images.Add(Resources.Field);

            // 入力補完リストを作成しておく
            proposeList = new Dictionary<HlslNodeType, IntelliPromptMemberListItem[]>();
            // Each table is built in a fresh List and frozen with ToArray under one node type.
            // ShowIntelliPromptMemberList picks the array by the type of the node at the caret,
            // and uses the Root array when no node is found.
            List<IntelliPromptMemberListItem> table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "void");
            SetNodeTable(table, "float", 1);
            SetNodeTable(table, "float2", 1);
            SetNodeTable(table, "float3", 1);
            SetNodeTable(table, "float4", 1);
            SetNodeTable(table, "float4x3", 1);
            SetNodeTable(table, "float4x4", 1);
            SetNodeTable(table, "int", 1);
            SetNodeTable(table, "bool", 1);
            SetNodeTable(table, "uint", 1);
            SetNodeTable(table, "half", 1);
            SetNodeTable(table, "double", 1);
            SetNodeTable(table, "Texture2D", 6);
            SetNodeTable(table, "struct", 1);
            SetNodeTable(table, "cbuffer", 6);
            SetNodeTable(table, "vector", 1);
            SetNodeTable(table, "matrix", 1);
            SetNodeTable(table, "Buffer", 6);
            SetNodeTable(table, "string", 1);
            SetNodeTable(table, "static");
            SetNodeTable(table, "const");
            SetNodeTable(table, "SamplerState", 5);
            SetNodeTable(table, "BlendState", 5);
            SetNodeTable(table, "DepthStencilState", 5);
            SetNodeTable(table, "RasterizerState", 5);
            SetNodeTable(table, "technique10");
            SetNodeTable(table, "technique11");
            SetNodeTable(table, "typedef");
            // The Root array holds top-level keywords. Types use icon 1 and object types icon 6,
            // and the description handler uses those two indices to attach a type description to
            // the item.
            proposeList.Add(HlslNodeType.Root, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "float", 1);
            SetNodeTable(table, "float2", 1);
            SetNodeTable(table, "float3", 1);
            SetNodeTable(table, "float4", 1);
            SetNodeTable(table, "float4x3");
            SetNodeTable(table, "float4x4");
            SetNodeTable(table, "int", 1);
            SetNodeTable(table, "bool", 1);
            SetNodeTable(table, "uint", 1);
            SetNodeTable(table, "half", 1);
            SetNodeTable(table, "double", 1);
            SetNodeTable(table, "struct", 1);
            SetNodeTable(table, "cbuffer", 6);
            SetNodeTable(table, "vector", 1);
            SetNodeTable(table, "matrix", 1);
            SetNodeTable(table, "Buffer", 6);
            SetNodeTable(table, "string", 1);
            SetNodeTable(table, "typedef");
            SetNodeTable(table, "if", 3);
            SetNodeTable(table, "switch", 3);
            SetNodeTable(table, "for", 3);
            SetNodeTable(table, "while", 3);
            SetNodeTable(table, "do", 3);
            SetNodeTable(table, "return");
            // The Statement array is the base list inside statements and members.
            // ShowIntelliPromptMemberList adds local declarations, structs, earlier functions and
            // built-ins on top of it.
            proposeList.Add(HlslNodeType.Statement, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "AddressU", 6);
            SetNodeTable(table, "AddressV", 6);
            SetNodeTable(table, "AddressW", 6);
            SetNodeTable(table, "BorderColor", 6);
            SetNodeTable(table, "Filter", 6);
            SetNodeTable(table, "MaxAnisotropy", 6);
            SetNodeTable(table, "MaxLOD", 6);
            SetNodeTable(table, "MinLOD", 6);
            SetNodeTable(table, "MipLODBias", 6);
            SetNodeTable(table, "ComparisonFunc", 6);
            SetNodeTable(table, "ComparisonFilter", 6);
            // Property names for the body of a sampler declaration. This array, like the others
            // below, is reached through the lookup by node type.
            proposeList.Add(HlslNodeType.SamplerDeclare, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "Min_Mag_Mip_Point", 4);
            SetNodeTable(table, "Min_Mag_Point_Mip_Linear", 4);
            SetNodeTable(table, "Min_Point_Mag_Linear_Mip_Point", 4);
            SetNodeTable(table, "Min_Point_Mag_Mip_Linear", 4);
            SetNodeTable(table, "Min_Linear_Mag_Mip_Point", 4);
            SetNodeTable(table, "Min_Linear_Mag_Point_Mip_Linear", 4);
            SetNodeTable(table, "Min_Mag_Linear_Mip_Point", 4);
            SetNodeTable(table, "Min_Mag_Mip_Linear", 4);
            SetNodeTable(table, "Anisotropic", 4);
            SetNodeTable(table, "Comparison_Min_Mag_Mip_Point", 4);
            SetNodeTable(table, "Comparison_Min_Mag_Point_Mip_Linear", 4);
            SetNodeTable(table, "Comparison_Min_Point_Mag_Linear_Mip_Point", 4);
            SetNodeTable(table, "Comparison_Min_Point_Mag_Mip_Linear", 4);
            SetNodeTable(table, "Comparison_Min_Linear_Mag_Mip_Point", 4);
            SetNodeTable(table, "Comparison_Min_Linear_Mag_Point_Mip_Linear", 4);
            SetNodeTable(table, "Comparison_Min_Mag_Linear_Mip_Point", 4);
            SetNodeTable(table, "Comparison_Min_Mag_Mip_Linear", 4);
            SetNodeTable(table, "Comparison_Anisotropic", 4);
            SetNodeTable(table, "Text_1Bit");
            // Values offered for a sampler's Filter. The Comparison_ entries repeat the plain
            // filter modes with a comparison prefix.
            proposeList.Add(HlslNodeType.SamplerFilter, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "Never", 4);
            SetNodeTable(table, "Less", 4);
            SetNodeTable(table, "Equal", 4);
            SetNodeTable(table, "Less_Equal", 4);
            SetNodeTable(table, "Greater", 4);
            SetNodeTable(table, "Not_Equal", 4);
            SetNodeTable(table, "Greater_Equal", 4);
            SetNodeTable(table, "Always", 4);
            // Comparison function values, all shown with the constant icon 4.
            proposeList.Add(HlslNodeType.SamplerComparisonFunc, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "Wrap", 4);
            SetNodeTable(table, "Mirror", 4);
            SetNodeTable(table, "Clamp", 4);
            SetNodeTable(table, "Border", 4);
            SetNodeTable(table, "Mirror_Once", 4);
            // Texture address modes for the AddressU, AddressV and AddressW properties.
            proposeList.Add(HlslNodeType.SamplerAddress, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "AlphaToCoverageEnable", 6);
            SetNodeTable(table, "BlendEnable", 6);
            SetNodeTable(table, "SrcBlend", 6);
            SetNodeTable(table, "DestBlend", 6);
            SetNodeTable(table, "BlendOp", 6);
            SetNodeTable(table, "SrcBlendAlpha", 6);
            SetNodeTable(table, "DestBlendAlpha", 6);
            SetNodeTable(table, "BlendOpAlpha", 6);
            SetNodeTable(table, "RenderTargetWriteMask", 6);
            // Property names for a blend state block. The Blend and BlendOp value arrays are
            // registered under separate node types further down.
            proposeList.Add(HlslNodeType.BlendStateDeclare, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "DepthEnable", 6);
            SetNodeTable(table, "DepthWriteMask", 6);
            SetNodeTable(table, "DepthFunc", 6);
            SetNodeTable(table, "StencilEnable", 6);
            SetNodeTable(table, "StencilReadMask", 6);
            SetNodeTable(table, "StencilWriteMask", 6);
            SetNodeTable(table, "FrontFaceStencilFail", 6);
            SetNodeTable(table, "FrontFaceStencilZFail", 6);
            SetNodeTable(table, "FrontFaceStencilPass", 6);
            SetNodeTable(table, "FrontFaceStencilFunc", 6);
            SetNodeTable(table, "BackFaceStencilFail", 6);
            SetNodeTable(table, "BackFaceStencilZFail", 6);
            SetNodeTable(table, "BackFaceStencilPass", 6);
            SetNodeTable(table, "BackFaceStencilFunc", 6);
            // Property names for a depth-stencil block. Stencil operation values have their own
            // node type below.
            proposeList.Add(HlslNodeType.DepthStencilDeclare, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "FillMode", 6);
            SetNodeTable(table, "CullMode", 6);
            SetNodeTable(table, "FrontCounterClockwise", 6);
            SetNodeTable(table, "DepthBias", 6);
            SetNodeTable(table, "DepthBiasClamp", 6);
            SetNodeTable(table, "SlopeScaledDepthBias", 6);
            SetNodeTable(table, "ZClipEnable", 6);
            SetNodeTable(table, "ScissorEnable", 6);
            SetNodeTable(table, "MultiSampleEnable", 6);
            SetNodeTable(table, "AntiAliasedLineEnable", 6);
            // Property names for a rasterizer block. FillMode and CullMode values are registered
            // separately below.
            proposeList.Add(HlslNodeType.RasterizerDeclare, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "Zero", 4);
            SetNodeTable(table, "One", 4);
            SetNodeTable(table, "Src_Color", 4);
            SetNodeTable(table, "Inv_Src_Color", 4);
            SetNodeTable(table, "Src_Alpha", 4);
            SetNodeTable(table, "Inv_Src_Alpha", 4);
            SetNodeTable(table, "Dest_Alpha", 4);
            SetNodeTable(table, "Inv_Dest_Alpha", 4);
            SetNodeTable(table, "Dest_Color", 4);
            SetNodeTable(table, "Inv_Dest_Color", 4);
            SetNodeTable(table, "Src_Alpha_Sat", 4);
            SetNodeTable(table, "Blend_Factor", 4);
            SetNodeTable(table, "Inv_Blend_Factor", 4);
            SetNodeTable(table, "Src1_Color", 4);
            SetNodeTable(table, "Inv_Src1_Color", 4);
            SetNodeTable(table, "Src1_Alpha", 4);
            SetNodeTable(table, "Inv_Src1_Alpha", 4);
            // Blend factor values, picked when the parser reports a BlendState_Blend node.
            proposeList.Add(HlslNodeType.BlendState_Blend, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "Add", 4);
            SetNodeTable(table, "Subtract", 4);
            SetNodeTable(table, "Rev_Subtract", 4);
            SetNodeTable(table, "Min", 4);
            SetNodeTable(table, "Max", 4);
            // Blend operation values for the BlendState_BlendOp node type.
            proposeList.Add(HlslNodeType.BlendState_BlendOp, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "Zero", 4);
            SetNodeTable(table, "Keep", 4);
            SetNodeTable(table, "Replace", 4);
            SetNodeTable(table, "Incr_Sat", 4);
            SetNodeTable(table, "Decr_Sat", 4);
            SetNodeTable(table, "Invert", 4);
            SetNodeTable(table, "Incr", 4);
            SetNodeTable(table, "Decr", 4);
            // Stencil operation values for the DepthStencilState_StencilOp node type.
            proposeList.Add(HlslNodeType.DepthStencilState_StencilOp, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "Wireframe", 4);
            SetNodeTable(table, "Solid", 4);
            // The two fill modes.
            proposeList.Add(HlslNodeType.RasterizerState_FillMode, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "None", 4);
            SetNodeTable(table, "Front", 4);
            SetNodeTable(table, "Back", 4);
            // The three cull modes.
            proposeList.Add(HlslNodeType.RasterizerState_CullMode, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "True", 4);
            SetNodeTable(table, "False", 4);
            // Boolean values offered wherever the parser reports a BooleanValue node.
            proposeList.Add(HlslNodeType.BooleanValue, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "SV_POSITION", 7);
            SetNodeTable(table, "SV_TARGET", 7);
            SetNodeTable(table, "SV_DEPTH", 7);
            // Each semantic list is keyed by its own node type. The parser decides which of these
            // node types applies after a ':', and this class only looks the type up.
            proposeList.Add(HlslNodeType.FunctionSemantics, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "WORLD", 7);
            SetNodeTable(table, "VIEW", 7);
            SetNodeTable(table, "PROJECTION", 7);
            SetNodeTable(table, "WORLDVIEW", 7);
            SetNodeTable(table, "VIEWPROJECTION", 7);
            SetNodeTable(table, "WORLDVIEWPROJECTION", 7);
            proposeList.Add(HlslNodeType.Float4x4Semantics, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "DIFFUSE", 7);
            SetNodeTable(table, "AMBIENT", 7);
            SetNodeTable(table, "EMISSIVE", 7);
            SetNodeTable(table, "SPECULAR", 7);
            SetNodeTable(table, "TOONCOLOR", 7);
            SetNodeTable(table, "EDGECOLOR", 7);
            SetNodeTable(table, "GROUNDSHADOWCOLOR", 7);
            SetNodeTable(table, "POSITION", 7);
            SetNodeTable(table, "DIRECTION", 7);
            SetNodeTable(table, "ADDINGTEXTURE", 7);
            SetNodeTable(table, "MULTIPLYINGTEXTURE", 7);
            SetNodeTable(table, "ADDINGSPHERETEXTURE", 7);
            SetNodeTable(table, "MULTIPLYINGSPHERETEXTURE", 7);
            SetNodeTable(table, "CONTROLOBJECT", 7);
            proposeList.Add(HlslNodeType.Float4Semantics, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "VIEWPORTPIXELSIZE", 7);
            SetNodeTable(table, "TIME", 7);
            SetNodeTable(table, "ELAPSEDTIME", 7);
            SetNodeTable(table, "CONTROLOBJECT", 7);
            proposeList.Add(HlslNodeType.FloatSemantics, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "SPECULARPOWER", 7);
            SetNodeTable(table, "MOUSEPOSITION", 7);
            proposeList.Add(HlslNodeType.Float2Semantics, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "RENDERCOLORTARGET", 7);
            SetNodeTable(table, "RENDERDEPTHSTENCILTARGET", 7);
            SetNodeTable(table, "ANIMATEDTEXTURE", 7);
            SetNodeTable(table, "OFFSCREENRENDERTARGET", 7);
            SetNodeTable(table, "ANIMATEDTEXTURE", 7);
            SetNodeTable(table, "MATERIALTEXTURE", 7);
            SetNodeTable(table, "MATERIALSPHEREMAP", 7);
            SetNodeTable(table, "MATERIALTOONTEXTURE", 7);
            proposeList.Add(HlslNodeType.TextureSemantics, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "CONTROLOBJECT", 7);
            proposeList.Add(HlslNodeType.BooleanSemantics, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "Pass");
            // Only 'Pass' is offered inside a technique body.
            proposeList.Add(HlslNodeType.TechniqueDeclare, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "SetBlendState");
            SetNodeTable(table, "SetDepthStencilState");
            SetNodeTable(table, "SetRasterizerState");
            SetNodeTable(table, "SetVertexShader");
            SetNodeTable(table, "SetPixelShader");
            SetNodeTable(table, "SetGeometryShader");
            SetNodeTable(table, "SetDomainShader");
            SetNodeTable(table, "SetHullShader");
            SetNodeTable(table, "SetComputeShader");
            // Pass body entries are the state and shader setters. The same names exist as _Set
            // token IDs, which quick info and parameter info resolve through shaderFunctionDic.
            proposeList.Add(HlslNodeType.PassDeclare, table.ToArray());

            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "CompileShader");
            // CompileShader is offered inside shader-state nodes. Its two arguments are completed
            // by the Parameter branch of ShowIntelliPromptMemberList.
            proposeList.Add(HlslNodeType.ShaderState, table.ToArray());

            // メンバデリゲート作成
            table = new List<IntelliPromptMemberListItem>();
            // Swizzle lists are keyed by the digit that ends a vector type name, so 'float3' uses
            // '3'. The member-list methods compute that key from the declared type's text.
            SetNodeTable(table, "x", 8);
            SetNodeTable(table, "r", 8);
            memberDic.Add('1', table.ToArray());
            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "xy", 8);
            SetNodeTable(table, "rg", 8);
            memberDic.Add('2', table.ToArray());
            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "xyz", 8);
            SetNodeTable(table, "rgb", 8);
            memberDic.Add('3', table.ToArray());
            table = new List<IntelliPromptMemberListItem>();
            SetNodeTable(table, "xyzw", 8);
            SetNodeTable(table, "rgba", 8);
            memberDic.Add('4', table.ToArray());
            // The table is not recreated here. The 'm' entry therefore holds xyzw and rgba
            // followed by the _11 to _44 and _m00 to _m33 element names. The '4' entry keeps only
            // its two names, because ToArray copied the list when it was added.
            SetNodeTable(table, "_11", 8);
            SetNodeTable(table, "_12", 8);
            SetNodeTable(table, "_13", 8);
            SetNodeTable(table, "_14", 8);
            SetNodeTable(table, "_21", 8);
            SetNodeTable(table, "_22", 8);
            SetNodeTable(table, "_23", 8);
            SetNodeTable(table, "_24", 8);
            SetNodeTable(table, "_31", 8);
            SetNodeTable(table, "_32", 8);
            SetNodeTable(table, "_33", 8);
            SetNodeTable(table, "_34", 8);
            SetNodeTable(table, "_41", 8);
            SetNodeTable(table, "_42", 8);
            SetNodeTable(table, "_43", 8);
            SetNodeTable(table, "_44", 8);
            SetNodeTable(table, "_m00", 8);
            SetNodeTable(table, "_m01", 8);
            SetNodeTable(table, "_m02", 8);
            SetNodeTable(table, "_m03", 8);
            SetNodeTable(table, "_m10", 8);
            SetNodeTable(table, "_m11", 8);
            SetNodeTable(table, "_m12", 8);
            SetNodeTable(table, "_m13", 8);
            SetNodeTable(table, "_m20", 8);
            SetNodeTable(table, "_m21", 8);
            SetNodeTable(table, "_m22", 8);
            SetNodeTable(table, "_m23", 8);
            SetNodeTable(table, "_m30", 8);
            SetNodeTable(table, "_m31", 8);
            SetNodeTable(table, "_m32", 8);
            SetNodeTable(table, "_m33", 8);
            memberDic.Add('m', table.ToArray());

            // 組み込み関数の特有関数読み込む
            List<IntelliPromptMemberListItem> funclist = new List<IntelliPromptMemberListItem>();
            //組み込み

            using (StringReader sr = new StringReader(Resources.EmbeddedFunctions))
            {
                // Both built-in resources share functionDic and funclist, so overloads from the
                // second resource are appended to the same name's list. Each call starts its own
                // set of listed names, so a name found in both resources appears twice in
                // embeddedFuncList.
                this.SetFunction(functionDic, funclist, sr);
            }

            //組み込み(SM5)
            using (StringReader sr = new StringReader(Resources.EmbeddedFunction_SM5))
            {
                this.SetFunction(functionDic, funclist, sr);
            }

            // Frozen list of built-in function names, added to member lists inside statements.
            embeddedFuncList = funclist.ToArray();

            //テクスチャ関数
            using (StringReader sr = new StringReader(Resources.Texture1DFunction_SM5))
            {
                // Each texture resource gets its own overload dictionary and name list under a
                // lowercase type key. Lookups lower-case the variable's declared type before
                // matching, so 'Texture2D tex' finds 'texture2d'. A key can be registered only
                // once, because Dictionary.Add throws on a repeated key.
                this.SetFunction("texture1d", sr);
            }
            using (StringReader sr = new StringReader(Resources.Texture1DArrayFunction_SM5))
            {
                this.SetFunction("texture1darray", sr);
            }
            using (StringReader sr = new StringReader(Resources.Texture2DFunction_SM5))
            {
                this.SetFunction("texture2d", sr);
            }
            using (StringReader sr = new StringReader(Resources.Texture2DArrayFunction_SM5))
            {
                this.SetFunction("texture2darray", sr);
            }
            using (StringReader sr = new StringReader(Resources.Texture3DFunction_SM5))
            {
                this.SetFunction("texture3d", sr);
            }
            using (StringReader sr = new StringReader(Resources.TextureCUBEFunction_SM5))
            {
                this.SetFunction("texturecube", sr);
            }
            using (StringReader sr = new StringReader(Resources.TextureCUBEArrayFunction_SM5))
            {
                this.SetFunction("texturecubearray", sr);
            }
            using (StringReader sr = new StringReader(Resources.Texture2DMSFunction_SM5))
            {
                this.SetFunction("texture2dms", sr);
            }
            using (StringReader sr = new StringReader(Resources.Texture2DMSArrayFunction_SM5))
            {
                this.SetFunction("texture2dmsarray", sr);
            }

            //状態グループ
            funclist = new List<IntelliPromptMemberListItem>();
            // State-group setter signatures go to shaderFunctionDic. Quick info and parameter info
            // search that dictionary for the _Set token IDs.
            using (StringReader sr = new StringReader(Resources.StateGroupFunction_SM5))
            {
                this.SetFunction(shaderFunctionDic, funclist, sr);
            }

            //型説明
            using (StringReader sr = new StringReader(Resources.TypeDescription))
            {
                // Reads 'name|description|Japanese description' lines until the reader is
                // exhausted. Lines with fewer than three fields are skipped and extra fields are
                // ignored. A repeated name throws from Dictionary.Add. GetQuickInfoForKeyword
                // looks names up lower-cased, while the SimpleName branch of GetQuickInfo compares
                // its key as computed.
                while (sr.Peek() > -1)
                {
                    string[] fields = sr.ReadLine().Split(new char[] { '|' });
                    if (fields.Length >= 3)
                    {
                        typeDescriptions.Add(fields[0], new TypeDescription(fields[1], fields[2]));
                    }
                }
            }
            #endregion
            IsUpdating = true;
        }

        /// <summary>
        /// 静的表にノードを登録
        /// </summary>
        /// <param name="table"></param>
        /// <param name="keyword"></param>
        private void SetNodeTable(List<IntelliPromptMemberListItem> table, string keyword)
        {
            // Uses icon 0, the keyword image.
            table.Add(new IntelliPromptMemberListItem(keyword, 0));
        }

        /// <summary>
        /// 静的表にノードを登録
        /// </summary>
        /// <param name="table"></param>
        /// <param name="keyword"></param>
        /// <param name="icon"></param>
        private void SetNodeTable(List<IntelliPromptMemberListItem> table, string keyword, int icon)
        {
            // icon is an index into iconImages, fixed by the order of the Add calls in the
            // constructor.
            table.Add(new IntelliPromptMemberListItem(keyword, icon));
        }

        /// <summary>
        /// 関数を登録
        /// </summary>
        /// <param name="funclist"></param>
        /// <param name="sr"></param>
        private void SetFunction(Dictionary<string, List<Function>> functionDic, List<IntelliPromptMemberListItem> funclist, StringReader sr)
        {
            // Reads one signature per line as 'name|return type|parameters|description|Japanese
            // description' and skips lines with fewer than five fields. Each line becomes one
            // Function appended to its name's overload list. The name is added to funclist only
            // the first time it appears in this reader. For example, 'f|float|float a, b|...'
            // gives parameter a of type float and parameter b with a null type.
            Dictionary<string, bool> funcNameDic = new Dictionary<string, bool>();
            while (sr.Peek() > -1)
            {
                string[] fields = sr.ReadLine().Split(new char[] { '|' });
                if (fields.Length >= 5)
                {
                    // funcNameDic serves as the set of names already added to funclist during this
                    // call.
                    if (!funcNameDic.ContainsKey(fields[0]))
                    {
                        funclist.Add(new IntelliPromptMemberListItem(fields[0], 2));
                        funcNameDic.Add(fields[0], true);
                    }
                    Function func = new Function();
                    func.Name = fields[0];
                    func.TypeName = fields[1];
                    func.Description = fields[3];
                    func.JpnDescription = fields[4];
                    func.Parameters = new ArrayList();
                    // An empty parameter field splits into one empty string, which yields a single
                    // empty word and adds an Identifier with a null type and an empty name. Words
                    // are split on single spaces, so a double space adds an empty word and changes
                    // the word count. A parameter of three or more words is not added here.
                    foreach (string param in fields[2].Split(new char[] { ',' }))
                    {
                        string[] words = param.Trim().Split(new char[] { ' ' });
                        if (words.Length == 2)
                        {
                            func.Parameters.Add(new Identifier(words[0], words[1]));
                        }
                        else if (words.Length == 1)
                        {
                            func.Parameters.Add(new Identifier(null, words[0]));
                        }

                    }
                    // When the name already has an overload list, TryGetValue returns it and the
                    // Function is appended. Otherwise a new list holding this first overload is
                    // stored.
                    List<Function> funcList;
                    if (!functionDic.TryGetValue(fields[0], out funcList))
                    {
                        funcList = new List<Function>();
                        funcList.Add(func);
                        functionDic.Add(fields[0], funcList);
                    }
                    else
                    {
                        funcList.Add(func);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same line format as the other overload but builds a private dictionary and name
        /// list, then files them under name in texFunctionDic and textureFuncList. A parameter may
        /// have three words, and the first two are joined as the type: 'out uint w' gives type 'out
        /// uint' and name 'w'.
        /// </summary>
        private void SetFunction(string name, StringReader sr)
        {
            Dictionary<string, List<Function>> functionDic = new Dictionary<string, List<Function>>();
            List<IntelliPromptMemberListItem> funclist = new List<IntelliPromptMemberListItem>();
            Dictionary<string, bool> funcNameDic = new Dictionary<string, bool>();
            while (sr.Peek() > -1)
            {
                string[] fields = sr.ReadLine().Split(new char[] { '|' });
                if (fields.Length >= 5)
                {
                    if (!funcNameDic.ContainsKey(fields[0]))
                    {
                        funclist.Add(new IntelliPromptMemberListItem(fields[0], 2));
                        funcNameDic.Add(fields[0], true);
                    }
                    Function func = new Function();
                    func.Name = fields[0];
                    func.TypeName = fields[1];
                    func.Description = fields[3];
                    func.JpnDescription = fields[4];
                    func.Parameters = new ArrayList();
                    foreach (string param in fields[2].Split(new char[] { ',' }))
                    {
                        string[] words = param.Trim().Split(new char[] { ' ' });
                        // A three-word parameter keeps its first two words together as the type.
                        // Four or more words add nothing.
                        if (words.Length == 3)
                        {
                            func.Parameters.Add(new Identifier(words[0] + " " + words[1], words[2]));
                        }
                        else if (words.Length == 2)
                        {
                            func.Parameters.Add(new Identifier(words[0], words[1]));
                        }
                        else if (words.Length == 1)
                        {
                            func.Parameters.Add(new Identifier(null, words[0]));
                        }
                    }
                    List<Function> funcList;
                    if (!functionDic.TryGetValue(fields[0], out funcList))
                    {
                        funcList = new List<Function>();
                        funcList.Add(func);
                        functionDic.Add(fields[0], funcList);
                    }
                    else
                    {
                        funcList.Add(func);
                    }
                }
            }
            // Both Adds throw if the same texture key is registered twice.
            texFunctionDic.Add(name, functionDic);
            textureFuncList.Add(name, funclist.ToArray());
        }
        #endregion

        #region セマティック処理
        void ISemanticParserServiceProcessor.Process(SemanticParserServiceRequest request)
        {
            // Runs on the semantic parser service for requests built by
            // PerformSemanticParse(Document...), which names this instance as processor. The
            // manager's result is stored on the request, and becomes null if it does not implement
            // ISemanticParseData.
            request.SemanticParseData = MergableLexicalParserManager.PerformSemanticParse(this, request.TextBufferReader, request.Filename) as ISemanticParseData;
        }


        /// <summary>
        /// Builds the markup tooltip for the token at offset, or returns null. offset is moved to
        /// the token's start so the caller shows the tip there. A name followed by '(' is described
        /// as a call and looked up by token kind. Otherwise the syntax node at the offset decides
        /// between a variable, a struct member, a type name and a struct name.
        /// </summary>
        private string GetQuickInfo(SyntaxEditor syntaxEditor, ref int offset)
        {
            TextStream stream = syntaxEditor.Document.GetTextStream(offset);
            if (!stream.IsAtTokenStart)
                stream.GoToCurrentTokenStart();
            offset = stream.Offset;
            int tokenID = stream.Token.ID;
            // Other tokens get no tip. Both range tests accept IDs from the Start marker to the
            // End marker inclusive.
            if (tokenID != HlslTokenID.Identifier &&
                tokenID != HlslTokenID.EmbeddedFunction &&
                tokenID != HlslTokenID.ObjectFunction &&
                tokenID != HlslTokenID._Texture &&
                (tokenID < HlslTokenID.ShaderFunctionStart || tokenID > HlslTokenID.ShaderFunctionEnd) &&
                (tokenID < HlslTokenID.ScalerTypeStart || tokenID > HlslTokenID.ScalerTypeEnd))
                return null;

            string name = stream.TokenText;
            bool isJustFunction = false;
            // Checks the next non-whitespace token, and a '(' marks the name as a call. This moves
            // stream, so later comparisons with stream.Offset use the position of that next token
            // rather than the name.
            if (stream.GoToNextNonWhitespaceToken())
            {
                isJustFunction = (stream.Token.ID == HlslTokenID.OpenParenthesis);
            }
            // The parse data may be absent or of another type, in which case unit stays null.
            CompilationUnit unit = syntaxEditor.Document.SemanticParseData as CompilationUnit;
            AstNode node = null;
            if (unit != null)
            {
                node = unit.FindNodeRecursive(offset) as AstNode;
            }
            // With no enclosing node, the unit itself is used. Both stay null when there is no
            // parse data, and then only the built-in functions are looked up.
            if (node == null)
            {
                node = unit;
            }
            if (isJustFunction)
            {
                List<Function> fList;
                switch (tokenID)
                {
                    // Token kinds without a case here, such as a scalar type or _Texture before
                    // '(', produce no tip, because the non-call branch below is skipped and null
                    // is returned.
                    case HlslTokenID.Identifier:
                        if (unit == null)
                            break;
                        foreach (Function decl in unit.Functions)
                        {
                            // unit is non-null here, so node is at least the unit itself. The
                            // first function with this name that starts before the token after the
                            // name is used. A declaration that is the direct parent of the node at
                            // the offset is skipped.
                            if (decl.Name == name && decl.StartOffset < stream.Offset && node.ParentNode != decl)
                            {
                                return GetQuickInfoForFunctionDeclaration(syntaxEditor, decl, -1, true);
                            }
                        }
                        break;
                    case HlslTokenID.EmbeddedFunction:
                        // Only the first built-in overload is shown in the tip; parameter info
                        // lists all of them.
                        if (functionDic.TryGetValue(name, out fList))
                        {
                            if (fList.Count > 0)
                            {
                                return GetQuickInfoForFunctionDeclaration(syntaxEditor, fList[0], -1, true);
                            }
                        }
                        break;
                    case HlslTokenID.ObjectFunction:
                        // For obj.Method( the node is a Member whose parent Statement resolves the
                        // object's name to its declaration. The declared type is lower-cased to
                        // match the texFunctionDic keys.
                        if (node is Member && node.ParentNode is Statement)
                        {
                            Identifier id = (node.ParentNode as Statement).FindIdentifier((node as Member).Name);
                            if (id != null)
                            {
                                Dictionary<string, List<Function>> list;
                                string type = id.Type.ToLower();
                                if (texFunctionDic.TryGetValue(type, out list))
                                {
                                    if (list.TryGetValue(name, out fList))
                                    {
                                        if (fList.Count > 0)
                                        {
                                            return GetQuickInfoForFunctionDeclaration(syntaxEditor, fList[0], -1, true);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case HlslTokenID._SetBlendState:
                    case HlslTokenID._SetDepthStencilState:
                    case HlslTokenID._SetRasterizerState:
                    case HlslTokenID._SetVertexShader:
                    case HlslTokenID._SetPixelShader:
                    case HlslTokenID._SetGeometryShader:
                    case HlslTokenID._SetDomainShader:
                    case HlslTokenID._SetHullShader:
                    case HlslTokenID._SetComputeShader:
                        // Setter names are looked up by their exact token text, so the source
                        // spelling must match the resource key.
                        if (shaderFunctionDic.TryGetValue(name, out fList))
                        {
                            if (fList.Count > 0)
                            {
                                return GetQuickInfoForFunctionDeclaration(syntaxEditor, fList[0], -1, true);
                            }
                        }
                        break;
                }
            }
            else if (node != null)
            {
                if (node is Statement)
                {
                    Statement stmt = node as Statement;
                    bool local = false;
                    Identifier id = null;
                    // Declares entries from index 1 onward are searched first, and a hit there is
                    // labelled local; index 0 is skipped. The break leaves only the inner loop, so
                    // a match in a later entry replaces an earlier one. Without a hit,
                    // FindIdentifier's result is labelled global.
                    for (int i = 1; i < stmt.DeclaresList.Declares.Count; i++)
                    {
                        foreach (Identifier exid in stmt.DeclaresList.Declares[i].IdentifierList)
                        {
                            if (exid.Name == name)
                            {
                                id = exid;
                                local = true;
                                break;
                            }
                        }
                    }
                    if (!local)
                    {
                        id = stmt.FindIdentifier(name);
                    }
                    if (id != null)
                    {
                        // Both header strings come from resources and are shown in gray
                        // parentheses by GetQuickInfoForKeyword.
                        string header = local ? Resources.LocalVariable : Resources.GlobalVariable;
                        return GetQuickInfoForKeyword(syntaxEditor, header, id.Type, id.Name);
                    }
                }
                else if (node.NodeType == HlslNodeType.Member)
                {
                    Member member = node as Member;
                    if (member != null)
                    {
                        string type = null;
                        Statement stmt = node.ParentNode as Statement;
                        if (stmt != null)
                        {
                            Identifier id = stmt.FindIdentifier(member.Name);
                            if (id != null)
                            {
                                type = id.Type;
                                // The hovered member is found by resolving the object's declared
                                // type to a struct and matching the name among its members. When
                                // the type is not a struct, such as a vector swizzle, there is no
                                // tip.
                                StructDeclare sdecl = stmt.FindStruct(type);
                                if (sdecl != null)
                                {
                                    foreach (Identifier sid in sdecl.Members)
                                    {
                                        if (sid.Name == name)
                                        {
                                            return GetQuickInfoForKeyword(syntaxEditor, Resources.StructMember, sid.Type, sid.Name);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (node.NodeType == HlslNodeType.SimpleName)
                {
                    // The leading letters give the base type, so 'float4x4' gives 'float'. For
                    // texture types the whole lowered name is used instead, so 'Texture2D' gives
                    // 'texture2d'. The key is compared with typeDescriptions without further case
                    // changes.
                    string typeName = (node as SimpleName).Name.Trim();
                    int i = 0;
                    while (i < typeName.Length && Char.IsLetter(typeName[i])) i++;
                    string baseType = typeName.Substring(0, i);
                    if (baseType.ToLower() == "texture")
                    {
                        baseType = typeName.ToLower();
                    }
                    if (typeDescriptions.ContainsKey(baseType))
                    {
                        return GetQuickInfoForKeyword(syntaxEditor, Resources.TypeIdentifier, typeName, "");
                    }

                    // A name that the parent statement resolves to a struct is shown as a struct,
                    // with no description line.
                    if (node.ParentNode is Statement && (node.ParentNode as Statement).FindStruct(typeName) != null)
                    {
                        return String.Format("<span style=\"color: gray;\">({0})</span> "
                                + "<span style=\"color: green;\">{1}</span>", Resources.Struct, typeName);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Formats 'type name(params)' as markup, escaping the type and name, and bolds the
        /// parameter at parameterIndex; -1 bolds none. The description line comes from
        /// JpnDescription while the static Japanese flag is set, otherwise from Description. The
        /// line is left out when that text is empty.
        /// </summary>
        private string GetQuickInfoForFunctionDeclaration(SyntaxEditor syntaxEditor, Function functionDeclaration, int parameterIndex, bool reflectionIconsEnabled)
        {
            StringBuilder sb = new StringBuilder();
            if (reflectionIconsEnabled)
            {
                // The image is named by its resource name and is added only when
                // reflectionIconsEnabled is set; the member-list description handler passes false.
                sb.Append("<img src=\"Method_636\" align=\"abscenter\"/> ");
            }
            sb.Append("");

            sb.Append(String.Format("<span style=\"color: blue;\">{0}</span> "
                           + "<span style=\"color: teal;\">{1}</span>",
                           IntelliPrompt.EscapeMarkupText(functionDeclaration.TypeName),
                           IntelliPrompt.EscapeMarkupText(functionDeclaration.Name)));
            sb.Append("(");
            ArrayList parameters = functionDeclaration.Parameters;
            for (int i = 0; i < parameters.Count; i++)
            {
                Identifier param = parameters[i] as Identifier;
                if (i > 0)
                    sb.Append(", ");
                // A parameter with a null or empty type is written as its name alone, as happens
                // for bare names read by SetFunction.
                if (parameterIndex == i)
                {
                    sb.Append("<b>");
                    if (!String.IsNullOrEmpty(param.Type))
                    {
                        sb.Append(param.Type);
                        sb.Append(" ");
                    }
                    sb.Append(param.Name);
                    sb.Append("</b>");
                }
                else
                {
                    if (!String.IsNullOrEmpty(param.Type))
                    {
                        sb.Append(param.Type);
                        sb.Append(" ");
                    }
                    sb.Append(param.Name);
                }
            }
            sb.Append(")");
            string desc;
            if (Japanese)
            {
                desc = functionDeclaration.JpnDescription;
            }
            else
            {
                desc = functionDeclaration.Description;
            }
            if (!String.IsNullOrEmpty(desc))
                sb.Append(String.Format("<br/><span style=\"color: green;\">{0}</span>", desc));
            return sb.ToString();
        }

        /// <summary>
        /// Markup for a variable item: its type in green, then its name, both escaped.
        /// </summary>
        private string GetQuickInfoForFunctionParameter(SyntaxEditor syntaxEditor, Identifier parameterName, bool reflectionIconsEnabled)
        {
            return String.Format("<span style=\"color: green;\">{0}</span> {1}", IntelliPrompt.EscapeMarkupText(parameterName.Type), IntelliPrompt.EscapeMarkupText(parameterName.Name));
        }

        /// <summary>
        /// Maps a type spelling to a typeDescriptions key by its leading letters. A texture type
        /// keeps its full name. A prefix one character shorter than the name becomes 'vector'
        /// ('float4'). A prefix three characters shorter, with 'x' one character after it, becomes
        /// 'matrix' ('float4x4': prefix 5 of 8, 'x' at index 6). Anything else keeps the prefix
        /// ('float').
        /// </summary>
        private string GetQuickInfoForKeyword(SyntaxEditor syntaxEditor, string header, string keyword, string name)
        {
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (i < keyword.Length && Char.IsLetter(keyword[i])) i++;
            string s = keyword.Substring(0, i).ToLower();
            if (s == "texture")
            {
                s = keyword;
            }
            else if (s.Length == keyword.Length - 1)
            {
                s = "vector";
            }
            else if (s.Length == keyword.Length - 3 && keyword[s.Length + 1] == 'x')
            {
                s = "matrix";
            }
            // A non-empty header is shown in gray parentheses before the type; the description
            // handler passes an empty header.
            if (!String.IsNullOrEmpty(header))
            {
                sb.Append(String.Format("<span style=\"color: gray;\">({0})</span> ", header));
            }
            TypeDescription desc;
            // The key is lower-cased before the lookup. On a hit the localized description follows
            // on a new line; otherwise only the type and name are shown.
            if (typeDescriptions.TryGetValue(s.ToLower(), out desc))
            {
                if (Japanese)
                {
                    s = desc.JpnDescription;
                }
                else
                {
                    s = desc.Description;
                }
                sb.Append(String.Format("<span style=\"color: green;\">{0}</span> {1}<br/>{2}", keyword, name, s));
            }
            else
            {
                sb.Append(String.Format("<span style=\"color: green;\">{0}</span> {1}", IntelliPrompt.EscapeMarkupText(keyword), name));
            }
            return sb.ToString();
        }

        #region IntelliPrompt支援
        /// <summary>
        /// Fills and shows the member list for the caret. It waits for the pending parse, works out
        /// which word to replace, finds the syntax node at the caret, and chooses entries by that
        /// node's type. completeWord anchors the list through CompleteWord instead of Show. Returns
        /// false and shows nothing when no entry was added.
        /// </summary>
        private bool ShowIntelliPromptMemberList(SyntaxEditor syntaxEditor, bool completeWord)
        {
            // Blocks until the parse queued for this document has finished, so the node lookup
            // below uses a tree that includes the latest edit. The key matches the one built in
            // PerformSemanticParse(Document...).
            SemanticParserService.WaitForParse(SemanticParserServiceRequest.GetParseHashKey(syntaxEditor.Document, syntaxEditor.Document));

            IntelliPromptMemberList imemberList = syntaxEditor.IntelliPrompt.MemberList;
            // The member list belongs to the editor and is reused, so its allowed characters and
            // old items are reset before each fill.
            imemberList.ResetAllowedCharacters();
            imemberList.Clear();
            imemberList.ImageList = iconImages;

            // TextRange.Deleted means there is nothing to replace. At a token start, the word is
            // the previous token only if that token is an identifier. Inside a token, the whole
            // token is replaced; for example, with the caret inside 'flo' the chosen entry
            // replaces 'flo'.
            TextRange removeTextRange = TextRange.Deleted;
            TextStream stream = syntaxEditor.Document.GetTextStream(syntaxEditor.Caret.Offset);
            if (stream.IsAtTokenStart)
            {
                if (stream.Offset > 0)
                {
                    stream.GoToPreviousToken();
                    if (stream.Token.ID == HlslTokenID.Identifier)
                    {
                        removeTextRange = stream.Token.TextRange;
                    }
                }
            }
            else
            {
                stream.GoToCurrentTokenStart();
                removeTextRange = stream.Token.TextRange;
            }
            // node can be non-null only when unit is non-null, so every branch below that
            // dereferences unit has a parse result.
            CompilationUnit unit = syntaxEditor.Document.SemanticParseData as CompilationUnit;
            AstNode node = null;
            if (unit != null)
            {
                node = unit.FindNodeRecursive(syntaxEditor.Caret.Offset) as AstNode;
            }

            List<IntelliPromptMemberListItem> funclist = new List<IntelliPromptMemberListItem>();
            IntelliPromptMemberListItem[] item;
            // Starts as an empty array, so the final Length test works when no branch assigns it.
            IntelliPromptMemberListItem[] menber = new IntelliPromptMemberListItem[] { };
            if (node == null)
            {
                if (proposeList.TryGetValue(HlslNodeType.Root, out item))
                    menber = item;
            }
            else if (node.NodeType == HlslNodeType.SimpleName && node.ParentNode == unit)
            {
                if (proposeList.TryGetValue(HlslNodeType.Root, out item))
                    menber = item;
            }
            else if (node.NodeType == HlslNodeType.Member && stream.Token.ID == HlslTokenID.ObjectFunction)
            {
                Member mem = node as Member;
                Statement stat = mem.ParentNode as Statement;
                if (stat != null)
                {
                    Identifier ident = stat.FindIdentifier(mem.Name);
                    if (ident != null)
                    {
                        // The lowered type is used both for the texture lookup and for the shape
                        // test below, so the swizzle keys are compared in lower case.
                        string type = ident.Type.ToLower();
                        if (textureFuncList.TryGetValue(type, out item))
                        {
                            menber = item;
                        }
                        else
                        {
                            // Uses the length of the letter prefix to classify the type. "float"
                            // is all letters and gives an empty list. "float4" has 5 letters of 6
                            // and uses memberDic['4']. "float4x4" has 5 of 8 with 'x' after,
                            // giving the matrix members.
                            int i = 0;
                            while (i < type.Length && Char.IsLetter(type[i])) i++;
                            if (i == type.Length)
                            {
                                menber = new IntelliPromptMemberListItem[] { };
                            }
                            else if (i == type.Length - 1 && memberDic.ContainsKey(type[i]))
                            {
                                menber = memberDic[type[i]];
                            }
                            else if (i == type.Length - 3 && type[i + 1] == 'x')
                            {
                                menber = memberDic['m'];
                            }
                        }
                    }
                }

            }
            // ステートメント、メンバー
            else if (node is Statement || node is Member)
            {
                // 式
                proposeList.TryGetValue(HlslNodeType.Statement, out item);
                // The Statement key is always registered in the constructor, so item is non-null
                // here.
                menber = item;

                // ステートメント
                Statement stat = null;
                // For a Member node the declarations come from its parent Statement; otherwise the
                // node itself is the Statement.
                if (node.NodeType == HlslNodeType.Member)
                {
                    stat = node.ParentNode as Statement;
                }
                else
                {
                    stat = node as Statement;
                }
                if (stat != null)
                {
                    foreach (Declares decl in stat.DeclaresList.Declares)
                    {
                        foreach (Identifier id in decl.IdentifierList)
                        {
                            // EndOffset <= Offset + 1 keeps declarations finished before the word
                            // being typed, so a variable declared later in the file is not
                            // offered.
                            if (id.EndOffset <= stream.Offset + 1)
                            {
                                IntelliPromptMemberListItem member = new IntelliPromptMemberListItem(id.Name, 8);
                                // The Identifier tag lets the description handler show the
                                // variable's type when the item is selected.
                                member.Tag = id;
                                funclist.Add(member);
                            }
                        }
                    }
                    foreach (Declares decl in stat.DeclaresList.Declares)
                    {
                        foreach (StructDeclare sdecl in decl.StructList)
                        {
                            if (sdecl.EndOffset <= stream.Offset + 1)
                            {
                                // Struct names get the field icon 8 and no tag, so selecting one
                                // shows no description.
                                funclist.Add(new IntelliPromptMemberListItem(sdecl.Name, 8));
                            }
                        }
                    }
                    if (unit != null && node != null)
                    {
                        foreach (Function func in unit.Functions)
                        {
                            if (func.StartOffset < stream.Offset && node.ParentNode != func)
                            {
                                // The Function is attached to the item, and the description
                                // handler reads it back from Tag to show the signature.
                                funclist.Add(new IntelliPromptMemberListItem(func.Name, 2, func));
                            }
                        }
                        // Built-ins are added directly to the editor list rather than to funclist,
                        // so they go in before the arrays added at the end of the method.
                        imemberList.AddRange(this.embeddedFuncList);
                    }
                }
            }
            else if (node.NodeType == HlslNodeType.AnnotationItem)
            {
                // For annotation items, the names offered depend on the annotated declaration's
                // type and the item's declared type. For example, a string item on a texture2d
                // gets ResourceType, ResourceName, Format, Description and DefaultEffect. Any
                // annotated type not listed gets Object, name and item for string items.
                Annotation annotation = node.ParentNode as Annotation;
                AnnotationItem annotationItem = node as AnnotationItem;
                if (annotation != null && annotationItem != null)
                {
                    string itemType = annotationItem.TypeName.Trim();
                    // The annotation's type is lowered, but itemType is only trimmed, so the item
                    // comparisons below are case-sensitive.
                    switch (annotation.TypeName.ToLower())
                    {
                        case "technique":
                            if (itemType == "string")
                            {
                                funclist.Add(new IntelliPromptMemberListItem("Subset", 0));
                                funclist.Add(new IntelliPromptMemberListItem("MMDPass", 0));
                                funclist.Add(new IntelliPromptMemberListItem("UseTexture", 0));
                                funclist.Add(new IntelliPromptMemberListItem("UseSphereMap", 0));
                                funclist.Add(new IntelliPromptMemberListItem("UseToon", 0));
                                funclist.Add(new IntelliPromptMemberListItem("UseSelfShadow", 0));
                            }
                            break;
                        case "texture1d":
                        case "texture2d":
                        case "texture2darray":
                        case "texture3d":
                        case "texturecube":
                        case "texturecubearray":
                        case "texture2dms":
                        case "texture2dmsarray":
                            if (itemType == "string")
                            {
                                funclist.Add(new IntelliPromptMemberListItem("ResourceType", 0));
                                funclist.Add(new IntelliPromptMemberListItem("ResourceName", 0));
                                funclist.Add(new IntelliPromptMemberListItem("Format", 0));
                                funclist.Add(new IntelliPromptMemberListItem("Description", 0));
                                funclist.Add(new IntelliPromptMemberListItem("DefaultEffect", 0));
                            }
                            else if (itemType == "bool")
                            {
                                funclist.Add(new IntelliPromptMemberListItem("AntiAlias", 0));
                            }
                            else if (itemType == "int")
                            {
                                funclist.Add(new IntelliPromptMemberListItem("Width", 0));
                                funclist.Add(new IntelliPromptMemberListItem("Height", 0));
                                funclist.Add(new IntelliPromptMemberListItem("Depth", 0));
                                funclist.Add(new IntelliPromptMemberListItem("Miplevels", 0));
                            }
                            else if (itemType == "int2")
                            {
                                funclist.Add(new IntelliPromptMemberListItem("Dimensions", 0));
                            }
                            else if (itemType == "float")
                            {
                                funclist.Add(new IntelliPromptMemberListItem("ClearDepth", 0));
                            }
                            else if (itemType == "float2")
                            {
                                funclist.Add(new IntelliPromptMemberListItem("ViewportRatio", 0));
                            }
                            else if (itemType == "float4")
                            {
                                funclist.Add(new IntelliPromptMemberListItem("ClearColor", 0));
                            }
                            break;
                        case "float":
                            if (itemType == "bool")
                            {
                                funclist.Add(new IntelliPromptMemberListItem("SyncInEditMode", 0));
                            }
                            break;
                        default:
                            if (itemType == "string")
                            {
                                funclist.Add(new IntelliPromptMemberListItem("Object", 0));
                                funclist.Add(new IntelliPromptMemberListItem("name", 0));
                                funclist.Add(new IntelliPromptMemberListItem("item", 0));
                            }
                            break;
                    }
                }
            }
            else if (node.NodeType == HlslNodeType.Parameter)
            {
                Parameter param = node as Parameter;
                if (param != null)
                {
                    // Completes call arguments by the called name and argument index. The first
                    // argument of CompileShader lists shader profiles for the enclosing setter,
                    // and the second lists every user function. The three SetXxxState setters list
                    // the names of matching declarations in unit.Nodes.
                    switch (param.Name)
                    {
                        case "CompileShader":
                            if (param.Index == 0)
                            {
                                // The path goes from the Parameter to its argument list and then
                                // to the ShaderState call. A setter not listed leaves the profile
                                // array empty.
                                ShaderState shaderState = param.ParentNode.ParentNode as ShaderState;
                                if (shaderState != null)
                                {
                                    List<IntelliPromptMemberListItem> list = new List<IntelliPromptMemberListItem>();
                                    switch (shaderState.Name.ToLower())
                                    {
                                        case "setvertexshader":
                                            SetNodeTable(list, "vs_4_0", 0);
                                            SetNodeTable(list, "vs_4_1", 0);
                                            SetNodeTable(list, "vs_5_0", 0);
                                            break;
                                        case "setpixelshader":
                                            SetNodeTable(list, "ps_4_0", 0);
                                            SetNodeTable(list, "ps_4_1", 0);
                                            SetNodeTable(list, "ps_5_0", 0);
                                            break;
                                        case "setgeometryshader":
                                            SetNodeTable(list, "gs_4_0", 0);
                                            SetNodeTable(list, "gs_4_1", 0);
                                            SetNodeTable(list, "gs_5_0", 0);
                                            break;
                                        case "setdomainshader":
                                            SetNodeTable(list, "ds_5_0", 0);
                                            break;
                                        case "sethullshader":
                                            SetNodeTable(list, "hs_5_0", 0);
                                            break;
                                        case "setcomputeshader":
                                            SetNodeTable(list, "cs_4_0", 0);
                                            SetNodeTable(list, "cs_4_1", 0);
                                            SetNodeTable(list, "cs_5_0", 0);
                                            break;
                                    }
                                    menber = list.ToArray();
                                }
                            }
                            else if (param.Index == 1)
                            {
                                List<IntelliPromptMemberListItem> list = new List<IntelliPromptMemberListItem>();
                                // Lists all functions in the unit regardless of position, unlike
                                // the statement branch.
                                foreach (Function func in unit.Functions)
                                {
                                    SetNodeTable(list, func.Name, 2);
                                }
                                menber = list.ToArray();
                            }
                            break;
                        case "SetBlendState":
                            // Scans unit.Nodes for blend state declarations and offers their names
                            // with the field icon.
                            foreach (RangeObject rangeObject in unit.Nodes)
                            {
                                if (rangeObject.NodeType == HlslNodeType.BlendStateDeclare)
                                {
                                    funclist.Add(new IntelliPromptMemberListItem((rangeObject as BlendStateDeclare).Name, 8));
                                }
                            }
                            break;
                        case "SetDepthStencilState":
                            foreach (RangeObject rangeObject in unit.Nodes)
                            {
                                if (rangeObject.NodeType == HlslNodeType.DepthStencilDeclare)
                                {
                                    funclist.Add(new IntelliPromptMemberListItem((rangeObject as DepthStencilDeclare).Name, 8));
                                }
                            }
                            break;
                        case "SetRasterizerState":
                            foreach (RangeObject rangeObject in unit.Nodes)
                            {
                                if (rangeObject.NodeType == HlslNodeType.RasterizerDeclare)
                                {
                                    funclist.Add(new IntelliPromptMemberListItem((rangeObject as RasterizerDeclare).Name, 8));
                                }
                            }
                            break;
                    }
                }
            }
            else
            {
                // Any other node type uses the static table registered for it; for example,
                // SamplerDeclare gives the sampler property names. A node type with no table adds
                // nothing.
                if (proposeList.TryGetValue(node.NodeType, out item))
                    menber = item;
            }

            // The static or computed array is added first, then funclist.
            if (menber.Length > 0)
            {
                imemberList.AddRange(menber);
            }

            if (funclist.Count > 0)
            {
                imemberList.AddRange(funclist.ToArray());
            }

            // With no word to replace, the list opens at the caret. Otherwise it is anchored to
            // the word's range, through CompleteWord when completeWord is set.
            if (imemberList.Count > 0)
            {
                if (removeTextRange.IsDeleted)
                {
                    imemberList.Show();
                }
                else
                {
                    if (completeWord)
                    {
                        imemberList.CompleteWord(removeTextRange.StartOffset, removeTextRange.Length);
                    }
                    else
                    {
                        imemberList.Show(removeTextRange.StartOffset, removeTextRange.Length);
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens the member list after '.'. It resolves the object before the dot through the
        /// Member node and its parent Statement, then offers texture methods, the members of a
        /// struct of that type, or swizzle names, in that order of preference. Unlike
        /// ShowIntelliPromptMemberList, it looks up the node at the adjusted stream offset, and a
        /// scalar type gets x and r instead of nothing.
        /// </summary>
        private bool ShowIntelliPromptObjectMemberList(SyntaxEditor syntaxEditor, bool completeWord)
        {
            SemanticParserService.WaitForParse(SemanticParserServiceRequest.GetParseHashKey(syntaxEditor.Document, syntaxEditor.Document));

            IntelliPromptMemberList imemberList = syntaxEditor.IntelliPrompt.MemberList;
            imemberList.ResetAllowedCharacters();
            imemberList.Clear();
            imemberList.ImageList = iconImages;

            TextRange removeTextRange = TextRange.Deleted;
            TextStream stream = syntaxEditor.Document.GetTextStream(syntaxEditor.Caret.Offset);
            if (stream.IsAtTokenStart)
            {
                if (stream.Offset > 0)
                {
                    stream.GoToPreviousToken();
                    if (stream.Token.ID == HlslTokenID.Identifier)
                    {
                        removeTextRange = stream.Token.TextRange;
                    }
                }
            }
            else
            {
                stream.GoToCurrentTokenStart();
                removeTextRange = stream.Token.TextRange;
            }
            CompilationUnit unit = syntaxEditor.Document.SemanticParseData as CompilationUnit;
            AstNode node = null;
            if (unit != null)
            {
                // Uses stream.Offset, which after the adjustment above is the start of the token
                // before or under the caret.
                node = unit.FindNodeRecursive(stream.Offset) as AstNode;
            }

            IntelliPromptMemberListItem[] item;
            IntelliPromptMemberListItem[] menber;
            // ステートメント、メンバー
            if (node is Member)
            {
                Member mem = node as Member;
                Statement stat = mem.ParentNode as Statement;
                if (stat != null)
                {
                    Identifier ident = stat.FindIdentifier(mem.Name);
                    if (ident != null)
                    {
                        string typestr = ident.Type;
                        // Texture types are matched lower-cased, while FindStruct receives the
                        // type as written.
                        if (textureFuncList.TryGetValue(typestr.ToLower(), out item))
                        {
                            menber = item;
                        }
                        else
                        {
                            StructDeclare sdecl = stat.FindStruct(typestr);
                            if (sdecl != null)
                            {
                                List<IntelliPromptMemberListItem> list = new List<IntelliPromptMemberListItem>();

                                foreach (Identifier id in sdecl.Members)
                                {
                                    list.Add(new IntelliPromptMemberListItem(id.Name, 8));
                                }
                                menber = list.ToArray();
                            }
                            else
                            {
                                int i = 0;
                                while (i < typestr.Length && Char.IsLetter(typestr[i])) i++;
                                // "float" gives memberDic['1']. "float4" has 5 letters of 6 and
                                // uses memberDic['4']. "float4x4" gives the matrix members.
                                // Anything else gives an empty list.
                                if (i == typestr.Length)
                                {
                                    // A type made only of letters, such as 'float', is treated as
                                    // a scalar and offered the one-component swizzles x and r.
                                    menber = memberDic['1'];
                                }
                                else if (i == typestr.Length - 1 && memberDic.ContainsKey(typestr[i]))
                                {
                                    menber = memberDic[typestr[i]];
                                }
                                else if (i == typestr.Length - 3 && typestr[i + 1] == 'x')
                                {
                                    menber = memberDic['m'];
                                }
                                else
                                {
                                    menber = new IntelliPromptMemberListItem[] { };
                                }
                            }
                        }
                    }
                    else
                    {
                        menber = new IntelliPromptMemberListItem[] { };
                    }
                }
                else
                {
                    menber = new IntelliPromptMemberListItem[] { };
                }
            }
            else
            {
                menber = new IntelliPromptMemberListItem[] { };
            }

            if (menber.Length > 0)
            {
                imemberList.AddRange(menber);
            }
            if (imemberList.Count > 0)
            {
                if (removeTextRange.IsDeleted)
                {
                    imemberList.Show();
                }
                else
                {
                    if (completeWord)
                    {
                        imemberList.CompleteWord(removeTextRange.StartOffset, removeTextRange.Length);
                    }
                    else
                    {
                        imemberList.Show(removeTextRange.StartOffset, removeTextRange.Length);
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shows parameter info for the call whose '(' ends at offset. The token before offset must
        /// be '(', and the token before that must be a function-like name with no whitespace
        /// between them. Overloads are then looked up much as GetQuickInfo does, and all of them
        /// are listed. Returns false without showing anything when those checks fail or no overload
        /// is found.
        /// </summary>
        private bool ShowParameterInfoCore(SyntaxEditor syntaxEditor, int offset)
        {
            // Hides the previous popup and clears its contents first, so a failed lookup leaves
            // nothing stale on screen.
            syntaxEditor.IntelliPrompt.ParameterInfo.Hide();
            syntaxEditor.IntelliPrompt.ParameterInfo.Info.Clear();
            syntaxEditor.IntelliPrompt.ParameterInfo.SelectedIndex = 0;
            TextStream stream = syntaxEditor.Document.GetTextStream(offset);
            if (!stream.IsAtTokenStart)
            {
                stream.GoToCurrentTokenStart();
            }
            // Whitespace between the name and '(' makes this previous token whitespace, and the ID
            // test below then returns false.
            stream.GoToPreviousToken();
            if (stream.Token.ID != HlslTokenID.OpenParenthesis)
            {
                return false;
            }
            stream.GoToPreviousToken();
            int tokenID = stream.Token.ID;
            if (tokenID != HlslTokenID.Identifier &&
                tokenID != HlslTokenID.EmbeddedFunction &&
                tokenID != HlslTokenID.ObjectFunction &&
                (tokenID < HlslTokenID.ShaderFunctionStart || tokenID > HlslTokenID.ShaderFunctionEnd))
                return false;
            string name = stream.TokenText;
            CompilationUnit unit = syntaxEditor.Document.SemanticParseData as CompilationUnit;
            AstNode node = null;
            if (unit != null)
            {
                node = unit.FindNodeRecursive(offset) as AstNode;
            }
            // Without parse data no lookup is made, not even for built-ins.
            if (node != null)
            {
                // Starts as an empty list, and the default branch adds at most one user function.
                List<Function> fList = new List<Function>();
                Function func;
                switch (tokenID)
                {
                    default:
                        // Identifiers reach the default case. unit is non-null because node is.
                        // The function FindFunction returns is used only if it starts before the
                        // name and is not the direct parent of the node at offset.
                        func = unit.FindFunction(name);
                        if (func != null && func.StartOffset < stream.Offset && node.ParentNode != func)
                        {
                            fList.Add(func);
                        }
                        break;
                    case HlslTokenID.EmbeddedFunction:
                        // TryGetValue sets fList to null when the name is missing, so an empty
                        // list is put back to keep the Count test below valid.
                        if (!functionDic.TryGetValue(name, out fList))
                        {
                            fList = new List<Function>();
                        }
                        break;
                    case HlslTokenID.ObjectFunction:
                        if (node is Member && node.ParentNode is Statement)
                        {
                            Dictionary<string, List<Function>> list;
                            Identifier id = (node.ParentNode as Statement).FindIdentifier((node as Member).Name);
                            if (id != null)
                            {
                                string type = id.Type.ToLower();
                                // If the type is not a texture type, fList keeps the empty list
                                // from above. If the type is known but the method is not,
                                // TryGetValue has set fList to null and it is replaced.
                                if (texFunctionDic.TryGetValue(type, out list) && !list.TryGetValue(name, out fList))
                                {
                                    fList = new List<Function>();
                                }
                            }
                        }
                        break;
                    case HlslTokenID._SetBlendState:
                    case HlslTokenID._SetDepthStencilState:
                    case HlslTokenID._SetRasterizerState:
                    case HlslTokenID._SetVertexShader:
                    case HlslTokenID._SetPixelShader:
                    case HlslTokenID._SetGeometryShader:
                    case HlslTokenID._SetDomainShader:
                    case HlslTokenID._SetHullShader:
                    case HlslTokenID._SetComputeShader:
                        if (!shaderFunctionDic.TryGetValue(name, out fList))
                        {
                            fList = new List<Function>();
                        }
                        break;
                }
                if (fList.Count > 0)
                {
                    // Determine the range over which the parameter info is valid
                    TextRange validRange = new TextRange(offset);
                    // offset is just past '(', so offset - 1 lies on the '(' token, and the range
                    // ends one character past its matching ')'. For example, '(' at 10 and ')' at
                    // 20 give the range 11 to 21.
                    stream.Offset = offset - 1;
                    if (stream.GoToNextMatchingToken(stream.Token))
                    {
                        validRange = new TextRange(offset, stream.Offset + 1);
                    }
                    else
                    {
                        // Default to the end of the current line
                        int index = syntaxEditor.Document.Lines.IndexOf(offset);
                        // Without a matching ')', the range runs to one past the end of the
                        // caret's line, and never ends before offset + 1.
                        validRange = new TextRange(offset, Math.Max(offset, syntaxEditor.Document.Lines[index].EndOffset) + 1);
                    }
                    syntaxEditor.IntelliPrompt.ParameterInfo.ValidTextRange = validRange;
                    syntaxEditor.IntelliPrompt.ParameterInfo.CloseDelimiterCharacter = ')';
                    syntaxEditor.IntelliPrompt.ParameterInfo.ParameterDelimiterCharacter = ',';
                    // Called before the markup is built, so ParameterIndex reflects the argument
                    // at the caret and that argument is bolded.
                    syntaxEditor.IntelliPrompt.ParameterInfo.UpdateParameterIndex();
                    foreach (Function overload in fList)
                    {
                        syntaxEditor.IntelliPrompt.ParameterInfo.Info.Add(
                            GetQuickInfoForFunctionDeclaration(syntaxEditor, overload, syntaxEditor.IntelliPrompt.ParameterInfo.ParameterIndex, true));
                    }
                    // Context keeps the overload list for UpdateParameterInfoSelectedText, which
                    // rebuilds an entry when the argument index or the selected overload changes.
                    syntaxEditor.IntelliPrompt.ParameterInfo.Context = fList;
                    syntaxEditor.IntelliPrompt.ParameterInfo.Show(offset);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the markup for the selected overload, with the current argument bolded, when
        /// force is set or the entry is null. Returns true only when an entry was rewritten, which
        /// tells the caller to resize the popup.
        /// </summary>
        private bool UpdateParameterInfoSelectedText(SyntaxEditor syntaxEditor, bool force)
        {
            if (syntaxEditor.IntelliPrompt.ParameterInfo.Visible)
            {
                List<Function> fList = syntaxEditor.IntelliPrompt.ParameterInfo.Context as List<Function>;
                // The index check guards against Context holding fewer overloads than the selected
                // index, and against another list type being stored in it.
                if (fList != null && syntaxEditor.IntelliPrompt.ParameterInfo.SelectedIndex < fList.Count)
                {
                    Function func = fList[syntaxEditor.IntelliPrompt.ParameterInfo.SelectedIndex];
                    if ((force ||
                        syntaxEditor.IntelliPrompt.ParameterInfo.Info[syntaxEditor.IntelliPrompt.ParameterInfo.SelectedIndex] == null))
                    {
                        syntaxEditor.IntelliPrompt.ParameterInfo.Info[syntaxEditor.IntelliPrompt.ParameterInfo.SelectedIndex] =
                            GetQuickInfoForFunctionDeclaration(syntaxEditor, func, syntaxEditor.IntelliPrompt.ParameterInfo.ParameterIndex, true);
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// アウトリイニング
        /// </summary>
        /// <param name="tokenStream"></param>
        /// <param name="outliningKey"></param>
        /// <param name="tokenAction"></param>
        public override void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
        {
            // Marks function bodies as 'CodeBlock' outlining nodes. A start is found either at a
            // line break whose next non-whitespace token is '{' (brace on its own line) or at a
            // '{' that has code before it on the same line. An end is found at a '}' whose
            // matching '{' passes IsFunction. Braces of other blocks get no action.
            IToken token = tokenStream.Peek();

            if (token.ID == HlslTokenID.LineTerminator)
            {
                // When the first non-whitespace token found from this line break is '{' and
                // IsFunction accepts what precedes it, the node starts at the line break.
                if (tokenStream.FindNonWhitespace(true))
                {
                    // IsMethodDeclaration
                    if (tokenStream.Peek().ID == HlslTokenID.OpenCurlyBrace && IsFunction(tokenStream))
                    {
                        outliningKey = "CodeBlock";
                        tokenAction = OutliningNodeAction.Start;
                        return;
                    }
                }
            }
            else if (token.ID == HlslTokenID.OpenCurlyBrace)
            {
                // Steps back over whitespace on the same line. If a line break precedes the brace,
                // the LineTerminator case above has already handled it, so the block is not
                // started twice.
                tokenStream.ReadReverse();
                while (tokenStream.Position > 0 && tokenStream.Peek().ID != HlslTokenID.LineTerminator && tokenStream.Peek().ID == HlslTokenID.Whitespace)
                {
                    tokenStream.ReadReverse();
                }
                if (tokenStream.Peek().ID != HlslTokenID.LineTerminator && IsFunction(tokenStream))
                {
                    outliningKey = "CodeBlock";
                    tokenAction = OutliningNodeAction.Start;
                    return;
                }
            }
            else if (token.ID == HlslTokenID.CloseCurlyBrace)
            {
                // Walks backward, using a stack to count nested '}', to find the '{' matching this
                // one. For '{ { } }', the inner '}' is pushed and then popped at the inner '{',
                // and the outer '{' is reached with an empty stack.
                Stack<bool> st = new Stack<bool>();
                int pos = tokenStream.Position;
                token = tokenStream.ReadReverse();
                while (tokenStream.Position > 0)
                {
                    if (token.ID == HlslTokenID.CloseCurlyBrace)
                    {
                        st.Push(true);
                    }
                    else if (token.ID == HlslTokenID.OpenCurlyBrace)
                    {
                        if (st.Count == 0)
                        {
                            // IsMethodDeclaration
                            if (IsFunction(tokenStream))
                            {
                                outliningKey = "CodeBlock";
                                tokenAction = OutliningNodeAction.End;
                                return;
                            }
                            // The matching brace does not follow a function header, so the search
                            // stops and the position is restored below.
                            break;
                        }
                        else
                        {
                            st.Pop();
                        }
                    }
                    // The reverse read happens only while the position is above zero, so the loop
                    // ends at the document start without a match.
                    if (tokenStream.Position > 0)
                    {
                        token = tokenStream.ReadReverse();
                    }
                }

                // Restore the token stream
                tokenStream.Position = pos;
            }
        }
        /// <summary>
        /// Walks backward to decide whether a brace belongs to a function. It first goes back to a
        /// ')' and then to a '(', and both searches stop at a '}' or at position 0. It then
        /// requires the previous non-whitespace token to be an identifier, and tests the token
        /// before that against the scalar type range. For 'float func(int x) {' it passes ')' and
        /// '(' and then sees 'func' and 'float'. The stream is moved and not restored here.
        /// </summary>
        private bool IsFunction(TokenStream tokenStream)
        {
            IToken token = tokenStream.Peek();
            while (tokenStream.Position > 0 && token.ID != HlslTokenID.CloseParenthesis)
            {
                if (token.ID == HlslTokenID.CloseCurlyBrace)
                {
                    break;
                }
                token = tokenStream.ReadReverse();
            }
            while (tokenStream.Position > 0 && (token.ID != HlslTokenID.OpenParenthesis &&
                    token.ID != HlslTokenID.CloseCurlyBrace))
            {
                token = tokenStream.ReadReverse();
            }
            if (tokenStream.FindNonWhitespace(false) && tokenStream.Peek().ID == HlslTokenID.Identifier &&
                    tokenStream.FindNonWhitespace(false) && tokenStream.Position > 0
                    && tokenStream.Peek().ID > HlslTokenID.ScalerTypeStart && tokenStream.PeekReverse().ID < HlslTokenID.ScalerTypeEnd
                )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Called after the semantic parse data of a document has changed.
        /// </summary>
        /// <param name="document">The <b>Document</b> that triggered the event.</param>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnDocumentSemanticParseDataChanged(Document document, EventArgs e)
        {
            // Force derived methods to call the base method so any subscribers to this syntax language instance's events will get called
            base.OnDocumentSemanticParseDataChanged(document, e);
        }

        /// <summary>
        /// Called when a document is lexically parsed.
        /// </summary>
        /// <param name="document">The <see cref="Document"/> being parsed.</param>
        /// <param name="parseTextRange">A <see cref="TextRange"/> indicating the segment of the document that was parsed.</param>
        /// <param name="parseTarget">The target of the lexical parse.</param>
        public override TextRange PerformLexicalParse(Document document, TextRange parseTextRange, ILexicalParseTarget parseTarget)
        {
            // Resets the custom lexical parser for the range before the base class re-tokenizes
            // it. The same parser is returned by MergableLexicalParser.
            lexicalParser.Initialize(parseTextRange);
            return base.PerformLexicalParse(document, parseTextRange, parseTarget);
        }

        #region Object Model Code

        /// <summary>
        /// Resets the <see cref="P:ActiproSoftware.SyntaxEditor.Addons.Dynamic.DynamicOutliningSyntaxLanguage.AutomaticOutliningBehavior" /> property value to its default.
        /// </summary>
        public override void ResetAutomaticOutliningBehavior()
        {
            // Reset and ShouldSerialize use the same value, so the property is serialized only
            // when it differs from this default.
            this.AutomaticOutliningBehavior = (AutomaticOutliningBehavior)1;
        }

        /// <summary>
        /// Returns a value indicating whether the property should be serialized.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the property should be serialized; otherwise <b>false</b>.
        /// </returns>
        public override bool ShouldSerializeAutomaticOutliningBehavior()
        {
            return (this.AutomaticOutliningBehavior != (AutomaticOutliningBehavior)1);
        }

        /// <summary>
        /// Creates an instance of a <see cref="IToken" /> that marks the end of a <see cref="Document" />.
        /// </summary>
        /// <param name="startOffset">The starting offset.</param>
        /// <param name="lexicalState">The lexical state to use.</param>
        /// <returns>
        /// A <see cref="IToken" /> that marks the end of a <see cref="Document" />.
        /// </returns>
        public override IToken CreateDocumentEndToken(int startOffset, ILexicalState lexicalState)
        {
            // The end-of-document token has zero length and carries the DocumentEnd ID in its
            // parse data, like every token this class creates.
            return new HlslToken(startOffset, 0, LexicalParseFlags.None, null, new LexicalStateAndIDTokenLexicalParseData(lexicalState, HlslTokenID.DocumentEnd));
        }

        /// <summary>
        /// Creates an instance of a <see cref="IToken" /> that marks a zero-length invalid token requiring lexical reparsing.
        /// </summary>
        /// <param name="startOffset">The starting offset.</param>
        /// <param name="length">The token length.</param>
        /// <param name="lexicalState">The lexical state to use.</param>
        /// <returns>
        /// A <see cref="IToken" /> that marks a zero-length invalid token requiring lexical reparsing.
        /// </returns>
        public override IToken CreateInvalidToken(int startOffset, int length, ILexicalState lexicalState)
        {
            // Invalid tokens use the Invalid ID with the given length and state.
            return new HlslToken(startOffset, length, LexicalParseFlags.None, null, new LexicalStateAndIDTokenLexicalParseData(lexicalState, HlslTokenID.Invalid));
        }

        /// <summary>
        /// Creates an instance of a IToken.
        /// </summary>
        /// <param name="startOffset">The starting offset.</param>
        /// <param name="length">The length.</param>
        /// <param name="lexicalParseFlags">A combination of <see cref="LexicalParseFlags" /> that narrows the usage scope of the <see cref="IToken" />.</param>
        /// <param name="parentToken">The parent token.</param>
        /// <param name="lexicalParseData">An object containing token data.</param>
        /// <returns>
        /// A <see cref="IToken" /> for a regular token.
        /// </returns>
        public override IToken CreateToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData)
        {
            // Regular tokens are also created as HlslToken. Their ID is what every token check in
            // this class compares.
            return new HlslToken(startOffset, length, lexicalParseFlags, parentToken, lexicalParseData);
        }

        /// <summary>
        /// Resets the <see cref="P:ActiproSoftware.SyntaxEditor.SyntaxLanguage.ErrorDisplayEnabled" /> property value to its default.
        /// </summary>
        public override void ResetErrorDisplayEnabled()
        {
            // The default is true, and ShouldSerializeErrorDisplayEnabled reports a change only
            // when the value is false.
            this.ErrorDisplayEnabled = true;
        }

        /// <summary>
        /// Returns a value indicating whether the property should be serialized.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the property should be serialized; otherwise <b>false</b>.
        /// </returns>
        public override bool ShouldSerializeErrorDisplayEnabled()
        {
            return !this.ErrorDisplayEnabled;
        }

        /// <summary>
        /// Retrieves the associated highlighting style for a token.
        /// </summary>
        /// <param name="token">A token.</param>
        /// <returns>
        /// A <see cref="HighlightingStyle" /> or <b>null</b>.
        /// </returns>
        public override HighlightingStyle GetHighlightingStyle(IToken token)
        {
            // The explicit token cases are tested first. Any other token is a keyword if its ID
            // lies strictly between the keyword markers or the scalar type markers; otherwise it
            // gets the lexical state's default style.
            switch (token.ID)
            {
                case HlslTokenID.SingleLineComment:
                case HlslTokenID.MultiLineComment:
                    return this.HighlightingStyles["CommentStyle"];

                case HlslTokenID.IntegerNumber:
                case HlslTokenID.FloatNumber:
                case HlslTokenID.TextString:
                case HlslTokenID.PreProcessorDefinedValue:
                    return this.HighlightingStyles["NumberStyle"];

                case HlslTokenID._typedeftype:
                case HlslTokenID._SamplerState:
                case HlslTokenID._BlendState:
                case HlslTokenID._DepthStencilState:
                case HlslTokenID._RasterizerState:
                case HlslTokenID._Texture:
                    return this.HighlightingStyles["ObjectStyle"];

                case HlslTokenID._SetBlendState:
                case HlslTokenID._SetDepthStencilState:
                case HlslTokenID._SetRasterizerState:
                case HlslTokenID._SetVertexShader:
                case HlslTokenID._SetPixelShader:
                case HlslTokenID._SetGeometryShader:
                case HlslTokenID._SetDomainShader:
                case HlslTokenID._SetHullShader:
                case HlslTokenID._SetComputeShader:
                case HlslTokenID.EmbeddedFunction:
                    return this.HighlightingStyles["FunctionStyle"];

                case HlslTokenID.PreProcessor:
                    return this.HighlightingStyles["PreProcessorStyle"];

                case HlslTokenID.Disabled:
                    return this.HighlightingStyles["DisableStyle"];

                // Sampler property names return the default style here, before the range test
                // below, so they are not shown as keywords even if their IDs fall inside a keyword
                // range.
                case HlslTokenID._ADDRESSU:
                case HlslTokenID._ADDRESSV:
                case HlslTokenID._ADDRESSW:
                case HlslTokenID._BORDERCOLOR:
                case HlslTokenID._FILTER:
                case HlslTokenID._MAXANISOTROPY:
                case HlslTokenID._MAXLOD:
                case HlslTokenID._MINLOD:
                case HlslTokenID._MIPLODBIAS:
                case HlslTokenID._COMPARISONFUNC:
                case HlslTokenID._COMPARISONFILTER:
                    return token.LexicalState.DefaultHighlightingStyle;
            }

            // Both tests are exclusive, so the marker IDs themselves are not treated as keywords.
            if (((token.ID > HlslTokenID.CaseSensitiveKeywordStart) && (token.ID < HlslTokenID.KeywordsEnd)) ||
                ((token.ID > HlslTokenID.ScalerTypeStart) && (token.ID < HlslTokenID.ScalerTypeEnd)))
                return this.HighlightingStyles["KeywordStyle"];

            return token.LexicalState.DefaultHighlightingStyle;
        }

        /// <summary>
        /// Returns the default text string for the token ID.
        /// </summary>
        /// <param name="tokenID">The token ID.</param>
        /// <returns>
        /// A <see cref="System.String"/> containing the default text string for the token or <b>null</b> if there is no default.
        /// </returns>
        public override string GetTokenString(int tokenID)
        {
            // Keyword IDs map to their lower-cased key names before the switch is reached. IDs
            // outside the switch return null.
            if ((tokenID > HlslTokenID.CaseSensitiveKeywordStart) && (tokenID < HlslTokenID.KeywordsEnd))
                return HlslTokenID.GetTokenKey(tokenID).ToLower();

            switch (tokenID)
            {
                case HlslTokenID.DocumentEnd:
                    return "Document end";
                case HlslTokenID.Whitespace:
                    return "Whitespace";
                case HlslTokenID.LineTerminator:
                    return "Line terminator";
                case HlslTokenID.SingleLineComment:
                    return "Single-line comment";
                case HlslTokenID.MultiLineComment:
                    return "Multi-line comment";
                case HlslTokenID.IntegerNumber:
                    return "IntegerNumber";
                case HlslTokenID.FloatNumber:
                    return "FloatNumber";
                case HlslTokenID.Identifier:
                    return "Identifier";
                case HlslTokenID._void:
                    return "void";
                case HlslTokenID._bool:
                    return "bool";
                case HlslTokenID._int:
                    return "int";
                case HlslTokenID._uint:
                    return "uint";
                case HlslTokenID._half:
                    return "half";
                case HlslTokenID._float:
                    return "float";
                case HlslTokenID._double:
                    return "double";
                case HlslTokenID._return:
                    return "return";
                case HlslTokenID.OpenCurlyBrace:
                    return "{";
                case HlslTokenID.CloseCurlyBrace:
                    return "}";
                case HlslTokenID.OpenParenthesis:
                    return "(";
                case HlslTokenID.CloseParenthesis:
                    return ")";
                case HlslTokenID.OpenBracket:
                    return "[";
                case HlslTokenID.CloseBracket:
                    return "]";
                case HlslTokenID.Comma:
                    return ",";
                case HlslTokenID.Dot:
                    return ".";
                case HlslTokenID.Colon:
                    return ":";
                case HlslTokenID.SemiColon:
                    return ";";
                case HlslTokenID.Sharp:
                    return "#";
                case HlslTokenID.Plus:
                    return "+";
                case HlslTokenID.Minus:
                    return "-";
                case HlslTokenID.Multiply:
                    return "*";
                case HlslTokenID.Slash:
                    return "/";
                case HlslTokenID.Percent:
                    return "%";
                case HlslTokenID.Question:
                    return "?";
                case HlslTokenID.Exclamation:
                    return "!";
                case HlslTokenID.Plus2:
                    return "++";
                case HlslTokenID.Minus2:
                    return "--";
                case HlslTokenID.And:
                    return "&";
                case HlslTokenID.Or:
                    return "|";
                case HlslTokenID.And2:
                    return "&&";
                case HlslTokenID.Or2:
                    return "||";
                case HlslTokenID.ExclusiveOr:
                    return "^";
                case HlslTokenID.PlusEqual:
                    return "+=";
                case HlslTokenID.MinusEqual:
                    return "-=";
                case HlslTokenID.MultiplyEqual:
                    return "*=";
                case HlslTokenID.SlashEqual:
                    return "/=";
                case HlslTokenID.OrEqual:
                    return "|=";
                case HlslTokenID.AndEqual:
                    return "&=";
                case HlslTokenID.PercentEqual:
                    return "%=";
                case HlslTokenID.ExclusiveEqual:
                    return "^=";
                case HlslTokenID.RightShiftEqual:
                    return ">>=";
                case HlslTokenID.LeftShiftEqual:
                    return "<<=";
                case HlslTokenID.Assignment:
                    return "=";
                case HlslTokenID.Equality:
                    return "==";
                case HlslTokenID.Inequality:
                    return "!=";
                case HlslTokenID.Less:
                    return "<";
                case HlslTokenID.Greater:
                    return ">";
                case HlslTokenID.LessThan:
                    return "<=";
                case HlslTokenID.GreaterThan:
                    return ">=";
            }

            return null;
        }

        /// <summary>
        /// Completes the word at the caret with the member list.
        /// </summary>
        /// <param name="syntaxEditor">The <see cref="SyntaxEditor" /> to operate on.</param>
        /// <returns>
        /// <b>true</b> if the member list was shown; otherwise, <b>false</b>.
        /// </returns>
        public override bool IntelliPromptCompleteWord(SyntaxEditor syntaxEditor)
        {
            // Passes completeWord = true, so the list is anchored with CompleteWord rather than
            // Show.
            return this.ShowIntelliPromptMemberList(syntaxEditor, true);
        }

        /// <summary>
        /// Checks whether intelli-prompt member completion is currently supported.
        /// </summary>
        /// <returns>
        /// True if intelli-prompt member completion is supported; otherwise false.
        /// </returns>
        public override bool IntelliPromptMemberListSupported
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Checks whether intelli-prompt parameter information is currently supported.
        /// </summary>
        /// <returns>
        /// True if intelli-prompt parameter information is supported; otherwise false.
        /// </returns>
        public override bool IntelliPromptParameterInfoSupported
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Checks whether intelli-prompt quick information is currently supported.
        /// </summary>
        /// <returns>
        /// True if intelli-prompt quick information is supported; otherwise false.
        /// </returns>
        public override bool IntelliPromptQuickInfoSupported
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Resets the <see cref="P:ActiproSoftware.SyntaxEditor.SyntaxLanguage.LineCommentDelimiter" /> property value to its default.
        /// </summary>
        public override void ResetLineCommentDelimiter()
        {
            // The line comment delimiter defaults to '//', and it is serialized only when changed.
            this.LineCommentDelimiter = "//";
        }

        /// <summary>
        /// Returns a value indicating whether the property should be serialized.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the property should be serialized; otherwise <b>false</b>.
        /// </returns>
        public override bool ShouldSerializeLineCommentDelimiter()
        {
            return (this.LineCommentDelimiter != "//");
        }

        #endregion

        /// <summary>
        /// Gets the lexical parser used by the merge agent.
        /// </summary>
        /// <returns>
        /// The lexical parser used by the merge agent.
        /// </returns>
        protected override IMergableLexicalParser MergableLexicalParser
        {
            get
            {
                // Returns the same parser instance that PerformLexicalParse initializes before
                // each lexical parse.
                return this.lexicalParser;
            }
        }

        /// <summary>
        /// Called when the IntelliPrompt member list item description is requested.
        /// </summary>
        /// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> that triggered the event.</param>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnSyntaxEditorIntelliPromptMemberListItemDescriptionRequested(SyntaxEditor syntaxEditor, EventArgs e)
        {
            // Descriptions are built only for the selected item. A Function tag gives a signature,
            // an Identifier tag gives a type and name, and type keywords are recognized by image
            // index 1 or 6. Other items get no description.
            IntelliPromptMemberListItem item = syntaxEditor.IntelliPrompt.MemberList.SelectedItem;
            if (item == null)
                return;

            if (item.Tag is Function)
            {
                item.Description = GetQuickInfoForFunctionDeclaration(syntaxEditor, (Function)item.Tag, -1, false);
            }
            else if (item.Tag is Identifier)
            {
                item.Description = GetQuickInfoForFunctionParameter(syntaxEditor, (Identifier)item.Tag, false);
            }
            else if (item.ImageIndex == 1 || item.ImageIndex == 6)
            {
                item.Description = GetQuickInfoForKeyword(syntaxEditor, "", item.Text, "");
            }
        }

        /// <summary>
        /// Called when the IntelliPrompt parameter info parameter index is changed.
        /// </summary>
        /// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> that triggered the event.</param>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnSyntaxEditorIntelliPromptParameterInfoParameterIndexChanged(SyntaxEditor syntaxEditor, EventArgs e)
        {
            // The selected entry is rebuilt with the new argument bolded. The popup is then
            // resized at its current location, because the text width may have changed.
            if (this.UpdateParameterInfoSelectedText(syntaxEditor, true))
            {
                syntaxEditor.IntelliPrompt.ParameterInfo.MeasureAndResize(syntaxEditor.IntelliPrompt.ParameterInfo.Bounds.Location);
            }
        }

        /// <summary>
        /// Processes a key that was typed in the view.
        /// </summary>
        /// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> that triggered the event.</param>
        /// <param name="e">A <see cref="KeyTypedEventArgs"/> that contains the event data.</param>
        protected override void OnSyntaxEditorKeyTyped(SyntaxEditor syntaxEditor, KeyTypedEventArgs e)
        {
            // After Return, if the previous line ends with '{' (ignoring trailing whitespace), a
            // tab is inserted at the caret to indent the first line of the block.
            if (e.KeyData == Keys.Return)
            {
                if (syntaxEditor.Caret.Offset > 1)
                {
                    TextStream stream = syntaxEditor.Document.GetTextStream(syntaxEditor.Caret.Offset);
                    int offset = syntaxEditor.Caret.Offset;
                    // Reads back to the line break just typed, or to a language transition, then
                    // one more token back onto the previous line.
                    stream.ReadTokenReverse();
                    while (stream.Token.ID != HlslTokenID.LineTerminator && stream.Token.ID != HlslTokenID.LanguageTransitionStart)
                    {
                        stream.ReadTokenReverse();
                    }
                    stream.ReadTokenReverse();

                    // Skips the previous line's trailing whitespace, stopping at another line
                    // break or at the document start.
                    while (stream.Token.IsWhitespace && stream.Token.ID != HlslTokenID.LineTerminator && stream.Offset > 0)
                    {
                        stream.ReadTokenReverse();
                    }
                    if (stream.Token.ID == HlslTokenID.OpenCurlyBrace)
                    {
                        syntaxEditor.Document.ReplaceText((DocumentModificationType)1, new TextRange(offset, offset), "\t");
                    }
                }
            }
            else
            {
                switch (e.KeyChar)
                {
                    case '(':
                        // The caret is just past the typed '(', so ShowParameterInfoCore checks
                        // the token before it and the name before that. Every handler here
                        // requires at least two characters before the caret.
                        if (syntaxEditor.Caret.Offset > 1)
                        {
                            ShowParameterInfoCore(syntaxEditor, syntaxEditor.Caret.Offset);
                        }
                        break;
                    // Typing ')' searches again for an enclosing unmatched '(' and jumps over the
                    // group just closed. After typing the ')' that closes g in 'f(g(x)', the info
                    // switches to f.
                    case ')':
                        if (syntaxEditor.Caret.Offset > 1)
                        {
                            ShowIntelliPromptParameterInfo(syntaxEditor);
                        }
                        break;
                    case ',':
                        // ',' reopens parameter info only when no popup is visible and the caret
                        // token is in DefaultState.
                        if (!syntaxEditor.IntelliPrompt.ParameterInfo.Visible && syntaxEditor.Caret.Offset > 1 &&
                            syntaxEditor.SelectedView.GetCurrentToken().LexicalState == LexicalStates["DefaultState"])
                        {
                            ShowIntelliPromptParameterInfo(syntaxEditor);
                        }
                        break;
                    // Re-indents a typed '}' to match the line of its '{'. The whitespace between
                    // the preceding token and the '}' is replaced by the leading whitespace of the
                    // '{' line. A line break is added first when the '}' did not start its line. A
                    // pair on a single line is left alone.
                    case '}':
                        if (syntaxEditor.Caret.Offset > 1)
                        {
                            TextStream stream = syntaxEditor.Document.GetTextStream(syntaxEditor.Caret.Offset);
                            TextRange removeTextRange = TextRange.Deleted;
                            // カーソル直前が閉じ中括弧の場合
                            if (stream.IsAtTokenStart)
                            {
                                // At a token start, the typed '}' is the previous token; otherwise
                                // the caret is inside it and the current token is used.
                                if (stream.Offset > 0)
                                {
                                    stream.GoToPreviousToken();

                                    // 閉じ中括弧
                                    if (stream.Token.ID == HlslTokenID.CloseCurlyBrace)
                                    {
                                        removeTextRange = stream.Token.TextRange;
                                    }
                                }
                            }
                            else
                            {
                                stream.GoToCurrentTokenStart();
                                removeTextRange = stream.Token.TextRange;
                            }

                            // 改行を探す
                            int offset;
                            // Reads back over the whitespace before the '}'. nline records whether
                            // the '}' was first on its line, and offset is the end of the token
                            // reached, which is where the replacement starts.
                            IToken token = stream.ReadTokenReverse();
                            while (token.IsWhitespace && token.ID != HlslTokenID.LineTerminator)
                            {
                                token = stream.ReadTokenReverse();
                            }
                            bool nline = (token.ID == HlslTokenID.LineTerminator);
                            offset = stream.Token.EndOffset;

                            Stack<int> st = new Stack<int>();
                            if (token != null)
                            {
                                bool isSingleLine = true;
                                // 対応する開き中括弧を探索
                                while (token.ID != HlslTokenID.OpenCurlyBrace || st.Count > 0)
                                {
                                    if (token.ID == HlslTokenID.LineTerminator)
                                    {
                                        isSingleLine = false;
                                    }
                                    if (token.ID == HlslTokenID.CloseCurlyBrace)
                                    {
                                        st.Push(token.ID);
                                    }
                                    else if (token.ID == HlslTokenID.OpenCurlyBrace && st.Count > 0)
                                    {
                                        st.Pop();
                                    }
                                    token = stream.ReadTokenReverse();
                                    if (token == null)
                                    {
                                        return;
                                    }
                                }
                                // For example, '{ a; }' typed on one line is not re-indented.
                                if (isSingleLine)
                                {
                                    // 単一行は対象外
                                    return;
                                }
                                stream.ReadTokenReverse();
                                // sbuilder is a static buffer shared by all instances, so it is
                                // cleared before it collects the indentation of the '{' line.
                                sbuilder.Clear();
                                // The '{' line may be the document's first, with no line
                                // break before it.
                                while (stream.Token.ID != HlslTokenID.LineTerminator)
                                {
                                    if (stream.ReadTokenReverse() == null)
                                        break;
                                }
                                // If the loop stopped on a line break, one token forward reaches
                                // the first token of the '{' line. At the document start the
                                // stream is already there.
                                if (stream.Token.ID == HlslTokenID.LineTerminator)
                                    stream.ReadToken();

                                // Collects the leading whitespace tokens of the '{' line; for
                                // example, two tabs for a brace nested twice.
                                while (stream.Token.IsWhitespace)
                                {
                                    sbuilder.Append(stream.TokenText);
                                    token = stream.ReadToken();
                                }
                                // If the typed '}' was not located, the indentation is collected
                                // but nothing is replaced.
                                if (removeTextRange.IsDeleted)
                                {
                                    return;
                                }
                                if (!nline)
                                {
                                    sbuilder.Insert(0, Environment.NewLine);
                                }
                                // removeTextRange.EndOffset - 1 is the start of the one-character
                                // '}', so only the text before it is replaced. The caret then
                                // moves past the '}', to offset plus the indentation length plus
                                // one. For example, offset 40 and a single tab put the caret at
                                // 42.
                                syntaxEditor.Document.ReplaceText((DocumentModificationType)1,
                                        new TextRange(offset, removeTextRange.EndOffset - 1), sbuilder.ToString());
                                syntaxEditor.Caret.Offset = offset + sbuilder.Length + 1;
                            }
                        }
                        break;
                    case ':':
                        // ':' inserts a space after itself and opens the member list, where the
                        // node at the caret selects a semantics array. Inside a Function node
                        // nothing is inserted or shown.
                        if (!syntaxEditor.IntelliPrompt.ParameterInfo.Visible && syntaxEditor.Caret.Offset > 1 &&
                            syntaxEditor.SelectedView.GetCurrentToken().LexicalState == LexicalStates["DefaultState"])
                        {
                            CompilationUnit unit = syntaxEditor.Document.SemanticParseData as CompilationUnit;
                            AstNode node = null;
                            if (unit != null)
                            {
                                node = unit.FindNodeRecursive(syntaxEditor.Caret.Offset) as AstNode;
                            }
                            if (node != null && node.NodeType == HlslNodeType.Function)
                            {
                                return;
                            }
                            // The inserted space makes the token before the caret whitespace, so
                            // the list opens at the caret without replacing any word.
                            syntaxEditor.Document.InsertText((DocumentModificationType)1, syntaxEditor.Caret.Offset, " ");
                            ShowIntelliPromptMemberList(syntaxEditor, false);
                        }
                        break;
                    case '.':
                        // '.' opens the object member list under the same conditions as ','.
                        if (!syntaxEditor.IntelliPrompt.ParameterInfo.Visible && syntaxEditor.Caret.Offset > 1 &&
                            syntaxEditor.SelectedView.GetCurrentToken().LexicalState == LexicalStates["DefaultState"])
                        {
                            ShowIntelliPromptObjectMemberList(syntaxEditor, false);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Called when the mouse hovers over the view.
        /// </summary>
        /// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> that triggered the event.</param>
        /// <param name="e">A <see cref="EditorViewMouseEventArgs"/> that contains the event data.</param>
        protected override void OnSyntaxEditorViewMouseHover(SyntaxEditor syntaxEditor, EditorViewMouseEventArgs e)
        {
            // Skips when no token is hit or another handler has already set a tip. GetQuickInfo
            // returns null for tokens it does not describe, which leaves no tip.
            if (e.HitTestResult.Token == null || e.ToolTipText != null)
                return;

            int offset = e.HitTestResult.Token.StartOffset;
            e.ToolTipText = GetQuickInfo(syntaxEditor, ref offset);
        }

        /// <summary>
        /// Called when a document needs to be semantically parsed.
        /// </summary>
        /// <param name="document">The <see cref="Document"/> being parsed.</param>
        /// <param name="parseTextRange">A <see cref="TextRange"/> indicating the segment of the document that was parsed.</param>
        /// <param name="flags">A combination of <see cref="SemanticParseFlags"/> values that indicate how the parse should be performed.</param>
        public override void PerformSemanticParse(Document document, TextRange parseTextRange, SemanticParseFlags flags)
        {
            // Queues a request that names this instance as processor and passes the document
            // twice. ShowIntelliPromptMemberList waits on the same key through
            // GetParseHashKey(document, document).
            SemanticParserService.Parse(new SemanticParserServiceRequest(200, document,
                parseTextRange, flags, this, document));
        }

        /// <summary>
        /// Called when a document needs to be semantically parsed.
        /// </summary>
        /// <param name="manager">The <see cref="MergableLexicalParserManager" /> instance responding to the parse.</param>
        /// <returns>
        /// The semantic parse data.
        /// </returns>
        protected override object PerformSemanticParse(MergableLexicalParserManager manager)
        {
            // Create a lexical parser bound to a token stream that uses the merge agent
            HlslRecursiveDescentLexicalParser parser = new HlslRecursiveDescentLexicalParser(this, manager);

            // Initialize
            parser.InitializeTokens();

            // Instantiate a language-specific parser and parse the stream using the token provider
            HlslParser languageParser = new HlslParser(parser);
            // Parses the whole token stream supplied through the merge manager. The resulting
            // CompilationUnit is what the IntelliPrompt methods read back from the document's
            // SemanticParseData.
            languageParser.Parse();

            return languageParser.CompilationUnit;
        }

        public override bool ShowIntelliPromptMemberList(SyntaxEditor syntaxEditor)
        {
            // Opens the list without word completion, so it is shown rather than completed.
            return this.ShowIntelliPromptMemberList(syntaxEditor, false);
        }

        public override bool ShowIntelliPromptParameterInfo(SyntaxEditor syntaxEditor)
        {
            // Looks back at most 500 characters from the caret for the '(' of the call being
            // typed. Closed ')' and '}' groups are jumped over with their partners, so in 'f(a,
            // g(b), c' the search skips 'g(b)' and stops at f's '('.
            int offsetLoopEnd = Math.Max(0, syntaxEditor.Caret.Offset - 500);
            int startOffset = -1;
            TextStream stream = syntaxEditor.Document.GetTextStream(syntaxEditor.Caret.Offset);
            stream.GoToCurrentTokenStart();
            bool exit = false;
            while (stream.Offset > offsetLoopEnd)
            {
                IToken token = stream.ReadTokenReverse();
                switch (token.ID)
                {
                    case HlslTokenID.CloseCurlyBrace:
                    case HlslTokenID.CloseParenthesis:       // Hide parameter popups when we enter a scope balance area
                        stream.GoToPreviousMatchingToken(token);
                        break;
                    case HlslTokenID.OpenParenthesis:
                        startOffset = token.EndOffset;
                        exit = true;
                        break;
                }
                if (exit)
                {
                    break;
                }
            }
            // startOffset is just past the '(' found, as ShowParameterInfoCore expects. When no
            // '(' was found it is -1 and false is returned.
            return ((startOffset != -1) && this.ShowParameterInfoCore(syntaxEditor, startOffset));
        }

        /// <summary>
        /// Shows IntelliPrompt quick information for an identifier near the caret.
        /// </summary>
        /// <param name="syntaxEditor">The <see cref="SyntaxEditor" /> to operate on.</param>
        /// <returns>
        /// <b>true</b> if the quick information was shown; otherwise, <b>false</b>.
        /// </returns>
        public override bool ShowIntelliPromptQuickInfo(SyntaxEditor syntaxEditor)
        {
            int offset = syntaxEditor.Caret.Offset;
            // If nothing is found at the caret, retries one character to the left, so a caret just
            // past the end of a name still gets its tip.
            string fullString = GetQuickInfo(syntaxEditor, ref offset);
            if (fullString == null && offset > 0)
            {
                offset = syntaxEditor.Caret.Offset-1;
                fullString = GetQuickInfo(syntaxEditor, ref offset);
            }
            if (fullString != null)
            {
                // offset was moved by GetQuickInfo to the token's start, so the tip is anchored at
                // the start of the name.
                syntaxEditor.IntelliPrompt.QuickInfo.Show(offset, fullString);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Scratch buffer for the '}' indentation handler. Being static, it is shared by every
        /// instance, and it is cleared before each use.
        /// </summary>
        public static StringBuilder sbuilder = new StringBuilder();

        /// <summary>
        /// Called after the syntax editor document has changed.
        /// </summary>
        /// <param name="document">The <b>Document</b> that triggered the event.</param>
        /// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
        protected override void OnDocumentTextChanged(Document document, DocumentModificationEventArgs e)
        {
            // Force derived methods to call the base method so any subscribers to this syntax language instance's events will get called
            base.OnDocumentTextChanged(document, e);
            // While the loop below runs, updating makes any nested call to this handler do
            // nothing, so a Reparse cannot re-enter the loop.
            if (!updating)
            {
                updating = true;
                foreach (TextRange range in lexicalParser.ppRangeList)
                {
                    // A range overlaps the edit when it ends at or after the edit's start and
                    // starts at or before its end. For example, a range from 10 to 40 and an edit
                    // at 35 to 36 trigger one full Reparse, and then the loop stops.
                    if (range.EndOffset >= e.DirtyTextRange.StartOffset)
                    {
                        if (range.StartOffset <= e.DirtyTextRange.EndOffset)
                        {
                            document.Reparse();
                            break;
                        }
                    }
                }
                updating = false;
            }
        }
        /// <summary>
        /// Re-entry guard for OnDocumentTextChanged, kept per instance.
        /// </summary>
        bool updating;
        #endregion
    }
}
