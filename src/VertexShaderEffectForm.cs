/*
 * Provides the editor form for vertex-shader effects, built on a fixed HLSL template in which the
 * user edits the middle section. The static constructor splits the template at lines reading ---,
 * storing the text without those markers in defaultCode and one LineRange per marker in
 * defaultRangeList. Each instance loads that text, adds cloned read-only ranges, optionally loads
 * an effect, and puts the caret at the start of range 1. Saving and loading both work on range
 * index 1 under the name Code, so that section is the one exchanged with the effect text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

using ActiproSoftware.SyntaxEditor;

using EffectScript;

namespace CaltaZa
{
    class VertexShaderEffectForm : EditorForm
    {
        /// <summary>初期表示テキスト</summary>
        protected static string defaultCode;

        /// <summary>
        /// One entry per --- marker in basecode, in order; index 1 is the vertex-shader section and
        /// the only one with Enable cleared. The list is static and shared by all forms, so
        /// instances work on clones.
        /// </summary>
        protected static List<LineRange> defaultRangeList;

        /// <param name="effecttext">読み込むエフェクトファイル</param>
        public VertexShaderEffectForm(EffectText effecttext)
        {
            this.headerPanel.Visible = false;
            this.commandButton.Enabled = false;

            // The ranges are line numbers within defaultCode, so the template text must be in
            // place before they are added.
            this.HlslEditor.Document.Text = defaultCode;
            foreach (LineRange range in defaultRangeList)
            {
                // Clone gives this editor its own range objects; adding the shared static
                // instances would tie every open form to the same objects.
                this.HlslEditor.AddReadOnlyRange(range.Clone());
            }

            if (effecttext != null)
            {
                this.LoadEffectFile(effecttext);
            }

            // SetOffset runs with this editor after any load, and the StartOffset it leaves on
            // range 1 becomes the caret position, so a new or loaded form opens at the start of
            // the vertex-shader section.
            VertexShaderEffectForm.defaultRangeList[1].SetOffset(this.HlslEditor);
            this.DefaultCarretOffset = VertexShaderEffectForm.defaultRangeList[1].StartOffset;
        }

        public override string EffectTypeDisplayName
        {
            // The display name comes from resources, while EffectTypeName below stays a fixed
            // identifier.
            get{return Properties.Resources.VertexShaderTypeName;}
        }

        public override string EffectTypeName
        {
            get { return "VertexShader"; }
        }

        protected override void SaveCore(StreamWriter stream)
        {
            // Hands range index 1 to SetRangeString under the key Code, the same index that
            // LoadCore fills from effecttext.Code.
            this.SetRangeString(stream, this.HlslEditor, 1, "Code");
        }

        protected override void LoadCore(EffectText effecttext)
        {
            // Puts effecttext.Code into range index 1 rather than into the whole document, the
            // counterpart of SaveCore.
            this.SetElement(this.HlslEditor, 1, effecttext.Code, true);
        }
        
        /// <summary>
        /// staticコンストラクタ
        /// </summary>
        static VertexShaderEffectForm()
        {
            // HLSL template in three sections, each closed by a line of ---: shared declarations
            // and helpers, then the vertex shaders with the macros naming them, then a stub PS and
            // the object, edge and shadow techniques. The techniques compile VERTEXSHADERNAME,
            // EDGE_VERTEXSHADERNAME and GROUNDSHADOW_VERTEXSHADERNAME, so the middle section must
            // keep defining those macros. Doubled quotes are the verbatim-string escape and reach
            // HLSL as one quote each, as in MMDPass = "object".
            string basecode = @"
#define MIKUMIKUMOVING2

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

float4x4 GetWorldMatrix()
{
    return S_WorldMatrix;
}

float4x4 GetViewMatrix()
{
    return S_ViewMatrix;
}

float4x4 GetProjectionMatrix(float length)
{
	if (S_IsDynamicPerspective)
		return S_DynamicFov(S_ProjMatrix, length);
	else
		return S_ProjMatrix;
}

// サンプラ
SamplerState BaseSampler
{
	Filter = MIN_MAG_MIP_LINEAR;
	AddressU = Wrap;
	AddressV = Wrap;
};

// オブジェクトのテクスチャ
Texture2D ObjectTexture			: MATERIALTEXTURE;

// スフィアマップのテクスチャ
Texture2D ObjectSphereMap		: MATERIALSPHEREMAP;

////////////////////////////////////////////////////////////////////////////////////////////////
// 頂点シェーダ内の、頂点色決定関数
////////////////////////////////////////////////////////////////////////////////////////////////
PS_INPUT SetVertexColor(PS_INPUT S_VSInput, uniform bool S_useTexture, uniform bool S_useSubTexture, uniform bool S_useSphereMap, uniform bool S_useToon, uniform bool S_useSelfShadow)
{
	// ディフューズ色＋アンビエント色 計算
	float4 DiffuseColor = S_MaterialDiffuse * float4(S_LightAmbient, 1.0f);
	float3 AmbientColor = saturate(S_MaterialEmissive * S_LightAmbient + S_MaterialAmbient);

	S_VSInput.Color = float4(AmbientColor, S_MaterialDiffuse.a);

	if (!S_useToon) {
		S_VSInput.Color.rgb += max(0, dot(S_VSInput.Normal, -S_LightDirection)) * DiffuseColor.rgb;
	}
	S_VSInput.Color = saturate(S_VSInput.Color);
    
	return S_VSInput;
}

////////////////////////////////////////////////////////////////////////////////////////////////
// 輪郭描画
////////////////////////////////////////////////////////////////////////////////////////////////
float4 Edge_PS() : SV_Target
{
	// 輪郭色で塗りつぶし
	return float4(S_EdgeColor.rgb, S_EdgeColor.a * S_MaterialDiffuse.a);
}

////////////////////////////////////////////////////////////////////////////////////////////////
// 地面影描画
////////////////////////////////////////////////////////////////////////////////////////////////
float4 GroundShadow_PS() : SV_Target
{
	// 塗りつぶし
	float color = 1.0f - S_ShadowDeep;
	return float4(color, color, color, S_ShadowDeep);
}

///////////////////////////////////////////////////////////////////////////////////////////////
// 頂点シェーダ
////////////////////////////////////////////////////////////////////////////////////////////////
---
#define VERTEXSHADERNAME VS
#define GEOMETRYSHADERNAME NULL
#define HULLSHADERNAME NULL
#define DOMAINSHADERNAME NULL

#define EDGE_VERTEXSHADERNAME Edge_VS()
#define GROUNDSHADOW_VERTEXSHADERNAME GroundShadow_VS()

//頂点シェーダ
PS_INPUT VS(VS_INPUT S_VSInput, uniform bool S_useTexture, uniform bool S_useSubTexture, uniform bool S_useSphereMap, uniform bool S_useToon, uniform bool S_useSelfShadow)
{
	PS_INPUT Out = (PS_INPUT)0;

	// 頂点法線
	Out.Normal = normalize(mul(S_VSInput.Normal, (float3x3)GetWorldMatrix()));
	// テクスチャ座標
	Out.Tex = S_VSInput.Tex;
	Out.SubTex.xy = S_VSInput.AddUV1.xy;

	//位置を保存
	float4 Pos = mul(S_VSInput.Pos, GetWorldMatrix());
	// カメラとの相対位置
	Out.Eye = S_CameraPosition - Pos.xyz;

	float4x4 vpmat = mul(GetViewMatrix(), GetProjectionMatrix(length(Out.Eye)));
	Out.Pos = mul(float4(Pos.xyz, 1.0), vpmat);

	if (S_useSphereMap) {
		// スフィアマップテクスチャ座標
		float3 NormalWV = mul(Out.Normal, (float3x3)GetViewMatrix());
		Out.SubTex.z = NormalWV.x * 0.5f + 0.5f;
		Out.SubTex.w = NormalWV.y * -0.5f + 0.5f;
	}
	//位置保存
	Out.Position = Out.Pos;

	if (S_useSelfShadow)
	{
		// ライト視点によるワールドビュー射影変換
		Out.SSTex = mul(Pos, S_LightWorldViewProjMatrix);
	}
	
	//ピクセルシェーダに渡す色を決定
	Out = SetVertexColor(Out, S_useTexture, S_useSubTexture, S_useSphereMap, S_useToon, S_useSelfShadow);

	return Out;
}

// エッジ用頂点シェーダ
float4 Edge_VS(VS_INPUT S_VSInput) : SV_POSITION
{
	//座標
	float4 position = S_VSInput.Pos;
	position = position + float4(S_VSInput.Normal, 0) * S_VSInput.EdgeWeight * S_EdgeWidth * distance(position.xyz, S_CameraPosition);

	position = mul(float4(position.xyz, 1.0f), GetWorldMatrix());

	// カメラとの相対位置
	float3 eye = S_CameraPosition - position.xyz;
	float4x4 wvpmat = mul(GetViewMatrix(), GetProjectionMatrix(length(eye)));
	position = mul(float4(position.xyz, 1.0), wvpmat);

	return position;
}
//地面影用
float4 GroundShadow_VS(VS_INPUT S_VSInput) : SV_POSITION
{
	//座標
	return mul(S_VSInput.Pos, S_WorldViewProjMatrix);
}
---
///////////////////////////////////////////////////////////////////////
// ピクセルシェーダ
///////////////////////////////////////////////////////////////////////
float4 PS(PS_INPUT S_PSInput, uniform bool S_useTexture, uniform bool S_useSubTexture, uniform bool S_useSphereMap, uniform bool S_useToon, uniform bool S_useSelfShadow) : SV_Target
{
    //ピクセルシェーダ処理
	return 0;
}

///////////////////////////////////////////////////////////////////////
// オブジェクト描画用テクニック
///////////////////////////////////////////////////////////////////////
technique10 Tech01 < string MMDPass = ""object""; > {
    pass P0 {
		SetVertexShader(CompileShader(vs_5_0, VERTEXSHADERNAME(true, true, true, true, true)));
        SetGeometryShader(GEOMETRYSHADERNAME);
		SetHullShader(HULLSHADERNAME);
		SetDomainShader(DOMAINSHADERNAME);
		SetPixelShader(CompileShader(ps_5_0, PS(true, true, true, true, true)));
	}
}
technique10 Render64< string MMDPass = ""edge""; >
{
	//エッジ描画
	pass P0 {
        SetVertexShader(CompileShader(vs_4_0, EDGE_VERTEXSHADERNAME));
        SetHullShader(NULL);
        SetDomainShader(NULL);
        SetPixelShader(CompileShader(ps_4_0, Edge_PS()));
    }
}
technique10 Render65 < string MMDPass = ""shadow""; >
{
    //地面影描画
    pass P0 {
        SetVertexShader(CompileShader(vs_4_0, GROUNDSHADOW_VERTEXSHADERNAME));
        SetHullShader(NULL);
        SetDomainShader(NULL);
        SetPixelShader(CompileShader(ps_4_0, GroundShadow_PS()));
    }
}
---";

            VertexShaderEffectForm.defaultRangeList = new List<LineRange>();

            // Collects every line except the markers, so defaultCode carries no --- lines.
            StringBuilder sb = new StringBuilder();
            using(StringReader reader = new StringReader(basecode))
            {
                // line counts the lines kept so far, which is the index in defaultCode of the next
                // kept line; start holds the first value for the next range.
                int line = 0;
                int start = 0;

                // Peek returns -1 only at the end of the string, so every line is read, including
                // the empty first line that follows the opening quote.
                while (reader.Peek() > -1)
                {
                    string lineText = reader.ReadLine();
                    // A marker must match the whole line exactly; leading or trailing spaces would
                    // keep it as template text.
                    if (lineText == "---")
                    {
                        // Example: if the first section holds N kept lines, this adds LineRange(0,
                        // N) and sets start to N + 1; the marker line itself never advances line.
                        VertexShaderEffectForm.defaultRangeList.Add(new LineRange(start, line));
                        start = line + 1;
                    }
                    else
                    {
                        // ReadLine drops the line break, so one is added back as
                        // Environment.NewLine, whatever break the source string used.
                        sb.Append(lineText);
                        sb.Append(System.Environment.NewLine);
                        line++;
                    }
                }

                // defaultCode thus starts with an empty line and ends with a line break.
                VertexShaderEffectForm.defaultCode = sb.ToString();
            }

            // Index 1 is the middle, vertex-shader section; clearing Enable on it is what sets it
            // apart from the surrounding template ranges.
            VertexShaderEffectForm.defaultRangeList[1].Enable = false;
            // Raises the last range's End one above the kept-line total the loop recorded;
            // defaultCode ends with a line break, leaving an empty line after the final section.
            VertexShaderEffectForm.defaultRangeList[VertexShaderEffectForm.defaultRangeList.Count - 1].End++;
        }
    }

}
