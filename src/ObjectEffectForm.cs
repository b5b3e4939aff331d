/*
 * Provides the editor form for object effects, pairing a default HLSL shader with a C# script
 * template for the command editor. The static constructor splits that template at "---" marker
 * lines into plain text plus seven line ranges. It disables the ranges at indices 1, 3 and 5,
 * which hold the declaration, the Process body and the Initialize body. Each instance loads both
 * defaults, registers the ranges with the command editor, and then applies a given EffectText.
 * SaveCore and LoadCore move the three sections and the HLSL text by those same range indices, so
 * the template and both methods must agree on them.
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
    /// Relies on HlslEditor, commandEditor, SetRangeString, SetElement and LoadEffectFile from
    /// EditorForm; the defaults, the type names and the save and load layout are set here.
    /// </summary>
    class ObjectEffectForm : EditorForm
    {
        #region プロパティ

        public override string EffectTypeDisplayName
        {
            get
            {
                // The shown name is read from the project's resources rather than being fixed
                // text.
                return Properties.Resources.ObjectTypeName;
            }
        }

        public override string EffectTypeName
        {
            get
            {
                // Fixed text, unlike EffectTypeDisplayName, so it does not change with the
                // resources.
                return "Object";
            }
        }

        #endregion

        #region 規定値

        //エフェクト
        protected static string defaultCode = @"
///<summary>動的パース関連</summary>
cbuffer DynamicPerspectiveBuffer
{
	float	 __aspectratio;
	float	 __cameradist;
	float	 __startfov;
	float	 __endfov;
	float	 __fovcoefficient;
	bool	 S_IsDynamicPerspective;
}

/// <summary>
/// パース変形
/// </summary>
float4x4 S_DynamicFov(float4x4 PMatrix, float dist)
{
	float d = pow(clamp(abs(dist), 0, __cameradist) / __cameradist, __fovcoefficient);	//距離
	float fov = lerp(__startfov, __endfov, 1.0 / (1.0 + exp(-d * 12.0 + 6.0)));         //FOVの計算

	// Projection行列に反映
	PMatrix._22 = 1.0f / tan(fov / 2.0f);
	PMatrix._11 = PMatrix._22 / __aspectratio;

	return PMatrix;
}

//////////////////////////////////////////////
// 各種値
//////////////////////////////////////////////

// 変換行列
cbuffer GeometryBuffer
{
	float4x4 S_WorldViewProjMatrix;
	float4x4 S_WorldMatrix;
	float4x4 S_ViewMatrix;
	float4x4 S_ProjMatrix;
	float4x4 S_ViewProjMatrix;
	float4x4 S_LightWorldViewProjMatrix;
}

// マテリアル色
cbuffer MaterialBuffer
{
	float4   S_MaterialDiffuse;
	float3   S_MaterialAmbient;
	float3   S_MaterialEmissive;
	float3   S_MaterialSpecular;
	float    S_SpecularPower;

	float4   S_MaterialToon;
	float4   S_EdgeColor;
	float	 S_EdgeWidth;
	float	 S_TessellationFactor;
	bool	 S_spadd;

	float4   S_AddingTextureColor;
	float4	 S_AddingSphereColor;
	float4   S_MultipleTextureColor;
	float4	 S_MultipleSphereColor;
}

// カメラ・ライト・セルフシャドウ
cbuffer SceneBuffer
{
	float3   S_CameraPosition;

	float3   S_LightDirection;
	float3   S_LightDiffuse;
	float3   S_LightAmbient;
	float3   S_LightSpecular;

	float	 S_ShadowDeep;
	float	 S_ShadowDeepPlus;
	float	 S_ShadowDeepMinus;
}

//////////////////////////////////////////////
// 構造体
//////////////////////////////////////////////
struct VS_INPUT {
	float4 Pos				: POSITION;
	float3 Normal			: NORMAL;
	float2 Tex				: TEXCOORD0;
	float4 AddUV1			: TEXCOORD1;
	float  EdgeWeight       : EDGEWEIGHT;
	float  Index            : INDEX;
};
struct PS_INPUT {
	float4 Pos		: SV_POSITION;	// 射影変換座標
	float4 Position	: POSITION;		// 射影変換座標(位置保存用)
	float2 Tex		: TEXCOORD0;	// テクスチャ
	float4 SubTex	: TEXCOORD1;	// サブテクスチャ/スフィアマップテクスチャ座標
	float3 Normal	: NORMAL;		// 法線
	float3 Eye		: EYEPOSITION;	// カメラとの相対位置
	float4 SSTex	: SELFSHADOW;	// セルフシャドウテクスチャ座標
	float4 Color	: COLOR0;		// ライトによる色
};

// サンプラ
SamplerState BaseSampler
{
	Filter = MIN_MAG_MIP_LINEAR;
	AddressU = Wrap;
	AddressV = Wrap;
};

// オブジェクトのテクスチャ
Texture2D ObjectTexture			: MATERIALTEXTURE;

///////////////////////////////////////////////////////////////////////////////////////////////
// 頂点シェーダ
////////////////////////////////////////////////////////////////////////////////////////////////
PS_INPUT VS(VS_INPUT S_VSInput, uniform bool S_useTexture, uniform bool S_useSubTexture, uniform bool S_useSphereMap, uniform bool S_useToon, uniform bool S_useSelfShadow)
{
	PS_INPUT Out = (PS_INPUT)0;

	// 頂点法線
	Out.Normal = normalize(mul(S_VSInput.Normal, (float3x3)S_WorldMatrix));
	// 座標
	Out.Pos = mul(S_VSInput.Pos, S_WorldMatrix);
	// テクスチャ座標
	Out.Tex = S_VSInput.Tex;

	//位置を保存
	float4 Pos = float4(Out.Pos.xyz, 1.0);
	// カメラとの相対位置
	Out.Eye = S_CameraPosition - Out.Pos.xyz;
    
    //射影行列
    float4x4 wvpmat;
    if (S_IsDynamicPerspective)
		wvpmat = mul(S_ViewMatrix, S_DynamicFov(S_ProjMatrix, length(Out.Eye)));
	else
		wvpmat = S_ViewProjMatrix;
    
    //位置計算
	Out.Pos = mul(float4(Out.Pos.xyz, 1.0), wvpmat);
    
	//位置保存
	Out.Position = Out.Pos;

	// ディフューズ色＋アンビエント色 計算
	float4 DiffuseColor = S_MaterialDiffuse * float4(S_LightAmbient, 1.0f);
	float3 AmbientColor = saturate(S_MaterialEmissive * S_LightAmbient + S_MaterialAmbient);

	Out.Color = float4(AmbientColor, S_MaterialDiffuse.a);
	Out.Color = saturate(Out.Color);
    
	return Out;
}

///////////////////////////////////////////////////////////////////////
// ピクセルシェーダ
///////////////////////////////////////////////////////////////////////
float4 PS(PS_INPUT S_PSInput, uniform bool S_useTexture, uniform bool S_useSubTexture, uniform bool S_useSphereMap, uniform bool S_useToon, uniform bool S_useSelfShadow) : SV_Target
{
	float4 Color = S_PSInput.Color;
	
	if (S_useTexture) {
		// テクスチャ適用
		Color *= ObjectTexture.Sample(BaseSampler, S_PSInput.Tex);
	}

	return Color;
}

///////////////////////////////////////////////////////////////////////
// オブジェクト描画用テクニック
///////////////////////////////////////////////////////////////////////
technique10 Tech01 < string MMDPass = ""object""; > {
    pass P0 {
		SetVertexShader(CompileShader(vs_5_0, VS(true, true, true, true, true)));
		SetPixelShader(CompileShader(ps_5_0, PS(true, true, true, true, true)));
	}
};
";
        //命令
        protected static string defaultCommandCode;
        /// <summary>
        /// Filled once by the static constructor and read by each instance, which passes
        /// item.Clone() of every entry to its command editor; the numbers in each range refer to
        /// lines of defaultCommandCode.
        /// </summary>
        protected static List<LineRange> defaultCommandRangeList;

        /// <summary>
        /// Runs once for the type before first use, so defaultCommandCode and
        /// defaultCommandRangeList are ready before any constructor reads them.
        /// </summary>
        static ObjectEffectForm()
        {
            // Each line that is exactly "---" ends a section and does not reach the editor text;
            // the closing marker after the last brace ends the seventh section, so seven markers
            // give seven ranges.
            string codestr = @"using System;
using System.Collections.Generic;
using EffectScript;
using SharpDX;

public class Script
{
    /// <summary>コンテキスト</summary>
    public IObjectContext Context { get; set; }

    /// <summary>カメラ</summary>
    public IScriptCamera Camera { get; set; }

    /// <summary>ライト</summary>
    public IScriptLight Light { get; set; }

    /// <summary>モデル</summary>
    public IScriptModel Model { get; set; }
    
---
    
---

    /// <summary>
    /// エフェクト描画時に実行される
    /// </summary>
    public void Process()
    {
---
        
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
            // Marker lines are dropped and not counted. Ranges hold one-based first and last lines
            // (a first line of 0 means the document start). This template has four property lines
            // and blank separators, giving ranges (0,19), (20,20), (21,26), (27,27), (28,34),
            // (35,36) and (37,38).
            using (StringReader sr = new StringReader(codestr))
            {
                // Counts kept lines only, so after n kept lines it holds n, the one-based number
                // of the last kept line.
                int currentline = 0;
                // First line of the section being collected; only the first section starts at 0.
                int startline = 0;
                while (sr.Peek() > -1)
                {
                    string line = sr.ReadLine();
                    // The match is exact, so a marker with leading spaces or trailing whitespace
                    // would be copied into the code as an ordinary line.
                    if (line == "---")
                    {
                        defaultCommandRangeList.Add(new LineRange(startline, currentline));
                        // The marker took no line, so the next section begins right after the line
                        // just closed; for example, after (20,20) comes 21.
                        startline = currentline + 1;
                    }
                    else
                    {
                        cmdcode.Append(line);
                        // Every kept line, the last included, is followed by a line break, so the
                        // text ends with a break after the final "}".
                        cmdcode.Append(Environment.NewLine);
                        currentline++;
                    }
                }
                defaultCommandCode = cmdcode.ToString();
            }

            // These indices are the ones SaveCore and LoadCore use for the three sections; adding
            // or removing a marker above one of them shifts every later index and breaks that
            // mapping.
            defaultCommandRangeList[1].Enable = false;//CommandDeclare
            defaultCommandRangeList[3].Enable = false;//RenderCommands
            defaultCommandRangeList[5].Enable = false;//CommandInitialize
            //最後に空行挿入
            defaultCommandRangeList[defaultCommandRangeList.Count - 1].End++;
        }

        #endregion


        #region メソッド

        /// <summary>
        /// オブジェクト用エフェクトフォーム
        /// </summary>
        public ObjectEffectForm(EffectText effecttext)
        {
            // The HLSL editor starts from the default object shader, which LoadCore replaces as a
            // whole when an effect is loaded.
            HlslEditor.Document.Text = ObjectEffectForm.defaultCode;

            // The text goes in before the ranges, since the range line numbers refer to this text.
            commandEditor.Document.Text = ObjectEffectForm.defaultCommandCode;
            foreach (var item in ObjectEffectForm.defaultCommandRangeList)
                commandEditor.AddReadOnlyRange(item.Clone());
            // With null, the template text and its ranges stay as built.
            if (effecttext != null)
            {
                this.LoadEffectFile(effecttext);
            }

            this.DefaultCarretOffset = 0;
        }

        /// <summary>
        /// Same sections as the scene form: the three command blocks, then the whole HLSL document.
        /// </summary>
        protected override void SaveCore(StreamWriter stream)
        {
            // Sections are written in declare, initialize, render order while the indices run 1,
            // 5, 3; LoadCore reads the same three indices back, so both must change together.
            this.SetRangeString(stream, this.commandEditor, 1, "CommandDeclare");
            this.SetRangeString(stream, this.commandEditor, 5, "CommandInitialize");
            this.SetRangeString(stream, this.commandEditor, 3, "RenderCommands");

            // The HLSL text is written as is between the Code tags, with no line break added after
            // the closing tag.
            stream.Write(@"<Code>" + this.HlslEditor.Document.Text + "</Code>");
        }

        /// <summary>
        /// Each EffectText property returns to the range it was saved from: CommandInitialize to 5,
        /// RenderCommands to 3, CommandDeclare to 1.
        /// </summary>
        protected override void LoadCore(EffectText effecttext)
        {
            // Last section first, so earlier sections keep their line positions.
            this.SetElement(this.commandEditor, 5, effecttext.CommandInitialize, true);
            this.SetElement(this.commandEditor, 3, effecttext.RenderCommands, true);
            this.SetElement(this.commandEditor, 1, effecttext.CommandDeclare, true);

            // The whole HLSL document, offsets 0 to Length, is removed and the saved Code is
            // inserted at offset 0, so nothing of the default shader stays; the removal is tagged
            // Uncategorized and the insertion Formatting.
            this.HlslEditor.Document.DeleteText(ActiproSoftware.SyntaxEditor.DocumentModificationType.Uncategorized, new ActiproSoftware.SyntaxEditor.TextRange(0, this.HlslEditor.Document.Length));
            this.HlslEditor.Document.InsertText(ActiproSoftware.SyntaxEditor.DocumentModificationType.Formatting, 0, effecttext.Code);
        }

        #endregion
    }
}
