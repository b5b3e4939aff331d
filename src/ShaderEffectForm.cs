/*
 * Builds an HLSL shader editor form from a template in which lines reading "---" split the code
 * into numbered segments. The static constructor strips those markers once and records each
 * segment as a LineRange in a static list shared by all forms. Each instance loads the stripped
 * text, registers a clone of every range with the editor, and adds toggle buttons for some
 * segments. Odd-numbered segments are the ones toggled, saved and loaded, while even-numbered ones
 * are the template text between them. The segment indexes in the button handlers, SaveCore and
 * LoadCore must stay in step with the marker order in the template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.IO;

using EffectScript;
using DevExpress.XtraEditors;

namespace CaltaZa
{
	class ShaderEffectForm : EditorForm
	{
		/// <summary>
		/// Template text with the marker lines removed, each kept line ending in
		/// Environment.NewLine; it is built once and shared by all instances.
		/// </summary>
		protected static string defaultCode;

		/// <summary>
		/// 選択不可箇所のインデックス
		/// </summary>
		protected static List<LineRange> defaultRangeList;

		/// <summary>
		/// Toggle buttons laid out in the header; each one's CheckedChanged calls SetSectionEnable
		/// with its segment index, and LoadCore sets each to the inverse of that segment's Enable
		/// flag.
		/// </summary>
		protected CheckButton worldMatrixCheckBox;
		protected CheckButton viewMatrixCheckBox;
		protected CheckButton projMatrixCheckBox;
		protected CheckButton vertexColorCheckBox;
		protected CheckButton blendStateCheckBox;
		protected CheckButton depthStateCheckBox;
		protected CheckButton rasterizerStateCheckBox;

		/// <summary>
		/// Runs once before first use, so every range index used elsewhere depends on the marker
		/// order in this template: segment 1 is the GetWorldMatrix body, 3 and 5 the view and
		/// projection bodies, 7 the sampler and texture declarations, 9 the SetVertexColor body, 11
		/// the middle of PS, 13 to 17 the three state blocks and 18 the technique.
		/// </summary>
		static ShaderEffectForm()
		{
			// ここにデフォルトのコードを指定
			string code =
@"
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
---
    return S_WorldMatrix;
---
}

float4x4 GetViewMatrix()
{
---
    return S_ViewMatrix;
---
}

float4x4 GetProjectionMatrix(float length)
{
---
	if (S_IsDynamicPerspective)
		return S_DynamicFov(S_ProjMatrix, length);
	else
		return S_ProjMatrix;
---
}

---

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

---
///
/// 頂点シェーダ内の、頂点色決定関数
///
PS_INPUT SetVertexColor(PS_INPUT S_VSInput, uniform bool S_useTexture, uniform bool S_useSubTexture, uniform bool S_useSphereMap, uniform bool S_useToon, uniform bool S_useSelfShadow)
{
---

	// ディフューズ色＋アンビエント色 計算
	float4 DiffuseColor = S_MaterialDiffuse * float4(S_LightAmbient, 1.0f);
	float3 AmbientColor = saturate(S_MaterialEmissive * S_LightAmbient + S_MaterialAmbient);

	S_VSInput.Color = float4(AmbientColor, S_MaterialDiffuse.a);

	if (!S_useToon) {
		S_VSInput.Color.rgb += max(0, dot(S_VSInput.Normal, -S_LightDirection)) * DiffuseColor.rgb;
	}
	S_VSInput.Color = saturate(S_VSInput.Color);
    
---
	return S_VSInput;
}

///////////////////////////////////////////////////////////////////////////////////////////////
// 頂点シェーダ
////////////////////////////////////////////////////////////////////////////////////////////////
PS_INPUT VS(VS_INPUT S_VSInput, uniform bool S_useTexture, uniform bool S_useSubTexture, uniform bool S_useSphereMap, uniform bool S_useToon, uniform bool S_useSelfShadow)
{
	PS_INPUT Out = (PS_INPUT)0;

	// 頂点法線
	Out.Normal = normalize(mul(S_VSInput.Normal, (float3x3)GetWorldMatrix()));
	// 座標
	Out.Pos = mul(S_VSInput.Pos, GetWorldMatrix());
	// テクスチャ座標
	Out.Tex = S_VSInput.Tex;
	Out.SubTex.xy = S_VSInput.AddUV1.xy;

	//位置を保存
	float4 Pos = float4(Out.Pos.xyz, 1.0);
	// カメラとの相対位置
	Out.Eye = S_CameraPosition - Out.Pos.xyz;

	float4x4 wvpmat = mul(GetWorldMatrix(), mul(GetViewMatrix(), GetProjectionMatrix(length(Out.Eye))));
	Out.Pos = mul(float4(Out.Pos.xyz, 1.0), wvpmat);

	if (S_useSphereMap) {
		// スフィアマップテクスチャ座標
		float3 NormalWV = mul(Out.Normal, (float3x3)GetViewMatrix());
		Out.SubTex.z = NormalWV.x * 0.5f + 0.5f;
		Out.SubTex.w = NormalWV.y * -0.5f + 0.5f;
	}
	//位置保存
	Out.Position = Out.Pos;

	//ピクセルシェーダに渡す色を決定
	Out = SetVertexColor(Out, S_useTexture, S_useSubTexture, S_useSphereMap, S_useToon, S_useSelfShadow);

	if (S_useSelfShadow)
	{
		// ライト視点によるワールドビュー射影変換
		Out.SSTex = mul(Pos, S_LightWorldViewProjMatrix);
	}
    
	return Out;
}

///////////////////////////////////////////////////////////////////////
// ピクセルシェーダ
///////////////////////////////////////////////////////////////////////
float4 PS(PS_INPUT S_PSInput, uniform bool S_useTexture, uniform bool S_useSubTexture, uniform bool S_useSphereMap, uniform bool S_useToon, uniform bool S_useSelfShadow) : SV_Target
{
	float4 Color = S_PSInput.Color;
	float3 ShadowColor = float3(1,1,1);
---
    
	float4 spherecolor = 1.0;
	float4 texColor = float4(1,1,1,1);
	float spalpha = 1.0;
    
	if (S_useTexture) {
		// テクスチャ適用
		texColor = ObjectTexture.Sample(BaseSampler, S_PSInput.Tex);
		float TextureAlpha = S_MultipleTextureColor.a + S_AddingTextureColor.a;
		texColor.rgb = (texColor.rgb * S_MultipleTextureColor.rgb + S_AddingTextureColor.rgb) * TextureAlpha + (1.0 - TextureAlpha);
	}
	Color.rgb *= texColor;
    
	if (S_useSphereMap) {
		// スフィアマップ適用
		spherecolor = ObjectSphereMap.Sample(BaseSampler, S_PSInput.SubTex.zw);
		spalpha = spherecolor.a;

		if (S_spadd)
		{
			spherecolor = lerp(0, spherecolor * S_MultipleSphereColor + S_AddingSphereColor, S_MultipleSphereColor.a + S_AddingSphereColor.a);
			Color.rgb += spherecolor.rgb;
		}
		else
		{
			spherecolor = lerp(1, spherecolor * S_MultipleSphereColor + S_AddingSphereColor, S_MultipleSphereColor.a + S_AddingSphereColor.a);
			Color.rgb *= spherecolor.rgb;
		}

		Color.a *= spalpha;
	}
    
	//陰影
	if (!S_useSelfShadow && S_useToon) {
		ShadowColor = float3(1, 1, 1);
		float LightNormal;
		float3 leapcolor = lerp(S_MaterialToon.rgb * S_ShadowDeepPlus, 1.0, 1.0 - S_ShadowDeepMinus);

		LightNormal = dot(S_PSInput.Normal, -S_LightDirection);
		ShadowColor *= lerp(leapcolor, float3(1, 1, 1), saturate(LightNormal * 16 + 0.5));
	}
    
	// スペキュラ適用
	float3 HalfVector;
	float3 Specular = 0;
    
	HalfVector = normalize(normalize(S_PSInput.Eye) + -S_LightDirection);
	Specular = pow(max(0, dot(HalfVector, normalize(S_PSInput.Normal))), S_SpecularPower) * (S_MaterialSpecular * S_LightSpecular);
    
	Color.rgb += Specular;
    
---
    //セルフシャドウ
	if (S_useSelfShadow)
	{
		//セルフシャドウ処理
        Color.rgb *= ShadowColor;
	}

	return Color;
}

BlendState S_BlendState
{
---
    
---
};

DepthStencilState S_DepthStencilState
{
---
    
---
};

RasterizerState S_RasterizerState
{
---
    
---
};

///////////////////////////////////////////////////////////////////////
// オブジェクト描画用テクニック
///////////////////////////////////////////////////////////////////////
technique10 Tech01 < string MMDPass = ""object""; > {
    pass P0 {
		SetBlendState(S_BlendState, float4(0.0f, 0.0f, 0.0f, 0.0f), 0xFFFFFFFF);
		SetDepthStencilState(S_DepthStencilState, 0);
		SetRasterizerState(S_RasterizerState);
		SetVertexShader(CompileShader(vs_5_0, VS(true, true, true, true, true)));
		SetHullShader(NULL);
		SetDomainShader(NULL);
		SetPixelShader(CompileShader(ps_5_0, PS(true, true, true, true, true)));
	}
}
---";
			// The marker count fixes the list size: 19 markers give ranges 0 through 18, and the
			// last range ends at the final marker.
			defaultRangeList = new List<LineRange>();
			StringBuilder stringBuilder = new StringBuilder();
			using (var sr = new StringReader(code)) {
				// index counts kept lines, so it is always the one-based number of the last line
				// copied; head is the one-based number of the first line of the current segment,
				// except for segment 0, which starts at 0.
				int index = 0;
				int head = 0;
				while (sr.Peek() > -1) {
					var line = sr.ReadLine();
					if (line == "---") {
						// End is the one-based number of the segment's last line. For two markers
						// around a single line, head = 5 and index = 5 give the range 5..5.
						defaultRangeList.Add(new LineRange(head, index));
						// The next kept line will be number index + 1, so that line begins the
						// next segment.
						head = index + 1;
						continue;
					}
					stringBuilder.Append(line);
					stringBuilder.Append(Environment.NewLine);
					index++;
				}

				defaultCode = stringBuilder.ToString();
			}
			// Segments 7 and 11 start with Enable cleared; they have no toggle button and are the
			// only two loaded with true in LoadCore.
			defaultRangeList[7].Enable = false;
			defaultRangeList[11].Enable = false;
			// Moves the final segment's End one line past the last kept line; SetOffset uses the
			// document length as EndOffset whenever End reaches the editor's line count.
			defaultRangeList[defaultRangeList.Count - 1].End++;
		}

		/// <summary>
		/// effecttext may be null, and then the template is shown as built by the static
		/// constructor.
		/// </summary>
		public ShaderEffectForm(EffectText effecttext)
		{
			// The header is 32 pixels high to hold the single row of buttons placed at y = margin.
			this.headerPanel.Height = 32;
			this.Edge = this.SelfShadow = true;
			this.commandButton.Enabled = false;
			this.HlslEditor.Document.Text = defaultCode;
			
			// Cloning keeps the shared static LineRange objects out of each editor, so one form's
			// range changes cannot reach other forms; Clone copies Start, End and Enable but not
			// the offsets.
			foreach (var range in defaultRangeList) {
				HlslEditor.AddReadOnlyRange(range.Clone());
			}

			// Buttons are placed left to right: each starts at the running x, and x then moves by
			// the button's width plus the 5-pixel margin.
			int margin = 5, x = margin;

			#region チェックボックス
			worldMatrixCheckBox = InitCheckBox("World Matrix", false);
			worldMatrixCheckBox.Location = new System.Drawing.Point(x, margin);
			x += worldMatrixCheckBox.Width + margin;
			// The index passed is the segment number, the same one SaveCore and LoadCore use for
			// this section.
			worldMatrixCheckBox.CheckedChanged += (o, e) => SetSectionEnable(1, (o as CheckButton).Checked);

			viewMatrixCheckBox = InitCheckBox("View Matrix", false);
			viewMatrixCheckBox.Location = new System.Drawing.Point(x, margin);
			x += viewMatrixCheckBox.Width + margin;
			viewMatrixCheckBox.CheckedChanged += (o, e) => SetSectionEnable(3, (o as CheckButton).Checked);

			projMatrixCheckBox = InitCheckBox("Proj Matrix", false);
			projMatrixCheckBox.Location = new System.Drawing.Point(x, margin);
			x += projMatrixCheckBox.Width + margin;
			projMatrixCheckBox.CheckedChanged += (o, e) => SetSectionEnable(5, (o as CheckButton).Checked);

			vertexColorCheckBox = InitCheckBox("Vertex Color", false);
			vertexColorCheckBox.Location = new System.Drawing.Point(x, margin);
			x += vertexColorCheckBox.Width + margin;
			vertexColorCheckBox.CheckedChanged += (o, e) => SetSectionEnable(9, (o as CheckButton).Checked);

			blendStateCheckBox = InitCheckBox("Blend State", false);
			blendStateCheckBox.Location = new System.Drawing.Point(x, margin);
			x += blendStateCheckBox.Width + margin;
			blendStateCheckBox.CheckedChanged += (o, e) => SetSectionEnable(13, (o as CheckButton).Checked);

			depthStateCheckBox = InitCheckBox("DepthStencil State", false);
			depthStateCheckBox.Location = new System.Drawing.Point(x, margin);
			x += depthStateCheckBox.Width + margin;
			depthStateCheckBox.CheckedChanged += (o, e) => SetSectionEnable(15, (o as CheckButton).Checked);

			rasterizerStateCheckBox = InitCheckBox("Rasterizer State", false);
			rasterizerStateCheckBox.Location = new System.Drawing.Point(x, margin);
			x += rasterizerStateCheckBox.Width + margin;
			rasterizerStateCheckBox.CheckedChanged += (o, e) => SetSectionEnable(17, (o as CheckButton).Checked);
			#endregion

			// Loading replaces segment text, which can shift line positions, so range 11's offsets
			// are computed only after it.
			if (effecttext != null)
				this.LoadEffectFile(effecttext);
			HlslEditor.RangeList[11].SetOffset(HlslEditor);
			// The caret starts at the beginning of the Code segment inside PS.
			DefaultCarretOffset = HlslEditor.RangeList[11].StartOffset;
		}
		public override string EffectTypeDisplayName
		{
			get { return Properties.Resources.ModelShaderTypeName; }
		}
		public override string EffectTypeName
		{
			// A fixed type name string; the display name comes from the application's resources
			// instead.
			get { return "PixelShader"; }
		}
		/// <summary>
		/// Writes the two flags as tagged lines, then each odd segment under a tag name, using the
		/// same index order that LoadCore reads back; segments 7 and 11 are saved as Declare and
		/// Code.
		/// </summary>
		protected override void SaveCore(StreamWriter stream)
		{
			stream.WriteLine("<DrawEdge>" + Edge.ToString() + "</DrawEdge>");
			stream.WriteLine("<DrawSelfShadow>" + SelfShadow.ToString() + "</DrawSelfShadow>");
			SetRangeString(stream, HlslEditor, 1, "WorldMatrix");
			SetRangeString(stream, HlslEditor, 3, "ViewMatrix");
			SetRangeString(stream, HlslEditor, 5, "ProjectionMatrix");
			SetRangeString(stream, HlslEditor, 7, "Declare");
			SetRangeString(stream, HlslEditor, 9, "VertexColor");
			SetRangeString(stream, HlslEditor, 11, "Code");
			SetRangeString(stream, HlslEditor, 13, "BlendState");
			SetRangeString(stream, HlslEditor, 15, "DepthStencilState");
			SetRangeString(stream, HlslEditor, 17, "RasterizerState");
		}

		protected override void LoadCore(EffectText effecttext)
		{
			// Segments are filled in the same order SaveCore writes them; only Declare and Code
			// pass true.
			SetElement(HlslEditor, 1, effecttext.WorldMatrix, false);
			SetElement(HlslEditor, 3, effecttext.ViewMatrix, false);
			SetElement(HlslEditor, 5, effecttext.ProjMatrix, false);
			SetElement(HlslEditor, 7, effecttext.Declare, true);
			SetElement(HlslEditor, 9, effecttext.VertexColor, false);
			SetElement(HlslEditor, 11, effecttext.Code, true);
			SetElement(HlslEditor, 13, effecttext.BlendState, false);
			SetElement(HlslEditor, 15, effecttext.DepthStencilState, false);
			SetElement(HlslEditor, 17, effecttext.RasterizerState, false);
			// The buttons are set only after all segments are loaded, each to the inverse of its
			// segment's Enable flag, so a checked button matches a range whose Enable is false.
			this.worldMatrixCheckBox.Checked = !HlslEditor.RangeList[1].Enable;
			this.viewMatrixCheckBox.Checked = !HlslEditor.RangeList[3].Enable;
			this.projMatrixCheckBox.Checked = !HlslEditor.RangeList[5].Enable;
			this.vertexColorCheckBox.Checked = !HlslEditor.RangeList[9].Enable;
			this.blendStateCheckBox.Checked = !HlslEditor.RangeList[13].Enable;
			this.depthStateCheckBox.Checked = !HlslEditor.RangeList[15].Enable;
			this.rasterizerStateCheckBox.Checked = !HlslEditor.RangeList[17].Enable;
		}
	}

	/// <summary>
	/// データ取得クラス
	/// </summary>
	class ReferenceData
	{
		/// <summary>
		/// Pairs a text with a start and an end offset; the constructor just stores the three
		/// values it is given.
		/// </summary>
		public string Text;
		public int StartOffset;
		public int EndOffset;
		public ReferenceData(string _text, int _start, int _end)
		{
			Text = _text;
			StartOffset = _start;
			EndOffset = _end;
		}
	}


}
