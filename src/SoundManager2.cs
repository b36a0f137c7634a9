/*
 * Wraps CRI Atom playback for one BGM source, one one-shot SE source and two looping SE sources,
 * all CriAtomSource components added to this GameObject. Awake creates a "CRIAtom" object carrying
 * the CriAtom component and runs both source initializers; Start and the play calls repeat them,
 * and their flags make repeats do nothing. BGM needs SetBgmName and then BgmInitialize to register
 * its cue sheet before BGMAudioPlay. Downloaded ACB data can be written to and deleted from
 * persistentDataPath under a "bca" prefix. OnDisable removes both cue sheets and OnEnable
 * registers the SE sheet again.
 */
using UnityEngine;
using System.Runtime.InteropServices;	// DllImport
using System.IO;

public class SoundManager2 : MonoBehaviour {

  // SeCueシート保持
  private const string SE_CUESHEET = "SeCueSheet_0";

  // BGMサウンドファイル名
  public string cueSheetNameBGM;

  // BGMサウンドID
  public string cueNameBGM;

  // ステージBGM初期化フラグ
  private bool initBgmFlag = false;

  //　SE初期化フラグ
  private bool initSeFlag = false;

  // SE用AtomSource
  private CriAtomSource atomSourceSe;

  // SE用ループAtomSource
  private CriAtomSource[] atomSourceSeLoop;

  //　ステージBGM用AtomSource
  private CriAtomSource atomSourceBGM;

  // アタッチするゲームオブジェ
  private GameObject criAtomObj;


  /*====================================================================
  ・voidAwake()
  --------------------------------------------
  　機能説明  初期化  	
  　Parameter なし	
  　Return なし	
  ====================================================================*/
  void Awake() {

    //========== CRI初期化処理 ==========
    // ゲームオブジェ作成
    criAtomObj = new GameObject("CRIAtom");

    // CRIAtomコンポーネント追加
    criAtomObj.AddComponent<CriAtom>();

    ///Start()が呼ばれるのはクエストストーリーのパートのシーンだけなので、
    ///BGMとSEの初期化をAwake()で行う。
    InitAtomBgm();
    // Runs before OnEnable, so initSeFlag is already true when OnEnable first checks it.
    InitAtomSe();
  }

  /*====================================================================
  ・void Start()
  --------------------------------------------
  　機能説明  初期化  	
  　Parameter なし	
  　Return なし	
  ====================================================================*/
  void Start() {

    // ボード　ステージBGM初期化
    InitAtomBgm();

    // ボード　SE初期化
    InitAtomSe();
  }

  /*====================================================================
  ・void BgmInitialize()
  --------------------------------------------
  　機能説明  AcbFileのセットと初期化
  　Parameter In acb_file : BGM用Acbファイル名
  　Return なし
  ====================================================================*/
  public void BgmInitialize(string acbFile) {

    // The sheet name comes from cueSheetNameBGM, so SetBgmName must run first or the inspector
    // value is used.
    MonoBehaviour.print("BgmInitialize()  name:" + cueSheetNameBGM); 
    MonoBehaviour.print("BgmInitialize()  file:" + acbFile); 
    // ボード　ステージBGM初期化
    InitAtomBgm();

    // AcbファイルをCriAtomに追加
    CriAtom.AddCueSheet(cueSheetNameBGM,acbFile, "", null);
    // atomSourceBGM is guaranteed to exist here because InitAtomBgm ran just above.
    atomSourceBGM.cueSheet = cueSheetNameBGM;
  }

  /// <summary>
  /// Only stores the names; nothing is registered or played until BgmInitialize and BGMAudioPlay.
  /// </summary>
  public void SetBgmName(string sName, string cName) {
    MonoBehaviour.print("SetBgmName(" + sName + ", " + cName + ")");
    cueSheetNameBGM = sName;
    cueNameBGM = cName;
  }


  /*====================================================================
  ・void BGMAudioPlay()
  --------------------------------------------
  　機能説明  対応したキューIDのBGM再生
  　Parameter なし
  　Return なし
  ====================================================================*/
  public void BGMAudioPlay() {
    // The cue is set on the source and also passed to Play, so the source keeps the last played
    // cue.
    atomSourceBGM.cueName = cueNameBGM;
    atomSourceBGM.Play(cueNameBGM);
  }

  /// <summary>
  /// The loop setting stays on the source and applies to later plays without the flag.
  /// </summary>
  public void BGMAudioPlay(bool loop) {
    atomSourceBGM.loop = loop;
    BGMAudioPlay();
  }

  public void BGMAudioStop() {
    atomSourceBGM.Stop();
  }

  /*====================================================================
  ・void BGMAudioPause()
  --------------------------------------------
  　機能説明  BGM一時停止設定
  　Parameter In sw : 一時停止フラグ
  　Return なし
  ====================================================================*/
  public void BGMAudioPause(bool sw) {
    // true pauses the BGM and false resumes it.
    atomSourceBGM.Pause(sw);
  }

  /*====================================================================
  ・CriAtomSource.Status GetBgmStatus()
  --------------------------------------------
  　機能説明  BGM再生中かのフラグ取得
  　Parameter なし
  　Return CRIAtomSource.statusのフラグ
  ====================================================================*/
  public CriAtomSource.Status GetBgmStatus() {
    return atomSourceBGM.status;
  }

  /*====================================================================
  ・void SeAudioPlayName(string cName)
  --------------------------------------------
  　機能説明  引数で渡されたキューIDのSE再生
  　Parameter In cName ：　cue名
  　Return なし
  ====================================================================*/
  public void SeAudioPlayName(string cName) {
    // Makes sure the SE sheet and sources exist before playing.
    InitAtomSe();

    // 再生
    atomSourceSe.cueName = cName;
    atomSourceSe.Play(cName);
  }

  /*====================================================================
  ・void SeAudioPause(bool)
  --------------------------------------------
  　機能説明  SE一時停止設定
  　Parameter In sw : 一時停止フラグ
  　Return なし
  ====================================================================*/
  public void SeAudioPause(bool sw) {
    atomSourceSe.Pause(sw);
  }

  public void SeAudioStop() {
    atomSourceSe.Stop();
  }

  public void SeAudioLoopPause(bool sw) {
    // Pauses or resumes both loop sources together, whichever cues they hold.
    for (int i = 0; i < atomSourceSeLoop.Length; i++) {
      atomSourceSeLoop[i].Pause(sw);
    }
  }

  /*====================================================================
  ・CriAtomSource.Status GetSeStatus()
  --------------------------------------------
  　機能説明  SE再生中かのフラグ取得
  　Parameter なし
  　Return CRIAtomSource.statusのフラグ
  ====================================================================*/
  public CriAtomSource.Status GetSeStatus() {
    return atomSourceSe.status;
  }

  /*====================================================================
  ・SeAudioPlayNameLoop(string cName)
  --------------------------------------------
  　機能説明  ループ再生可能SE再生
              ループSEは「水資源回復の泡」など常に発生する可能性のあるもの
              SE_113（泡発生）などは2箇所から1000個単位で発生する可能性があるため
              通常のSEと分離して制御できるようにする（通常SEは基本的に最優先で鳴らす）
  　Parameter In cName ：　cue名
  　Return int インデックス [0|1]
  ====================================================================*/
  public int SeAudioPlayNameLoop(string cName)
  {
    InitAtomSe();

    // Stays 0 when both loop sources are already playing, in which case nothing new is played; the
    // caller gets the same value as when source 0 was free.
    int num = 0;  // 返却値:インデックス[0|1]

    for (int i = 0; i < 2; i++)
    {
        // Takes the first source that is not playing; e.g. source 0 playing and source 1 stopped
        // plays on 1 and returns 1.
        if(atomSourceSeLoop[i].status != CriAtomSource.Status.Playing )
        {
            //　再生位置セット
            atomSourceSeLoop[i].cueName = cName;
            atomSourceSeLoop[i].Play(cName);

            num = i;    // gem.cs側でSE再生終了されるために必要
            break;
        }
    }
    return num;
  }

  /*====================================================================
  ・void SeAudioStopNameLoop()
  --------------------------------------------
  　機能説明  ループ再生可能SE終了
  　Parameter In num 
  　Return int なし
  ====================================================================*/
  public void SeAudioStopNameLoop(int num) {

    // num must be 0 or 1 as returned by SeAudioPlayNameLoop; any other value throws
    // IndexOutOfRangeException.
    InitAtomSe();

    atomSourceSeLoop[num].Stop();
  }

  /*====================================================================
  ・void InitAtomBgm()
  --------------------------------------------
  　機能説明  AtomSorce初期化
  　Parameter なし
  　Return なし
  ====================================================================*/
  private void InitAtomBgm() {

    // Guard so the BGM source component is added to the GameObject only once, however often this
    // runs.
    if (!initBgmFlag) {

      // BGM用AtomSourceコンポーネントをにゲームオブジェ追加
      atomSourceBGM = this.gameObject.AddComponent<CriAtomSource>();

      initBgmFlag = true;
    }
  }

  /*====================================================================
  ・void InitAtomSe()
  --------------------------------------------
  　機能説明  SE用AtomSorce初期化
  　Parameter なし
  　Return なし
  ====================================================================*/
  private void InitAtomSe() {

    if (!initSeFlag) {

      // Acbファイル登録
      string name = SE_CUESHEET;
      // With the constant sheet name this gives "SeCueSheet_0.acb".
      string  fname = name+".acb";;
      CriAtom.AddCueSheet(name, fname, "", null);

      // SE用CriAtomSourceコンポーネントをゲームオブジェ追加
      atomSourceSe = this.gameObject.AddComponent<CriAtomSource>();
      atomSourceSe.cueSheet = SE_CUESHEET;
      atomSourceSe.cueName = "SE_111"; // プレロード与えるためにダミー登録
      atomSourceSe.loop = false;
      // Applies Android's low-latency voice pool setting to the one-shot SE source.
      atomSourceSe.androidUseLowLatencyVoicePool = true;


      // ループSE用CriAtomSourceコンポーネントをゲームオブジェ追加
      atomSourceSeLoop = new CriAtomSource[2];

      // Exactly two loop sources, matching the fixed 2 in SeAudioPlayNameLoop.
      for (int i = 0; i < 2; i++) {

        // CriAtomSorceセット
        atomSourceSeLoop[i] = this.gameObject.AddComponent<CriAtomSource>();
        atomSourceSeLoop[i].cueSheet = SE_CUESHEET;
        atomSourceSeLoop[i].cueName = "SE_111"; // プレロード与えるためにダミー登録
        // Loop sources play until stopped explicitly through SeAudioStopNameLoop.
        atomSourceSeLoop[i].loop = true;
        atomSourceSeLoop[i].androidUseLowLatencyVoicePool = true;
      }
            
      // Set last, after the sheet is registered and all three SE sources exist.
      initSeFlag = true;
    }
  }

  /// <summary>
  /// Saves downloaded ACB bytes under a local name built from the part after the first underscore.
  /// Example: "cuesheet_0123.acb" splits on '.' to "cuesheet_0123", then on '_' to "0123", giving
  /// persistentDataPath + "/bca0123". A name without an underscore throws IndexOutOfRangeException.
  /// </summary>
  public string SetLocalCueAcb(byte[] arr, string cName) {

	//ファイル名"cuesheet_0123"からIDだけを引っ張り出す
	string[] acb_split = cName.Split('.');
	string[] acb_file  = acb_split[0].Split('_');

	//ファイル名構築した結果はpersistentDataPath/bca0123になる
	string acb_name = GetLocalFileName(acb_file[1]);

	MonoBehaviour .print("SetLocalCueAcb() name:" + acb_name); 	

	//byte配列をそのまま指定ファイル名でセーブする。
	File.WriteAllBytes(acb_name, arr);

    // Returns the full path that was written; an existing file with that name is overwritten.
    return acb_name;
  }
  
  /**
  //ローカルキャッシュしたACBファイルを削除する
  */
  public void DeleteLocalCueAcb() {
  
    // GetLocalFileName("*") yields ".../bca*", and GetFileName reduces it to the search pattern
    // "bca*", so every top-level file starting with "bca" in persistentDataPath is deleted.
    foreach (string path in Directory .GetFiles(Application.persistentDataPath, Path.GetFileName(GetLocalFileName("*"))))  
	{  
	   MonoBehaviour .print("path = " + path);  
	   File .Delete(path);  
	}  

  }

  /**
  //persistentDataPathディレクトリにローカルで管理するcueシートファイル名を作って返す
  */
  private string GetLocalFileName(string fname) {
	  //永続化保存ディレクトリ取得
	  string name = Application.persistentDataPath + "/bca" + fname;
	  // The prefix "bca" here must stay in step with the deletion pattern in DeleteLocalCueAcb.
	  return name;
  }  


  // ==================================================
  // サウンドボリュームの設定
  // ==================================================
  public void SeAudioVolume(int vol) {
	// Maps a 0–100 volume to 0.0–1.0, e.g. 75 becomes 0.75; the float cast avoids integer
	// division, and values above 100 are not clamped.
	int scale = 100;
	atomSourceSe.volume = (float)vol / scale;
  }

  public void SeAudioLoopVolume(int vol) {
	int scale = 100;

	// Both loop sources get the same volume.
	for (int i = 0; i < atomSourceSeLoop.Length; i++) {
	  atomSourceSeLoop[i].volume = (float)vol / scale;
  	}
  }

  public void BgmAudioVolume(int vol) {
	// Skipped if no BGM source has been created yet.
	if (null != atomSourceBGM) {
	  int scale = 100;
	  atomSourceBGM.volume = (float)vol / scale;
	}
  }
  
  void OnEnable() {
    MonoBehaviour.print("SoundManager2.OnEnable() +"); 
    // OnDisable removed the SE sheet; the sources made once in InitAtomSe still name it.
    if (initSeFlag) {
      // Registers the SE sheet again under its constant name with the same file as InitAtomSe.
      CriAtom.AddCueSheet(SE_CUESHEET, SE_CUESHEET + ".acb", "", null);
    }
  }


  void OnDisable() {
    MonoBehaviour.print("SoundManager2.OnDisable() +" + cueSheetNameBGM);    
    // Removes the sheet under the current cueSheetNameBGM value, i.e. whatever SetBgmName last
    // stored.
    CriAtom.RemoveCueSheet(cueSheetNameBGM);

    //シーンが切り替わるときに通して使っていたSEサウンドの削除（これは永続的なので定数のシート名を直に渡している）
    CriAtom.RemoveCueSheet(SE_CUESHEET);
  }
}
