/*
 * Sends JSON-RPC-style POST requests to the game server and turns each reply into UI actions. A
 * subclass fills its request object, serializes it to JSON and calls connect. connect saves the
 * arguments for a later resend, blocks touch, may play a loading animation, builds the body and
 * sends it through BestHTTP, or hands it to the page on the web path. Replies arrive at connectEnd
 * or connectEndJs. Both store the parsed "result" in resultData and call DataCheck, which runs the
 * caller's callback when state is "0"; otherwise it shows dialogs, logs in again or changes scene.
 * GetLoadState lets callers poll progress as an int.
 */
using UnityEngine;
using LitJson;
using BestHTTP;
using System;
using System.Text;

/// <summary>
/// サーバーへの基本通信クラス
/// </summary>
public class BaseConnect : MonoBehaviour {

    //コールバック受け取り
    private onComplete m_callback;
    //通信の結果
    private JsonData jsonData;
    //通信結果のリザルトのみ
    public JsonData resultData;

    //ロード中の＊＊＊
    private int m_loadState = (int)LOAD_STATE.NON;
    //通信アニメーションオブジェクト
    private GameObject m_loadAnimeObj;
    //リコネクトの為のメソッドの保存
    private string m_methodName;
    //リコネクトの為のpackageの保存
    private string m_package;
    //リコネクトの為のパラメーターの保存
    private string m_paramStr;
    //ローディング演出の有りフラグ
    private bool m_loadingFlg;
    //自動再ログイン用の通信
    private loginSessionMethodConnect settion;
    /// <summary>
    /// Byte sum of the last parameter string, the same value that is sent as the request id.
    /// </summary>
    private int m_checkSum;
    /// <summary>
    /// Selects the BestHTTP branch or the page JavaScript branch in connect; it starts as UNITY.
    /// </summary>
    private CONNECT_TYPE m_connectType = CONNECT_TYPE.UNITY;

    /// <summary>
    /// 初期化
    /// </summary>
    void Start () {
        // If nothing exists at this path, m_loadAnimeObj stays null, and connect and DataCheck
        // then skip every loading-animation call.
        if (GameObject.Find("UICamera/Anchor/Connecting") != null) {
            m_loadAnimeObj = GameObject.Find("UICamera/Anchor/Connecting");
            m_loadAnimeObj.transform.localPosition = new Vector3(0, 0, -100);
        }
    }

    /// <summary>
    /// 通信の開始
    /// </summary>
    /// <param name="package"></param>
    /// <param name="methodName">メソッド名</param>
    /// <param name="paramStr">パラメーター</param>
    /// <param name="callback">コールバック</param>
    protected void connect(string methodName, string package, string paramStr, onComplete callback, bool loadingFlg)
    {
        //リコネクト用にパラメーターを保存
        m_methodName = methodName;
        // These saved values let Reconnect resend the same request; SettionConnect rewrites
        // m_paramStr before resending.
        m_package = package;
        m_paramStr = paramStr;
        m_loadingFlg = loadingFlg;
        //通信中、タッチを無効にする
        SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dUIManagerTouchEnable(false);
        //ローディングを有効にする
        if (m_loadAnimeObj != null && loadingFlg)
        {
            // Plays only when the caller asked for loading and Start found the object; DataCheck
            // plays ConnectingOff_AN to hide it.
            m_loadAnimeObj.GetComponent<Animator>().Play("Connecting_AN");
        }
        Debug.Log("connect = " + gameObject.name);
		//通信の状態を変更
		m_loadState = (int)LOAD_STATE.LOAD;
		//文字列をUTF8エンコードを行い、バイト配列を作成
		byte[] strSrc = Encoding.UTF8.GetBytes(paramStr);
		// A plain byte sum used as the id. For paramStr {} the bytes are 123 and 125, so checkSum
		// is 248. In C#'s default unchecked context, a sum past int.MaxValue wraps to a negative
		// id.
		int checkSum = 0;
		for (int index = 0; index < strSrc.Length; index++) {
			checkSum += strSrc[index];
		}
		// The checksum also becomes the id in the body built next. There paramStr, already a JSON
		// object from the subclass, is inserted unescaped into a one-element params array.
		m_checkSum = checkSum;
        //送信のメソッドを作成
		string sendmethod = "{\"method\":\"" + methodName + "\",\"params\":[" + paramStr + "],\"id\":" + checkSum + "}";
		//コールバックの保存
		m_callback = callback;
		Debug.Log("method = " + methodName);
		//通信の開始
		string sendUrl = "http://203.0.113.4/iigp-server/" + package + "/rpc.json";
		// DEBUG_TYPE 1 to 4 each pick a host. Any other value keeps the default assigned above,
		// which is the same URL as case 1.
		if(GlobalManager.DEBUG_TYPE == 1 ) {
			//ゲーム本番サーバー
			sendUrl = "http://203.0.113.4/iigp-server/" + package + "/rpc.json";
		} else if(GlobalManager.DEBUG_TYPE == 2) {
			//ゲーム開発サーバー
			sendUrl = "http://dev.game-app.example/iigp-server-dev/" + package + "/rpc.json";
		} else if(GlobalManager.DEBUG_TYPE == 3) {
			//ログ本番サーバー
			sendUrl = "http://web.game-app.example/iigp-server/" + package + "/rpc.json";
		} else if(GlobalManager.DEBUG_TYPE == 4) {
			//ログ開発サーバー
			sendUrl = "http://dev.game-app.example/iigp-server-dev/" + package + "/rpc.json";
		}
		//接続先の設定があればホストを置き換える
		sendUrl = GlobalManager.ServerUrl(sendUrl);
		// On completion the BestHTTP branch calls connectEnd. The web branch passes the body, the
		// URL and this GameObject's name to a page function, together with the name connectEndJs,
		// so the reply can be routed back to that method.
		if(m_connectType == CONNECT_TYPE.UNITY) {
			//BESTHTTP
			HTTPRequest request = 
					new HTTPRequest 
							(new Uri(sendUrl), 
							 HTTPMethods.Post, 
							 connectEnd);
			//フォーム
			request.SetHeader("Content-Type" , "application/json; charset=UTF-8" );
			//リクエストボディー
			request.RawData = Encoding.UTF8.GetBytes(sendmethod);
			//送信
			request.Send();
		} else if(m_connectType == CONNECT_TYPE.WEB) {
			//js
			Application.ExternalCall("HogetSendMessage" , "connectEndJs" , sendmethod , sendUrl , name);
		}
		Debug.Log("url = " + sendUrl);
	}

	/// <summary>
	/// 通信の終了
	/// </summary>
	/// <param name="originalRequest"></param>
	/// <param name="response"></param>
	private void connectEnd(HTTPRequest originalRequest, HTTPResponse response) {
        //通信異常のフラグ
        ERROR_TYPE errorState = ERROR_TYPE.NON;
        // Only a Finished state with status below 400 reaches DataCheck. Every other outcome
        // becomes ERROR or TIMEOUT, and the caller's callback is not run.
        switch (originalRequest.State) {
            //The request finished without any problem.
            case HTTPRequestStates.Finished:
                //サーバーから正常にデータを貰えた場合
                if (response.StatusCode < 400) {
                    Debug.Log("finish = " + response.DataAsText);
                    Debug.Log("finish = " + response.DataAsText.Replace("\r", string.Empty).Replace("\n", string.Empty));
                    //通信結果からリザルトの値のみ返す処理
                    jsonData = JsonMapper.ToObject(response.DataAsText);
                    // resultData is public so the owner of the subclass can read the reply once
                    // the callback fires.
                    resultData = jsonData["result"];
                    //DataCehck内でState取るのでUpdateからここに変更
                    DataCheck();
                } else {
                    Debug.Log("statusCode = " + response.StatusCode);
                    errorState = ERROR_TYPE.ERROR;
                }
                break;

            case HTTPRequestStates.Error:
                Debug.Log("HTTPRequestStates.Error");
                errorState = ERROR_TYPE.ERROR;
                break;

            // Connection and overall timeouts both take the TIMEOUT path, which offers a retry
            // only for game.gameResultMethod.
            case HTTPRequestStates.ConnectionTimedOut:
            case HTTPRequestStates.TimedOut:
                Debug.Log("timeout");
                errorState = ERROR_TYPE.TIMEOUT;
                break;

            // Any other request state, such as Aborted, is also treated as ERROR.
            default:
                errorState = ERROR_TYPE.ERROR;
                break;
        }

        //エラーの際の処理
        if (errorState != ERROR_TYPE.NON) {
            // After a failure the state stays at LOAD_ERROR for anything polling GetLoadState.
            m_loadState = (int)LOAD_STATE.LOAD_ERROR;
        }
        if (errorState == ERROR_TYPE.ERROR) {
            SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dUIManagerTouchEnable(true);
            // Transport errors and HTTP status 400 or above show error text 4 and move to the
            // Maintenance scene, the same as server code 4 in DataCheck.
            FadeInOut.DrawDialog(ServerErrorText.GetErrorText(4), MaintenanceMove);
        } else if (errorState == ERROR_TYPE.TIMEOUT) {
            //失敗の際の処理
            SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dUIManagerTouchEnable(true);
            DrawErrorDialog();
        }
    }

	/// <summary>
	/// WEB通信の終了
	/// </summary>
	/// <param name="argData"></param>
	public void connectEndJs(object argData) {
		// Entry point for replies on the web path. argData must be the raw response text, and it
		// goes through the same parse and DataCheck as connectEnd.
		Debug.Log("[LoginCallback] = " + (string)argData);
		//通信結果からリザルトの値のみ返す処理
		jsonData = JsonMapper.ToObject((string)argData);
		resultData = jsonData["result"];
		//DataCehck内でState取るのでUpdateからここに変更
		DataCheck();
	}

    /// <summary>
    /// データの正否判定
    /// </summary>
    private void DataCheck() {
        // The outcome is decided from result.state, read as a string. "0" means success, and any
        // other value is parsed as an integer error code.
        Debug.Log("DataCheck start");
        //受け取ったデータが有効な場合、通信２へ
        if (jsonData != null) {
            // LOAD_END is set before state is examined; a nonzero state then overwrites it.
            m_loadState = (int)LOAD_STATE.LOAD_END;
        }

        //受け取ったデータのリザルトが有効な場合、次の工程へ進める
        if (resultData != null) {
            //正常な通信の場合
            if ((string)resultData["state"] == "0") {
                // On success the callback runs before the loading animation is stopped and touch
                // is re-enabled below, so touch is still disabled while the callback runs.
                if (m_callback != null) {
                    Debug.Log("DataCheck callback");
                    m_callback();
                }
            } else {
                //サーバー側から送られてきたエラーコードを整数へ変換
                int errorCode = int.Parse((string)resultData["state"]);
                //通信失敗（セッション切れは再ログイン後に再通信するので通信中のまま）
                m_loadState = (errorCode == 2) ? (int)LOAD_STATE.LOAD : (int)LOAD_STATE.LOAD_ERROR;
                //クライアントエラーの場合
                if (errorCode >= 1 && errorCode <= 10) {
                    //接続エラー
                    if (errorCode == 1) {
                        // Code 1, like codes 3 and 6 to 10 in the final else, uses
                        // DrawErrorDialog. The int.Parse above throws if state is not an integer
                        // string.
                        DrawErrorDialog();
                    }
                    //スクラムエラー
                    else if (errorCode == 2) {
                        //セッション切れの場合は自動でログインを行う
                        string uuid = PlayerPrefs.GetString("uuid");
                        //再ログインを行う
                        if (settion == null) {
                            // The re-login component is added once per GameObject and reused for
                            // later code-2 replies.
                            settion = gameObject.AddComponent<loginSessionMethodConnect>();
                        }
                        //uuidを貰う
                        settion.m_data.lreqSui = uuid;
                        // lreqSi and lreqSun are sent as the fixed strings shown. lsreqSi carries
                        // the current GlobalManager session id, which SettionConnect later swaps
                        // out of m_paramStr.
                        settion.m_data.lreqSi = "and";
                        settion.m_data.lreqSun = "test";
                        settion.m_data.lsreqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
                        // SettionConnect is the completion callback. Meanwhile m_loadState stays
                        // LOAD, because the original request is resent from there.
                        settion.connect(SettionConnect, true);
                    }
                    //再ログイン
                    else if (errorCode == 5) {
                        FadeInOut.DrawContactDialog(ServerErrorText.GetErrorText(errorCode));
                    }
                    //メンテナンス
                    else if (errorCode == 4) {
                        FadeInOut.DrawDialog(ServerErrorText.GetErrorText(4), MaintenanceMove);
                    } else {
                        //接続エラー
                        DrawErrorDialog();
                    }
                } else {
                    //サーバーエラーの場合
                    //そのままエラーの内容を表示する
                    FadeInOut.DrawDialog(ServerErrorText.GetErrorText(errorCode), null);
                    // Codes 11 to 13 also reset each stored purchase key below to 0 or empty.
                    // Other codes of 11 or more, and codes below 1, only show the dialog.
                    if (errorCode >= 11 && errorCode <= 13) {
                        //レシートを保存していた際のデータのリセット
                        PlayerPrefs.SetInt("sakuraId", 0);
                        PlayerPrefs.SetString("buyId", string.Empty);
                        PlayerPrefs.SetString("receipt", string.Empty);
                        PlayerPrefs.SetInt("money", 0);
                        PlayerPrefs.SetInt("sakuraNum", 0);
                        PlayerPrefs.SetString("signature", string.Empty);
                    }
                }
            }
        }

        // Runs for every reply that reached DataCheck, including errors, so touch is re-enabled
        // even while a dialog or a re-login is pending.
        if (m_loadAnimeObj != null) {
            //ローディングを消す
            m_loadAnimeObj.GetComponent<Animator>().Play("ConnectingOff_AN");
        }
        //通信中、タッチを有効にする
        SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dUIManagerTouchEnable(true);
        Debug.Log("DataCheck end");
    }

    /// <summary>
    /// 再接続
    /// </summary>
    private void Reconnect() {
        // Resends whatever m_paramStr holds now, which after SettionConnect includes the new
        // session id. The callback and loading flag are those of the first call.
        connect(m_methodName, m_package, m_paramStr, m_callback, m_loadingFlg);
    }

    /// <summary>
    /// 通信ステート取得
    /// </summary>
    /// <returns></returns>
    public int GetLoadState() {
        // A LOAD_STATE cast to int: NON 0, LOAD 1, LOAD_END 2, LOAD_ERROR 3.
        return m_loadState;
    }

    /// <summary>
    /// エラーダイアログ描画
    /// </summary>
    private void DrawErrorDialog() {
        if (m_methodName == "game.gameResultMethod") {
            // Only game.gameResultMethod gets a Reconnect choice alongside TitleMove. Every other
            // method name gets a dialog whose only action is TitleMove.
            FadeInOut.DrawRetryDialog(ClientErrorText.GetErrorText(2), Reconnect , TitleMove);
        } else {
            //接続エラー
            FadeInOut.DrawDialog(ServerErrorText.GetErrorText(1), TitleMove);
        }
    }

    /// <summary>
    /// ホームにシーンチェンジ
    /// </summary>
    private void TitleMove() {
        // Loads the Title scene with fade time 0 and white, after setting the scene-change wait
        // flag and clearing Fading.
        FadeInOut.SceneChangeWaitFlagSetting(true);
        FadeInOut.Fading = false;
        FadeInOut.LoadSceneFade("Title", 0.0f, Color.white);
    }

    /// <summary>
    /// メンテナンスシーンにシーンチェンジ
    /// </summary>
    private void MaintenanceMove() {
        // Same steps as TitleMove, but the target is the Maintenance scene.
        FadeInOut.SceneChangeWaitFlagSetting(true);
        FadeInOut.Fading = false;
        FadeInOut.LoadSceneFade("Maintenance", 0.0f, Color.white);
    }

    /// <summary>
    /// 自動再ログイン成功の際の再通信
    /// </summary>
    private void SettionConnect() {
        // Runs after the re-login reply succeeds. It reads the new session id from that reply and
        // swaps it into the saved parameters.
        LoginResponse response = new LoginResponse();
        response.setData(settion.resultData);
        //再通信のパラメーターのセッションIDを新しいものにする
        m_paramStr = m_paramStr.Replace("\"" + SingletonMonoBehaviour<GlobalManager>.Instance.SessionId + "\"", "\"" + response.lresSi + "\"");
        SingletonMonoBehaviour<GlobalManager>.Instance.SessionId = response.lresSi;
        Reconnect();
    }

    /// <summary>
    /// コネクトの種類
    /// </summary>
    private enum CONNECT_TYPE {
        //ブラウザ経由
        WEB = 1,
        //UNITY経由
        UNITY = 2
    }

    /// <summary>
    /// インターフェース通信の際のロードステートの状態
    /// </summary>
    public enum LOAD_STATE {
        //通信していない
        NON = 0,
        //通信中
        LOAD,
        //通信終了
        LOAD_END,
        //通信失敗
        LOAD_ERROR
    }

    /// <summary>
    /// 通信の際のエラータイプ
    /// </summary>
    private enum ERROR_TYPE {
        //正常に通信できている
        NON = 0,
        //接続エラー
        ERROR,
        //タイムアウト
        TIMEOUT
    }

    /// <summary>
    /// 通信完了のコールバック
    /// </summary>
    public delegate void onComplete();
}
