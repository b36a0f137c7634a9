/*
 * Holds the shader property names that can be changed on the idol materials, plus one static
 * setter per property. Each setter first asks the material whether it has that property and writes
 * the value only when it does, so one call can be made on every material of a model and materials
 * without the property are left unchanged. The class keeps no state; a null material throws on the
 * HasProperty call.
 */
using UnityEngine;

/*
//----------------------------------------------------------------------------
//　IdolShaderSetter.cs
//　・アイドルシェーダーを使用した際の、変更箇所のキーワードを格納しておくクラス
//
//----------------------------------------------------------------------------
*/

/*====================================================================
・var public IdolShaderSetter
--------------------------------------------
　機能説明	トゥーン影パスの設定をある程度固定化するクラス	
--------------------------------------------
====================================================================*/
public class IdolShaderSetter {

	// 肌の色のキーワード
	public const string KEYWORD_SKINCOLOR = "_SkinColor";

	// 単独で光源情報を変化させるか
	public const string KEYWORD_USE_INDIVIDUAL_LIGHT = "_UseIndividualLight";

	// 単独で光源情報を変化させる場合の色
	public const string KEYWORD_INDIVIDUAL_LIGHT_COLOR = "_IndividualLightColor";

	// スフィアマッピングの色キーワード
	public const string KEYWORD_SPHERE_MAP_COLOR = "_SphereMapColor";

	// スフィアマッピングのパワーキーワード
	public const string KEYWORD_SPHERE_MAP_POWER = "_SphereMappingPower";

	// エミッションの発光色キーワード
	public const string KEYWORD_EMISSION_COLOR = "_ClothesEmissionColor";

	// エミッションの発光力キーワード
	public const string KEYWORD_EMISSION_POWER = "_ClothesEmissionPower";



	/*====================================================================
	・void SetSkinColor()
	--------------------------------------------
	　機能説明	肌の色を設定する
	　Parameter	対象マテリアル、肌の色
	　Return	なし
	====================================================================*/
	public static void SetSkinColor(Material material, Color skin_color) {

		// The HasProperty guard lets this run on any material: materials whose shader has no skin
		// colour property are silently skipped.
		if(material.HasProperty(KEYWORD_SKINCOLOR)) {
			material.SetColor(KEYWORD_SKINCOLOR, skin_color);
		}
	}

	/*====================================================================
	・void SetUseIndividualLight()
	--------------------------------------------
	　機能説明	単独光源を使用するかを設定
	　Parameter	対象マテリアル、状態(0:しない、1:する)
	　Return	なし
	====================================================================*/
	public static void SetUseIndividualLight(Material material, float status) {

		// The flag is written as a float, and per the header 0 turns the individual light off and
		// 1 turns it on; other values pass through unchecked.
		if(material.HasProperty(KEYWORD_USE_INDIVIDUAL_LIGHT)) {
			material.SetFloat(KEYWORD_USE_INDIVIDUAL_LIGHT, status);
		}
	}

	/*====================================================================
	・void SetIndividualLightColor()
	--------------------------------------------
	　機能説明	単独光源の色を設定する
	　Parameter	対象マテリアル、光源の色
	　Return	なし
	====================================================================*/
	public static void SetIndividualLightColor(Material material, Color light_color) {

		// The colour is written whatever the individual light flag is, so it can be set ahead of
		// switching the flag on.
		if(material.HasProperty(KEYWORD_INDIVIDUAL_LIGHT_COLOR)) {
			material.SetColor(KEYWORD_INDIVIDUAL_LIGHT_COLOR, light_color);
		}
	}

	/*====================================================================
	・void SetSphereMapColor()
	--------------------------------------------
	　機能説明	スフィアマッピングの色を設定する
	　Parameter	対象マテリアル、スフィアマッピング色
	　Return	なし
	====================================================================*/
	public static void SetSphereMapColor(Material material, Color sphere_map_color) {

		// Skipped when the material's shader has no sphere map colour property, so it is safe to
		// call across mixed materials.
		if(material.HasProperty(KEYWORD_SPHERE_MAP_COLOR)) {
			material.SetColor(KEYWORD_SPHERE_MAP_COLOR, sphere_map_color);
		}
	}

	/*====================================================================
	・void SetSphereMapPower()
	--------------------------------------------
	　機能説明	スフィアマッピングの影響力を設定する
	　Parameter	対象マテリアル、スフィアマッピングの影響力
	　Return	なし
	====================================================================*/
	public static void SetSphereMapPower(Material material, float power) {

		// Sets the sphere mapping strength as a raw float with no clamping; the range it should
		// take is whatever the shader expects.
		if(material.HasProperty(KEYWORD_SPHERE_MAP_POWER)) {
			material.SetFloat(KEYWORD_SPHERE_MAP_POWER, power);
		}
	}

	/*====================================================================
	・void SetEmissionColor()
	--------------------------------------------
	　機能説明	エミッションの色を設定する
	　Parameter	対象マテリアル、エミッションの色
	　Return	なし
	====================================================================*/
	public static void SetEmissionColor(Material material, Color emission_color) {

		// Writes the clothes emission colour only on materials that declare it, leaving every
		// other material of the model untouched.
		if(material.HasProperty(KEYWORD_EMISSION_COLOR)) {
			material.SetColor(KEYWORD_EMISSION_COLOR, emission_color);
		}
	}

	/*====================================================================
	・void SetEmissionPower()
	--------------------------------------------
	　機能説明	エミッションの発光力を設定する
	　Parameter	対象マテリアル、エミッション発光力
	　Return	なし
	====================================================================*/
	public static void SetEmissionPower(Material material, float emission_power) {

		// Emission strength is passed through unchanged, and materials without the property ignore
		// the call.
		if(material.HasProperty(KEYWORD_EMISSION_POWER)) {
			material.SetFloat(KEYWORD_EMISSION_POWER, emission_power);
		}
	}

}
