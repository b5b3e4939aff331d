/*
 * Provides an editor form for a self-shadow effect, built from two fixed templates: an HLSL effect
 * and a C# script class. The static constructor runs each template through ParseTemplate once,
 * which drops the "---" marker lines and records the line span between markers as a LineRange; all
 * instances share the resulting text and range lists. Each new form puts that text into its HLSL
 * and command editors, registers copies of every range, optionally loads an existing EffectText,
 * and then places the default caret. SaveCore and LoadCore exchange only HLSL ranges 1 and 3 and
 * script ranges 1, 3 and 5 with named EffectText fields.
 */
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.DotNet;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using EffectScript;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
namespace CaltaZa
{
    /// <summary>
    /// The range indices used in the static constructor, the instance constructor, SaveCore and
    /// LoadCore all depend on the marker positions in the two templates. Adding or removing a "---"
    /// line means renumbering all of these together.
    /// </summary>
    internal class SelfShadowEffectForm : CaltaZa.EditorForm
    {
        /// <summary>
        /// These defaults are built once by the static constructor and reused by every instance.
        /// Instances register clones of the ranges, but the constructor also calls SetOffset on
        /// range 1 of the shared HLSL list itself.
        /// </summary>
        protected static string defaultCode;
        protected static List<LineRange> defaultRangeList;
        protected static string defaultCommandCode;
        protected static List<LineRange> defaultCommandRangeList;
        /// <summary>
        /// Text shown to the user is read from resources; EffectTypeName below is a fixed string.
        /// </summary>
        public override string EffectTypeDisplayName
        {
            get
            {
                return CaltaZa.Properties.Resources.ShadowTypeName;
            }
        }
        public override string EffectTypeName
        {
            get
            {
                return "SelfShadow";
            }
        }
        static SelfShadowEffectForm()
        {
            // Five "---" markers split this into ranges 0 to 4. Range 1 is the self-shadow block:
            // the SELFSHADOW_VSNAME/PSNAME defines, the shadow map and sampler, SelfShadow_VS and
            // SelfShadow_PS. Range 3 is the body inside PS's "if (S_useSelfShadow)" branch. Ranges
            // 0, 2 and 4 are the surrounding declarations, vertex shader, pixel shader and
            // techniques.
            string hlslTemplate = "\r\n#define MIKUMIKUMOVING2\r\n\r\n///<summary>動的パース関連</summary>\r\ncbuffer DynamicPerspectiveBuffer\r\n{\r\n\tfloat\t __aspectratio;\r\n\tfloat\t __cameradist;\r\n\tfloat\t __startfov;\r\n\tfloat\t __endfov;\r\n\tfloat\t __fovcoefficient;\r\n\tbool\t S_IsDynamicPerspective;\r\n}\r\n\r\n/// <summary>\r\n/// パース変形\r\n/// </summary>\r\nfloat4x4 S_DynamicFov(float4x4 PMatrix, float dist)\r\n{\r\n\tfloat d = pow(clamp(abs(dist), 0, __cameradist) / __cameradist, __fovcoefficient);\t//距離\r\n\tfloat fov = lerp(__startfov, __endfov, 1.0 / (1.0 + exp(-d * 12.0 + 6.0)));         //FOVの計算\r\n\r\n\t// Projection行列に反映\r\n\tPMatrix._22 = 1.0f / tan(fov / 2.0f);\r\n\tPMatrix._11 = PMatrix._22 / __aspectratio;\r\n\r\n\treturn PMatrix;\r\n}\r\n\r\n//////////////////////////////////////////////\r\n// 各種値\r\n//////////////////////////////////////////////\r\n\r\n// 変換行列\r\ncbuffer GeometryBuffer\r\n{\r\n\tfloat4x4 S_WorldViewProjMatrix;\r\n\tfloat4x4 S_WorldMatrix;\r\n\tfloat4x4 S_ViewMatrix;\r\n\tfloat4x4 S_ProjMatrix;\r\n\tfloat4x4 S_ViewProjMatrix;\r\n\tfloat4x4 S_LightWorldViewProjMatrix;\r\n}\r\n\r\n// マテリアル色\r\ncbuffer MaterialBuffer\r\n{\r\n\tfloat4   S_MaterialDiffuse;\r\n\tfloat3   S_MaterialAmbient;\r\n\tfloat3   S_MaterialEmissive;\r\n\tfloat3   S_MaterialSpecular;\r\n\tfloat    S_SpecularPower;\r\n\r\n\tfloat4   S_MaterialToon;\r\n\tfloat4   S_EdgeColor;\r\n\tfloat\t S_EdgeWidth;\r\n\tfloat\t S_TessellationFactor;\r\n\tbool\t S_spadd;\r\n\r\n\tfloat4   S_AddingTextureColor;\r\n\tfloat4\t S_AddingSphereColor;\r\n\tfloat4   S_MultipleTextureColor;\r\n\tfloat4\t S_MultipleSphereColor;\r\n}\r\n\r\n// カメラ・ライト・セルフシャドウ\r\ncbuffer SceneBuffer\r\n{\r\n\tfloat3   S_CameraPosition;\r\n\r\n\tfloat3   S_LightDirection;\r\n\tfloat3   S_LightDiffuse;\r\n\tfloat3   S_LightAmbient;\r\n\tfloat3   S_LightSpecular;\r\n\r\n\tfloat\t S_ShadowDeep;\r\n\tfloat\t S_ShadowDeepPlus;\r\n\tfloat\t S_ShadowDeepMinus;\r\n}\r\n\r\n//////////////////////////////////////////////\r\n// 構造体\r\n//////////////////////////////////////////////\r\nstruct VS_INPUT {\r\n\tfloat4 Pos\t\t\t\t: POSITION;\r\n\tfloat3 Normal\t\t\t: NORMAL;\r\n\tfloat2 Tex\t\t\t\t: TEXCOORD0;\r\n\tfloat4 AddUV1\t\t\t: TEXCOORD1;\r\n\tfloat  EdgeWeight       : EDGEWEIGHT;\r\n\tfloat  Index            : INDEX;\r\n};\r\nstruct PS_INPUT {\r\n\tfloat4 Pos\t\t: SV_POSITION;\t// 射影変換座標\r\n\tfloat4 Position\t: POSITION;\t\t// 射影変換座標(位置保存用)\r\n\tfloat2 Tex\t\t: TEXCOORD0;\t// テクスチャ\r\n\tfloat4 SubTex\t: TEXCOORD1;\t// サブテクスチャ/スフィアマップテクスチャ座標\r\n\tfloat3 Normal\t: NORMAL;\t\t// 法線\r\n\tfloat3 Eye\t\t: EYEPOSITION;\t// カメラとの相対位置\r\n\tfloat4 SSTex\t: SELFSHADOW;\t// セルフシャドウテクスチャ座標\r\n\tfloat4 Color\t: COLOR0;\t\t// ライトによる色\r\n};\r\n\r\nfloat4x4 GetWorldMatrix()\r\n{\r\n    return S_WorldMatrix;\r\n}\r\n\r\nfloat4x4 GetViewMatrix()\r\n{\r\n    return S_ViewMatrix;\r\n}\r\n\r\nfloat4x4 GetProjectionMatrix(float length)\r\n{\r\n\tif (S_IsDynamicPerspective)\r\n\t\treturn S_DynamicFov(S_ProjMatrix, length);\r\n\telse\r\n\t\treturn S_ProjMatrix;\r\n}\r\n\r\n// サンプラ\r\nSamplerState BaseSampler\r\n{\r\n\tFilter = MIN_MAG_MIP_LINEAR;\r\n\tAddressU = Wrap;\r\n\tAddressV = Wrap;\r\n};\r\n\r\n// オブジェクトのテクスチャ\r\nTexture2D ObjectTexture\t\t\t: MATERIALTEXTURE;\r\n\r\n// スフィアマップのテクスチャ\r\nTexture2D ObjectSphereMap\t\t: MATERIALSPHEREMAP;\r\n\r\n///////////////////////////////////////////////////////////////////////////////////////////////\r\n// 頂点シェーダ\r\n////////////////////////////////////////////////////////////////////////////////////////////////\r\nPS_INPUT VS(VS_INPUT S_VSInput, uniform bool S_useTexture, uniform bool S_useSubTexture, uniform bool S_useSphereMap, uniform bool S_useToon, uniform bool S_useSelfShadow)\r\n{\r\n    //頂点シェーダ処理\r\n    \r\n\treturn (PS_INPUT)0;\r\n}\r\n\r\n///////////////////////////////////////////////////////////////////////////////////////////////\r\n// セルフシャドウ用シェーダ\r\n////////////////////////////////////////////////////////////////////////////////////////////////\r\n---\r\n#define SELFSHADOW_VSNAME SelfShadow_VS()\r\n#define SELFSHADOW_PSNAME SelfShadow_PS()\r\n\r\n// セルフシャドウマップのテクスチャ\r\nTexture2D ObjectSelfShadowMap\t\t: SELFSHADOWDEPTHMAP;\r\nSamplerState ObjSelfShadowSampler\r\n{\r\n\tFilter = MIN_MAG_MIP_LINEAR;\r\n\tAddressU = Wrap;\r\n\tAddressV = Wrap;\r\n};\r\n\r\n// 頂点シェーダ\r\nPS_INPUT SelfShadow_VS(VS_INPUT IN)\r\n{\r\n\tPS_INPUT Out = (PS_INPUT)0;\r\n\r\n\t//座標\r\n\tOut.Pos = mul(IN.Pos, S_LightWorldViewProjMatrix);\r\n\tOut.Position = Out.Pos;\r\n\tOut.Tex = IN.Tex;\r\n\r\n\treturn Out;\r\n}\r\n\r\n// ピクセルシェーダ\r\nfloat4 SelfShadow_PS(PS_INPUT IN) : SV_Target\r\n{\r\n\t// 深度を書き込む\r\n\tfloat d = IN.Position.z;\r\n\treturn float4(d, 0, 0, 1.0f);\r\n}\r\n---\r\n\r\n///////////////////////////////////////////////////////////////////////\r\n// ピクセルシェーダ\r\n///////////////////////////////////////////////////////////////////////\r\nfloat4 PS(PS_INPUT S_PSInput, uniform bool S_useTexture, uniform bool S_useSubTexture, uniform bool S_useSphereMap, uniform bool S_useToon, uniform bool S_useSelfShadow) : SV_Target\r\n{\r\n\tfloat4 Color = S_PSInput.Color;\r\n\tfloat3 ShadowColor = float3(1,1,1);\r\n    \r\n\tfloat4 spherecolor = 1.0;\r\n\tfloat4 texColor = float4(1,1,1,1);\r\n\tfloat spalpha = 1.0;\r\n    \r\n\tif (S_useTexture) {\r\n\t\t// テクスチャ適用\r\n\t\ttexColor = ObjectTexture.Sample(BaseSampler, S_PSInput.Tex);\r\n\t\tfloat TextureAlpha = S_MultipleTextureColor.a + S_AddingTextureColor.a;\r\n\t\ttexColor.rgb = (texColor.rgb * S_MultipleTextureColor.rgb + S_AddingTextureColor.rgb) * TextureAlpha + (1.0 - TextureAlpha);\r\n\t}\r\n\tColor *= texColor;\r\n    \r\n\tif (S_useSphereMap) {\r\n\t\t// スフィアマップ適用\r\n\t\tspherecolor = ObjectSphereMap.Sample(BaseSampler, S_PSInput.SubTex.zw);\r\n\t\tspalpha = spherecolor.a;\r\n\r\n\t\tif (S_spadd)\r\n\t\t{\r\n\t\t\tspherecolor = lerp(0, spherecolor * S_MultipleSphereColor + S_AddingSphereColor, S_MultipleSphereColor.a + S_AddingSphereColor.a);\r\n\t\t\tColor.rgb += spherecolor.rgb;\r\n\t\t}\r\n\t\telse\r\n\t\t{\r\n\t\t\tspherecolor = lerp(1, spherecolor * S_MultipleSphereColor + S_AddingSphereColor, S_MultipleSphereColor.a + S_AddingSphereColor.a);\r\n\t\t\tColor.rgb *= spherecolor.rgb;\r\n\t\t}\r\n\r\n\t\tColor.a *= spalpha;\r\n\t}\r\n    \r\n\t//陰影\r\n\tif (!S_useSelfShadow && S_useToon) {\r\n\t\tShadowColor = float3(1, 1, 1);\r\n\t\tfloat LightNormal;\r\n\t\tfloat3 leapcolor = lerp(S_MaterialToon.rgb * S_ShadowDeepPlus, 1.0, 1.0 - S_ShadowDeepMinus);\r\n\r\n\t\tLightNormal = dot(S_PSInput.Normal, -S_LightDirection);\r\n\t\tShadowColor *= lerp(leapcolor, float3(1, 1, 1), saturate(LightNormal * 16 + 0.5));\r\n\t}\r\n    \r\n\t// スペキュラ適用\r\n\tfloat3 HalfVector;\r\n\tfloat3 Specular = 0;\r\n    \r\n\tHalfVector = normalize(normalize(S_PSInput.Eye) + -S_LightDirection);\r\n\tSpecular = pow(max(0, dot(HalfVector, normalize(S_PSInput.Normal))), S_SpecularPower) * (S_MaterialSpecular * S_LightSpecular);\r\n    \r\n\tColor.rgb += Specular;\r\n    \r\n    //セルフシャドウ\r\n\tif (S_useSelfShadow)\r\n\t{\r\n---\r\n\t\t//セルフシャドウ処理\r\n        float3 shadow;\r\n        \r\n\t    float2 TransTexCoord;\r\n\t    TransTexCoord.x = (1.0f + S_PSInput.SSTex.x) * 0.5f;\r\n\t    TransTexCoord.y = (1.0f - S_PSInput.SSTex.y) * 0.5f;\r\n\r\n\t    if (any(saturate(TransTexCoord) != TransTexCoord)) {\r\n\t\t    // シャドウバッファ外\r\n\t\t    shadow = float3(1.0f, 1.0f, 1.0f);\r\n\t    }\r\n\t    else {\r\n\t\t    float lightdepth, screendepth;\r\n            shadow = float3(1.0f, 1.0f, 1.0f);\r\n            \r\n            //ライトビュー深度を取得\r\n\t\t    lightdepth = ObjectSelfShadowMap.Sample(ObjSelfShadowSampler, TransTexCoord).x + 0.001;\r\n            \r\n            //スクリーン深度を取得\r\n\t\t    screendepth = S_PSInput.SSTex.z;\r\n            \r\n            //比較\r\n\t\t    if (screendepth > lightdepth)\r\n\t\t    {\r\n\t\t\t    screendepth = 1.0 - saturate(((screendepth - lightdepth) * 200.0f)) * S_ShadowDeepMinus;\r\n\t\t\t    shadow = lerp(screendepth, 1.0, S_MaterialToon * S_ShadowDeepPlus);\r\n\t\t    }\r\n\t    }\r\n        \r\n        //結果\r\n        Color.rgb *= Color.rgb * (1.0 - Color.a) + min(ShadowColor, shadow) * Color.a;\r\n---\r\n\t}\r\n    else {\r\n        //セルフシャドウなし\r\n        Color.rgb *= ShadowColor;\r\n    }\r\n    \r\n\treturn Color;\r\n}\r\n\r\n///////////////////////////////////////////////////////////////////////\r\n// オブジェクト描画用テクニック\r\n///////////////////////////////////////////////////////////////////////\r\ntechnique10 Tech01 < string MMDPass = \"object\"; > {\r\n    pass P0 {\r\n\t\tSetVertexShader(CompileShader(vs_5_0, VS(true, true, true, true, true)));\r\n\t\tSetHullShader(NULL);\r\n\t\tSetDomainShader(NULL);\r\n\t\tSetPixelShader(CompileShader(ps_5_0, PS(true, true, true, true, true)));\r\n\t}\r\n}\r\ntechnique10 SelfShadowTech < string MMDPass = \"zplot\"; >\r\n{\r\n    //Z値描画\r\n    pass P0 {\r\n        SetVertexShader(CompileShader(vs_4_0, SELFSHADOW_VSNAME));\r\n        SetHullShader(NULL);\r\n        SetDomainShader(NULL);\r\n        SetPixelShader(CompileShader(ps_4_0, SELFSHADOW_PSNAME));\r\n    }\r\n}\r\n---";
            CaltaZa.SelfShadowEffectForm.defaultRangeList = new List<LineRange>();
            CaltaZa.SelfShadowEffectForm.defaultCode = CaltaZa.SelfShadowEffectForm.ParseTemplate(hlslTemplate, CaltaZa.SelfShadowEffectForm.defaultRangeList);
            // Ranges 1 and 3 are the blocks SaveCore writes as Declare and Code. They are the only
            // HLSL ranges marked Enable = false; the others keep their default.
            CaltaZa.SelfShadowEffectForm.defaultRangeList[1].Enable = false;
            CaltaZa.SelfShadowEffectForm.defaultRangeList[3].Enable = false;
            // ParseTemplate ends the text with a newline, so the editor holds one more (empty)
            // line after the last line counted. Raising the final range's End by one reaches that
            // line.
            CaltaZa.SelfShadowEffectForm.defaultRangeList[CaltaZa.SelfShadowEffectForm.defaultRangeList.Count - 1].End++;
            // Seven markers give ranges 0 to 6. Range 1 is the single blank member line after the
            // Light property, range 3 the body of Process, and range 5 the two blank lines inside
            // Initialize.
            string commandTemplate = "using System;\r\nusing System.Collections.Generic;\r\nusing EffectScript;\r\nusing SharpDX;\r\n\r\npublic class Script\r\n{\r\n    /// <summary>カメラ</summary>\r\n    public IScriptCamera Camera { get; set; }\r\n\r\n    /// <summary>ライト</summary>\r\n    public IScriptLight Light { get; set; }\r\n    \r\n---\r\n    \r\n---\r\n\r\n    /// <summary>\r\n    /// エフェクト描画時に実行される\r\n    /// </summary>\r\n    public void Process()\r\n    {\r\n---\r\n        \r\n---\r\n    }\r\n\r\n    /// <summary>\r\n    /// エフェクト初期化時に1度だけ呼ばれる\r\n    /// </summary>\r\n    public void Initialize()\r\n    {\r\n---\r\n        \r\n        \r\n---\r\n    }\r\n}\r\n---";
            CaltaZa.SelfShadowEffectForm.defaultCommandRangeList = new List<LineRange>();
            CaltaZa.SelfShadowEffectForm.defaultCommandCode = CaltaZa.SelfShadowEffectForm.ParseTemplate(commandTemplate, CaltaZa.SelfShadowEffectForm.defaultCommandRangeList);
            // Ranges 1, 3 and 5 are the ones SaveCore writes as CommandDeclare, RenderCommands and
            // CommandInitialize; only these are marked disabled.
            CaltaZa.SelfShadowEffectForm.defaultCommandRangeList[1].Enable = false;
            CaltaZa.SelfShadowEffectForm.defaultCommandRangeList[3].Enable = false;
            CaltaZa.SelfShadowEffectForm.defaultCommandRangeList[5].Enable = false;
            // The same one-line extension as for the HLSL list, covering the empty line after the
            // final newline.
            CaltaZa.SelfShadowEffectForm.defaultCommandRangeList[CaltaZa.SelfShadowEffectForm.defaultCommandRangeList.Count - 1].End++;
        }
        /// <summary>
        /// Returns the template with every "---" line removed and appends one LineRange per marker
        /// to ranges. Each range is built from rangeStart and the count of lines kept so far.
        /// Marker lines are neither emitted nor counted. An empty template returns "" and adds no
        /// ranges. Text after the last marker is kept but gets no range.
        /// </summary>
        private static string ParseTemplate(string template, List<LineRange> ranges)
        {
            StringBuilder builder = new StringBuilder();
            using (StringReader reader = new StringReader(template))
            {
                int lineCount = 0;
                // Each marker sets the next range's start to one past the current line count.
                // Consecutive range numbers therefore run on without overlap, for example 13
                // followed by 14.
                int rangeStart = 0;
                // Peek returns -1 only at the end of the string, so a final line without a
                // trailing newline is still read.
                while (reader.Peek() > -1)
                {
                    string line = reader.ReadLine();
                    // This is an exact comparison: a marker with trailing spaces or a tab would be
                    // kept as ordinary text and would shift every later range.
                    if (line == "---")
                    {
                        // In the command template, 13 lines come before the first marker, giving
                        // (0, 13) and rangeStart 14. The next marker follows one blank line, so
                        // lineCount is 14 and range 1 is (14, 14).
                        ranges.Add(new LineRange(rangeStart, lineCount));
                        rangeStart = lineCount + 1;
                    }
                    else
                    {
                        builder.Append(line);
                        // ReadLine strips the template's "\r\n". Every kept line, the last
                        // included, is re-terminated with Environment.NewLine, so the output
                        // always ends with a newline.
                        builder.Append(Environment.NewLine);
                        lineCount++;
                    }
                }
            }
            return builder.ToString();
        }
        /// <summary>
        /// Steps run in this order: default text, then ranges, then loaded content, then caret.
        /// Loading happens after the ranges exist because LoadCore addresses the editable parts by
        /// range index.
        /// </summary>
        public SelfShadowEffectForm(EffectScript.EffectText effecttext)
        {
            this.HlslEditor.Document.Text = CaltaZa.SelfShadowEffectForm.defaultCode;
            this.commandEditor.Document.Text = CaltaZa.SelfShadowEffectForm.defaultCommandCode;
            foreach (LineRange range in CaltaZa.SelfShadowEffectForm.defaultRangeList)
            {
                // Each editor gets its own clone, so range objects it adjusts are not the shared
                // static ones. The static lists are reused by every later form.
                this.HlslEditor.AddReadOnlyRange(range.Clone());
            }
            foreach (LineRange range in CaltaZa.SelfShadowEffectForm.defaultCommandRangeList)
            {
                this.commandEditor.AddReadOnlyRange(range.Clone());
            }
            // With null, the form keeps the plain template text, with its empty editable blocks.
            if (effecttext != null)
            {
                this.LoadEffectFile(effecttext);
            }
            // SetOffset runs after loading, so it reads the HLSL editor as the loaded file left
            // it. The start offset of range 1, the self-shadow block, becomes the default caret
            // position.
            CaltaZa.SelfShadowEffectForm.defaultRangeList[1].SetOffset(this.HlslEditor);
            this.DefaultCarretOffset = CaltaZa.SelfShadowEffectForm.defaultRangeList[1].StartOffset;
        }
        /// <summary>
        /// Each call writes one editable range of the given editor under a key. The keys and
        /// indices must match those in LoadCore, or saved content returns in the wrong block. Text
        /// outside these five ranges is not written.
        /// </summary>
        protected override void SaveCore(System.IO.StreamWriter stream)
        {
            this.SetRangeString(stream, this.HlslEditor, 1, "Declare");
            this.SetRangeString(stream, this.HlslEditor, 3, "Code");
            this.SetRangeString(stream, this.commandEditor, 1, "CommandDeclare");
            this.SetRangeString(stream, this.commandEditor, 5, "CommandInitialize");
            this.SetRangeString(stream, this.commandEditor, 3, "RenderCommands");
        }
        /// <summary>
        /// This mirrors SaveCore: Declare and Code go back into HLSL ranges 1 and 3.
        /// CommandInitialize, RenderCommands and CommandDeclare go into script ranges 5, 3 and 1.
        /// </summary>
        protected override void LoadCore(EffectScript.EffectText effecttext)
        {
            this.SetElement(this.HlslEditor, 1, effecttext.Declare, true);
            this.SetElement(this.HlslEditor, 3, effecttext.Code, true);
            this.SetElement(this.commandEditor, 5, effecttext.CommandInitialize, true);
            this.SetElement(this.commandEditor, 3, effecttext.RenderCommands, true);
            this.SetElement(this.commandEditor, 1, effecttext.CommandDeclare, true);
        }
    }
}
