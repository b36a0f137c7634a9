/*
 * Loads a TextAsset from Resources by putting TEXT_ASSET_FOLDER in front of the given path; for
 * example, 'quest' becomes 'TextAsset/quest'.
 */
using UnityEngine;

/**
 * テキストファイル(csv)を読み込むクラス.
 */
public class TextFileReader : MonoBehaviour {

	// テキストファイル（csv）のまとめてるフォルダのパス
	public string	TEXT_ASSET_FOLDER	=	"TextAsset/";

	//---------------------------------------------------------

	/**
	 * ファイルパスからテキストを読み込み.
	 * 
	 * @param file_pass ファイルパス.
	 */
	public TextAsset ReadText(string file_pass) {
		TextAsset text_asset;

		// A missing file gives null. The cast throws if the loaded object is not a TextAsset.
		text_asset	= (TextAsset) Resources.Load(TEXT_ASSET_FOLDER + file_pass);

		return text_asset;
	}
}
