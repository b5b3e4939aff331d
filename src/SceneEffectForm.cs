/*
 * Provides the editor form for scene effects. The default HLSL renders into a SceneMap color
 * target with its own DepthBuffer, and its BlendPass draws SceneMap back with each color
 * multiplied by itself, with blending and depth writes off. The command template pre-fills Process
 * with calls that draw the scene into those targets and then run BlendPass on the default target,
 * so the names in both texts must match. Template parsing, range indices and the save and load
 * layout follow the same scheme as the object form, with line numbers shifted by the shorter
 * template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using EffectScript;

namespace CaltaZa
{
    /// <summary>
    /// Differs from the object form only in its default texts, its type names and its ranges, which
    /// come from a template without a Model property.
    /// </summary>
    class SceneEffectForm : EditorForm
    {
        #region プロパティ

        public override string EffectTypeDisplayName
        {
            get
            {
                return Properties.Resources.SceneTypeName;
            }
        }

        public override string EffectTypeName
        {
            get
            {
                // Fixed text, independent of the resources that supply EffectTypeDisplayName.
                return "Scene";
            }
        }

        #endregion

        #region 規定値

        //エフェクト
        protected static string defaultCode = @"
// 元のシーン保存用
Texture2D SceneMap : RENDERCOLORTARGET <
	string Format = ""B8G8R8A8_UNorm"";
    float2 ViewPortRatio = { 1.0, 1.0 };
    bool AntiAlias = true;
>;
Texture2D DepthBuffer : RENDERDEPTHSTENCILTARGET <
	float2 ViewPortRatio = {1.0,1.0};
	string Format = ""D24_UNorm_S8_UInt"";
    bool AntiAlias = true;
>;

// 汎用サンプルステート
SamplerState BaseSampler
{
    Filter = MIN_MAG_LINEAR_MIP_POINT;
    AddressU = CLAMP;
    AddressV = CLAMP;
};

// 頂点シェーダ出力
struct VS_OUTPUT {
    float4 Pos			: SV_POSITION;
    float2 Tex			: TEXCOORD0;
};

// 頂点シェーダ
VS_OUTPUT VS( float4 Pos : POSITION, float2 Tex : TEXCOORD0 )
{
    VS_OUTPUT Out = (VS_OUTPUT)0; 
	
    Out.Pos = Pos;
    Out.Tex = Tex;
    
    return Out;
}

// ピクセルシェーダ
float4 PS(VS_OUTPUT PSInput) : SV_Target
{
    float4 Color = SceneMap.Sample(BaseSampler, PSInput.Tex);
    return Color * Color;
}

// ブレンドステート
BlendState SceneBlendState
{
    BlendEnable[0] = FALSE;	//アルファブレンドOFF
};
// 深度ステンシルステート
DepthStencilState SceneDepthState
{
	DepthWriteMask = 0x00000000;	//深度書き込みOFF
};

// テクニック
technique10 SampleTech
{
    pass BlendPass {
        SetBlendState(SceneBlendState, float4(0.0f, 0.0f, 0.0f, 0.0f), 0xFFFFFFFF);
		SetDepthStencilState(SceneDepthState, 0);
        SetVertexShader(CompileShader(vs_4_0, VS()));
        SetPixelShader(CompileShader(ps_4_0, PS()));
    }
}";
        //命令
        protected static string defaultCommandCode;
        /// <summary>
        /// Seven ranges, filled once in the static constructor; each instance registers
        /// item.Clone() of every entry with its command editor.
        /// </summary>
        protected static List<LineRange> defaultCommandRangeList;

        static SceneEffectForm()
        {
            // Unlike the object template, the Process section already holds eleven lines of render
            // commands; "DepthBuffer", "SceneMap" and "BlendPass" name objects in defaultCode, so
            // renaming one must be done in both texts together.
            string codestr = @"using System;
using System.Collections.Generic;
using EffectScript;
using SharpDX;

public class Script
{
    /// <summary>コンテキスト</summary>
    public ISceneContext Context { get; set; }
    /// <summary>カメラ</summary>
    public IScriptCamera Camera { get; set; }
    /// <summary>ライト</summary>
    public IScriptLight Light { get; set; }
    
---
    
---

    /// <summary>
    /// エフェクト描画時に実行される
    /// </summary>
    public void Process()
    {
---
	    //元のシーンをScnMapに描画する
	    Context.SetRenderTarget(""DepthBuffer"", ""SceneMap"");
        Context.ClearColor(0, 0, 0, 0);
        Context.ClearDepth(1.0f);
        Context.DrawScene();

        //デフォルトのレンダーターゲットに描画する
        Context.SetRenderTarget("""", """");
        Context.ClearColor(0, 0, 0, 0);
        Context.ClearDepth(1.0f);
        Context.DrawPass(""BlendPass"");
---
    }

    /// <summary>
    /// エフェクト初期化時に1度だけ呼ばれる
    /// </summary>
    public void Initialize()
    {
---
        
        
---
    }
}
---";

            defaultCommandRangeList = new List<LineRange>();

            //command
            StringBuilder cmdcode = new StringBuilder();
            using (StringReader sr = new StringReader(codestr))
            {
                int currentline = 0;
                int startline = 0;
                // Markers add no line to the output, so currentline counts only kept lines. A
                // section's End is therefore the one-based number of its last line. For example,
                // the first marker comes after 14 kept lines, giving range 0 as (0, 14) and range
                // 1 as (15, 15).
                while (sr.Peek() > -1)
                {
                    string line = sr.ReadLine();
                    if (line == "---")
                    {
                        // Later markers give (16,21), (22,32), (33,39), (40,41) and (42,43), seven
                        // ranges in all.
                        defaultCommandRangeList.Add(new LineRange(startline, currentline));
                        startline = currentline + 1;
                    }
                    else
                    {
                        cmdcode.Append(line);
                        cmdcode.Append(Environment.NewLine);
                        // Only non-marker lines advance the count, and each is followed by
                        // Environment.NewLine.
                        currentline++;
                    }
                }
                defaultCommandCode = cmdcode.ToString();
            }

            // The disabled ranges are the declaration, Process body and Initialize body. Here
            // these cover lines 15, 22 to 32 and 40 to 41.
            defaultCommandRangeList[1].Enable = false;//CommandDeclare
            // Index 3 is the pre-filled Process body, which SaveCore writes as RenderCommands.
            defaultCommandRangeList[3].Enable = false;//RenderCommands
            defaultCommandRangeList[5].Enable = false;//CommandInitialize
            //最後に空行挿入
            defaultCommandRangeList[defaultCommandRangeList.Count - 1].End++;
        }

        #endregion


        #region メソッド

        /// <summary>
        /// SceneMap専用エフェクトフォーム
        /// </summary>
        public SceneEffectForm(EffectText effecttext)
        {
            // The HLSL text starts as the default scene shader; LoadCore replaces it as a whole
            // when an effect is loaded.
            HlslEditor.Document.Text = SceneEffectForm.defaultCode;

            // The ranges count lines of this text, so it is set before they are added.
            commandEditor.Document.Text = SceneEffectForm.defaultCommandCode;
            foreach (var item in SceneEffectForm.defaultCommandRangeList)
                commandEditor.AddReadOnlyRange(item.Clone());
            // With null, the template text and its ranges stay as built.
            if (effecttext != null)
            {
                this.LoadEffectFile(effecttext);
            }

            this.DefaultCarretOffset = 0;
        }

        /// <summary>
        /// ファイル保存
        /// </summary>
        /// <param name="stream">書き込み先</param>
        protected override void SaveCore(StreamWriter stream)
        {

            // Writes indices 1, 5 and 3 in that order under their section names, then the HLSL
            // document between Code tags.
            this.SetRangeString(stream, this.commandEditor, 1, "CommandDeclare");
            this.SetRangeString(stream, this.commandEditor, 5, "CommandInitialize");
            this.SetRangeString(stream, this.commandEditor, 3, "RenderCommands");

            stream.Write(@"<Code>" + this.HlslEditor.Document.Text + "</Code>");
        }

        /// <summary>
        /// Sections are set in index order 5, 3, 1, the reverse of their places in the template,
        /// matching the order in the object form.
        /// </summary>
        protected override void LoadCore(EffectText effecttext)
        {
            this.SetElement(this.commandEditor, 5, effecttext.CommandInitialize, true);
            this.SetElement(this.commandEditor, 3, effecttext.RenderCommands, true);
            this.SetElement(this.commandEditor, 1, effecttext.CommandDeclare, true);

            // The HLSL editor is emptied over offsets 0 to Length and refilled with
            // effecttext.Code at offset 0.
            this.HlslEditor.Document.DeleteText(ActiproSoftware.SyntaxEditor.DocumentModificationType.Uncategorized, new ActiproSoftware.SyntaxEditor.TextRange(0, this.HlslEditor.Document.Length));
            this.HlslEditor.Document.InsertText(ActiproSoftware.SyntaxEditor.DocumentModificationType.Formatting, 0, effecttext.Code);
        }

        #endregion
    }
}
