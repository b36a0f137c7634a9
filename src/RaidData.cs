/*
 * Holds one raid boss record filled from a LitJson object. setData reads each scalar key by a
 * direct int cast or through JsonDataConverter, and builds the skill, ability and drop arrays as
 * ItemData elements, each filled by its own setData. dataCheck is cleared at the start and set
 * only after every field is read, so GetDataCheck reports whether the last setData call ran to
 * completion.
 */
using UnityEngine;
using LitJson;

//-----------------------------------------------------------
// <summary>
// レイドに関するデータを保持するクラス
// </summary>
//-----------------------------------------------------------
public class RaidData {
    //=============================
    // メンバ変数
    //=============================
    public int			rdRt;			//!< チャレンジレベル
	public long 		rdRi;			//!< レイドボスID
	public int			rdRc;			//!< カウント
	public int 			rdRsf;			//!< ウェイポイントID
	public string		rdRn;			//!< レイドボスの名前
	public int			rdRlv;			//!< レベル
	public int			rdRcs;			//!< シリアル
	public int			rdRcvi;			//!< 天候ID
	public string		rdRw;			//!< 天候
	public int 			rdRmhp;			//!< HP上限
	public int 			rdRhp;			//!< 今のHP
	public string		rdRet;			//!< エレメントタイプ
	public int			rdRbl;			//!< やられフラグ
	public int			rdEp;			//!< 敵番号
	public int			rdEsp;			//!< sp
	public ItemData[] 	rdErrl;			//!< スキル一覧
	public ItemData[,]	rdErrls;		//!< アビリティ一覧
	public int			rdEsf;			//!< 次のターンにダメージが発生するか
	public ItemData[] 	rdRdr;			//!< ドロップ情報
	
	private bool 		dataCheck;		//!< データのチェック用


	//============================================================
	// <summary>初期化</summary>
	//============================================================
	public RaidData() {}

	
	//============================================================
	// <summary>データのセット</summary>
	//============================================================
	public void setData( JsonData data ) {
        // Cleared first so that a null argument, or a read that throws, leaves the check false;
        // fields assigned before a throw keep their new values.
        dataCheck = false;

		// A null argument leaves every field as it was before the call.
		if( data == null){ return; }
        
		rdRt		= (int)data["rdRt"];
		rdRi		= JsonDataConverter.ComvertLong( data["rdRi"] );
		rdRc		= (int)data["rdRc"];
		rdRsf		= (int)data["rdRsf"];
		rdRn		= JsonDataConverter.ComvertString( data["rdRn"] );
		rdRlv		= (int)data["rdRlv"];
		rdRcs		= (int)data["rdRcs"];
		rdRcvi		= (int)data["rdRcvi"];
		rdRw		= JsonDataConverter.ComvertString( data["rdRw"] );
		rdRmhp		= (int)data["rdRmhp"];
		rdRhp		= (int)data["rdRhp"];
		rdRet		= JsonDataConverter.ComvertString( data["rdRet"] );
        rdRbl       = (int)data["rdRbl"];
        // 敵関係
		rdEp		= (int)data["rdEp"];
		rdEsp		= (int)data["rdEsp"];
		// スキル一覧
		if( data["rdErrl"] != null ) {
			// Length follows the JSON array's Count, so an empty JSON array gives a zero-length
			// array, unlike the null stored when the key's value is null.
			rdErrl = new ItemData[ data["rdErrl"].Count ];
			for( int i=0; i<rdErrl.Length; i++ ) {
				rdErrl[i] = new ItemData();
				rdErrl[i].setData( data["rdErrl"][i] );
			}
		}
		else {
			rdErrl = null;
		}

		// アビリティ一覧
		if( data["rdErrls"] != null ) {
			// The column count comes from row 0 only, so the grid is the row count by the width of
			// row 0; for example, two rows of three entries give a 2 by 3 array.
			rdErrls = new ItemData[ data["rdErrls"].Count, data["rdErrls"][0].Count ];
			for( int i=0; i<data["rdErrls"].Count; i++ ) {
				for( int j=0; j<data["rdErrls"][0].Count; j++ ) {		
					rdErrls[i,j] = null;
					// Null JSON entries stay null cells rather than empty ItemData objects.
					if( data["rdErrls"][i][j] != null ){
						rdErrls[i,j] = new ItemData();
						rdErrls[i,j].setData( data["rdErrls"][i][j] );
					}
				}
			}
		}
		else {
			rdErrls = null;
		}
        // 敵スキルデータ
		rdEsf	= (int)data["rdEsf"];
		// ドロップ
		if( data["rdRdr"] != null ) {
			rdRdr = new ItemData[ data["rdRdr"].Count ];
			for( int i=0; i<rdRdr.Length; i++ ) {
				rdRdr[i] = new ItemData();
				rdRdr[i].setData( data["rdRdr"][i] );
			}
		}
		else {
			rdRdr = null;
		}

        dataCheck = true;
	}

    //============================================================
    // <summary>データの状態を返す</summary>
    //============================================================
    public bool GetDataCheck() {
        // True only when the most recent setData call reached its last line.
        return dataCheck;
    }
}
