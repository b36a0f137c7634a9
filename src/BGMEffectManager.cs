/*
 * Plays sound effects and BGM through a SoundManager2 component and voices through CriAtomSource
 * components, all added to this object in Awake. Volume settings and mute flags are copied from
 * GlobalManager in Awake, and each play or volume change runs the requested level through
 * ScaleVolume. BGM and voices are fetched through the ResourceManager's AssetBundleManager. Each
 * load callback takes the TextAsset bytes, removes the bundle entry, and then registers the ACB
 * data: BGM with SoundManager2, and voices as a file under persistentDataPath added as a cue sheet
 * named after the prefab. A voice must be loaded before it can be played, because PlayVoice
 * ignores prefabs missing from m_voiceFile; OnDestroy removes every cue sheet registered here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// サウンドマネージャ(GameObject "SoundManager")
/// BGMとSEは同じオブジェクトのSoundManager2(CRI)で鳴らし、ボイスはここで持つCriAtomSourceで鳴らす。
/// BGMとボイスはアセットバンドルからダウンロードする(中身はACBデータのTextAsset)。
/// 音量は0～100、再生時の音量はGlobalManagerの設定(音量・オンオフ)を掛けたもの。
/// </summary>
public class BGMEffectManager : MonoBehaviour {
	//ボイス読み込み完了コールバック
	public delegate void onComplete();

	// SE番号(GetSeFilename)
	public enum SeId
	{
		ANNAI = 1,		// 案内
	}

	// SEの再生チャンネル
	public enum EffectAudioPlayType
	{
		SE = 0,
	}

	// 選択SE番号(GetSeFilename)
	public enum SOUND_SELECT_TYPE
	{
		ELECT_OTHER = 2,	// 決定
		BACK = 3,			// 戻る
	}

	// BGM_VOLUME：BGMのダウンロード時のバージョン、SE_VOLUME：SEの再生音量
	public enum SOUND_VOLUME_TYPE
	{
		BGM_VOLUME = 1,
		SE_VOLUME = 100,
	}

	// SEの再生チャンネル
	public enum SOUND_PLAY_TYPE
	{
		START = 0,
	}

	// ループしないSEのハンドル(ループSEはSoundManager2のスロット番号0/1)
	private const int ONE_SHOT_HANDLE = 2;
	// ボイスのチャンネル数
	private const int VOICE_CHANNEL_NUM = 1;

	// BGM・SEの再生(CRI)
	private SoundManager2 m_soundManager2;
	// ボイス用AtomSource
	private CriAtomSource[] m_voiceSource;
	// アセットバンドル
	private AssetBundleManager m_assetBundleManager;

	// 音量(0～100)とオンオフ
	private int m_bgmVolume;
	private int m_seVolume;
	private int m_voiceVolume;
	private bool m_bgmMute;
	private bool m_seMute;
	private bool m_voiceMute;

	// 再生中のBGMのプレハブ名
	private string m_bgmName = string.Empty;
	/// <summary>
	/// Read inside the BGM download callback, so a load that finishes late plays with the loop flag
	/// of the most recent request.
	/// </summary>
	private bool m_bgmLoop;
	// 読み込み済みボイス(プレハブ名 → ACBファイル)
	private Dictionary<string, string> m_voiceFile = new Dictionary<string, string>();

	void Awake()
	{
		GlobalManager gm = SingletonMonoBehaviour<GlobalManager>.Instance;
		m_bgmVolume = gm.g_bgmVolume;
		m_seVolume = gm.g_seVolume;
		m_voiceVolume = gm.g_voiceVolume;
		// Any nonzero mute setting in GlobalManager counts as muted.
		m_bgmMute = gm.g_bgmMute != 0;
		m_seMute = gm.g_seMute != 0;
		m_voiceMute = gm.g_voiceMute != 0;

		// SoundManager2 is added at runtime, so nothing may call the SE or BGM methods before
		// Awake has run.
		m_soundManager2 = gameObject.AddComponent<SoundManager2>();
		m_voiceSource = new CriAtomSource[VOICE_CHANNEL_NUM];
		for(int i = 0; i < m_voiceSource.Length; i++){
			m_voiceSource[i] = gameObject.AddComponent<CriAtomSource>();
			m_voiceSource[i].loop = false;
		}
	}

	private AssetBundleManager GetAssetBundleManager()
	{
		// Found by name on first use and then cached, so the object named ResourceManager must
		// exist by the first download.
		if(m_assetBundleManager == null){
			m_assetBundleManager = GameObject.Find("ResourceManager").GetComponent<AssetBundleManager>();
		}
		return m_assetBundleManager;
	}

	// 設定を掛けた音量(0～100)
	private static int ScaleVolume(int volume, int setting, bool mute)
	{
		// Integer math that truncates: volume 80 with setting 50 gives 80*50/100 = 40, and 33 with
		// 50 gives 16; muted always gives 0.
		return mute ? 0 : volume * setting / 100;
	}

	//==================== SE ====================

	/// <summary>
	/// SEをキュー名で再生する。戻り値はEffectAudioStopに渡すハンドル。
	/// </summary>
	public int EffectAudioPlayName(string se, bool loop, int volume, int channel)
	{
		// Looping SEs use SoundManager2's loop volume and return its loop slot; one-shots return
		// ONE_SHOT_HANDLE so EffectAudioStop can tell the two apart.
		int vol = ScaleVolume(volume, m_seVolume, m_seMute);
		if(loop){
			m_soundManager2.SeAudioLoopVolume(vol);
			return m_soundManager2.SeAudioPlayNameLoop(se);
		}
		m_soundManager2.SeAudioVolume(vol);
		m_soundManager2.SeAudioPlayName(se);
		return ONE_SHOT_HANDLE;
	}

	public int EffectAudioPlayName(string se, bool loop, int volume)
	{
		// The shorter overloads fill in volume 100 and the SE channel 0.
		return EffectAudioPlayName(se, loop, volume, (int)EffectAudioPlayType.SE);
	}

	public int EffectAudioPlayName(string se, bool loop)
	{
		return EffectAudioPlayName(se, loop, 100, (int)EffectAudioPlayType.SE);
	}

	public int EffectAudioPlayName(string se)
	{
		return EffectAudioPlayName(se, false, 100, (int)EffectAudioPlayType.SE);
	}

	public void EffectAudioStop(int handle)
	{
		// Handle 2 stops the one-shots; any other value is passed to SeAudioStopNameLoop as a loop
		// slot.
		if(handle == ONE_SHOT_HANDLE){
			m_soundManager2.SeAudioStop();
		} else {
			m_soundManager2.SeAudioStopNameLoop(handle);
		}
	}

	public void EffectAudioAllStop()
	{
		m_soundManager2.SeAudioStop();
		// Both loop slots are stopped by number, whether or not anything is playing in them.
		m_soundManager2.SeAudioStopNameLoop(0);
		m_soundManager2.SeAudioStopNameLoop(1);
	}

	public void EffectAudioAllPause()
	{
		m_soundManager2.SeAudioPause(true);
		m_soundManager2.SeAudioLoopPause(true);
	}

	public void EffectAudioAllResume()
	{
		m_soundManager2.SeAudioPause(false);
		m_soundManager2.SeAudioLoopPause(false);
	}

	/// <summary>
	/// Stores the new setting and applies it at base volume 100 to both the one-shot and loop
	/// volumes; setting 70, unmuted, gives 70.
	/// </summary>
	public void EffectAudioAllVolume(int volume)
	{
		m_seVolume = volume;
		m_soundManager2.SeAudioVolume(ScaleVolume(100, m_seVolume, m_seMute));
		m_soundManager2.SeAudioLoopVolume(ScaleVolume(100, m_seVolume, m_seMute));
	}

	public void EffectAudioAllMute(bool mute)
	{
		// Going through EffectAudioAllVolume sets both volumes to 0 while muted and keeps
		// m_seVolume for when mute is turned off.
		m_seMute = mute;
		EffectAudioAllVolume(m_seVolume);
	}

	/// <summary>
	/// CRIを通さずエンジンのAudioSourceで鳴らす(遅延計測の比較用)。クリップは Resources から名前で読む。
	/// </summary>
	public void UnityEffectAudioPlayName(string se, bool loop, int volume)
	{
		// Reuses this object's AudioSource or adds one on first use; the 0 to 100 level is divided
		// by 100 for Unity's 0 to 1 range, so 100 with setting 60 gives 0.6.
		AudioSource source = GetComponent<AudioSource>();
		if(source == null){
			source = gameObject.AddComponent<AudioSource>();
		}
		source.clip = Resources.Load<AudioClip>(se);
		source.loop = loop;
		source.volume = ScaleVolume(volume, m_seVolume, m_seMute) / 100.0f;
		source.Play();
	}

	//==================== BGM ====================

	/// <summary>
	/// BGMをアセットバンドル(url + asset、中身prefab)から読み込んで再生する
	/// </summary>
	public void BGMAudioDownloadAndPlayOfURL(string url, string asset, string prefab, bool loop, int version = 1)
	{
		m_bgmLoop = loop;
		AssetBundleData data = null;
		// data is assigned from BeginLoad's return value so the delegate can read the loaded asset
		// and its _id once the load completes.
		data = GetAssetBundleManager().BeginLoad(url + asset, prefab, version, delegate() {
			byte[] bytes = GetBytes(data);
			// The bundle entry is removed before the null check, so a failed load is released as
			// well.
			GetAssetBundleManager().RemoveAsset(data._id);
			if(bytes == null){
				return;
			}
			string acbFile = m_soundManager2.SetLocalCueAcb(bytes, prefab + ".acb");
			// m_bgmName is set only after a successful load, so BGMAudioPlay does nothing until
			// the first BGM has arrived.
			m_bgmName = prefab;
			m_soundManager2.SetBgmName(prefab, prefab);
			m_soundManager2.BgmInitialize(acbFile);
			// The current BGM volume is applied to the newly set BGM before it starts.
			BGMAudioVolume(m_bgmVolume);
			BGMAudioPlay(m_bgmLoop);
		});
	}

	public void BGMAudioPlay(bool loop)
	{
		if(m_bgmName == string.Empty){
			return;
		}
		m_soundManager2.BGMAudioPlay(loop);
	}

	public void BGMAudioPause(bool pause)
	{
		m_soundManager2.BGMAudioPause(pause);
	}

	public void BGMAudioStop()
	{
		m_soundManager2.BGMAudioStop();
	}

	public void BGMAudioVolume(int volume)
	{
		m_bgmVolume = volume;
		// Uses the same scaling as the SEs, at base volume 100.
		m_soundManager2.BgmAudioVolume(ScaleVolume(100, m_bgmVolume, m_bgmMute));
	}

	public void BGMAudioMute(bool mute)
	{
		m_bgmMute = mute;
		BGMAudioVolume(m_bgmVolume);
	}

	//==================== ボイス ====================

	/// <summary>
	/// ボイスをアセットバンドルから読み込み、play なら再生する(version はダウンロード時のバージョン)
	/// </summary>
	public void VoiceAudioDownloadAndPlayOfURL(string url, string asset, string prefab, bool play, bool loop, int version)
	{
		AssetBundleData data = null;
		data = GetAssetBundleManager().BeginLoad(url + asset, prefab, version, delegate() {
			// The bytes are registered before the bundle entry is removed; playback starts only
			// when play is true, always at volume 100.
			SetVoiceFile(prefab, GetBytes(data));
			GetAssetBundleManager().RemoveAsset(data._id);
			if(play){
				PlayVoice(prefab, loop, 100);
			}
		});
	}

	/// <summary>
	/// アイドルのボイスを読み込む(再生はしない)
	/// </summary>
	public void VoiceAudioDownload(int idolId, int voiceId, int version, onComplete callback)
	{
		GlobalManager gm = SingletonMonoBehaviour<GlobalManager>.Instance;
		// The prefab name built from idolId and voiceId is the key that VoiceAudioPlay and
		// IsLoadedVoiceFile look up, so all three must be given the same ids.
		string prefab = gm.GetPrefabFilename((int)GlobalManager.ASSET_FILE_NAME.VOICE, idolId, voiceId);
		AssetBundleData data = null;
		data = GetAssetBundleManager().BeginLoad(gm.assetUrl + gm.GetAssetFileName((int)GlobalManager.ASSET_FILE_NAME.VOICE, idolId, voiceId), prefab, version, delegate() {
			SetVoiceFile(prefab, GetBytes(data));
			GetAssetBundleManager().RemoveAsset(data._id);
			// The callback also runs when the load failed, because SetVoiceFile just skips null
			// bytes; IsLoadedVoiceFile tells the two cases apart.
			if(callback != null){
				callback();
			}
		});
	}

	/// <summary>
	/// 読み込み済みのボイスを再生する(play が false なら何もしない)
	/// </summary>
	public void VoiceAudioPlay(int idolId, int voiceId, bool play, bool loop, int volume)
	{
		if(play){
			// Plays nothing unless this voice was loaded earlier by one of the download methods.
			PlayVoice(SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename((int)GlobalManager.ASSET_FILE_NAME.VOICE, idolId, voiceId), loop, volume);
		}
	}

	public void VoiceAudioAllVolume(int volume)
	{
		m_voiceVolume = volume;
		for(int i = 0; i < m_voiceSource.Length; i++){
			// Applies the scaled level, from 0 to 1, to every voice source.
			m_voiceSource[i].volume = ScaleVolume(100, m_voiceVolume, m_voiceMute) / 100.0f;
		}
	}

	public void VoiceAudioAllMute(bool mute)
	{
		m_voiceMute = mute;
		VoiceAudioAllVolume(m_voiceVolume);
	}

	/// <summary>
	/// チャンネルのボイスが再生中か
	/// </summary>
	public bool VoiceAudioPlayFlag(int channel)
	{
		// channel indexes m_voiceSource, which has VOICE_CHANNEL_NUM entries, so only 0 is in
		// range.
		return m_voiceSource[channel].status == CriAtomSource.Status.Playing;
	}

	public bool IsLoadedVoiceFile(int idolId, int voiceId)
	{
		return m_voiceFile.ContainsKey(SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename((int)GlobalManager.ASSET_FILE_NAME.VOICE, idolId, voiceId));
	}

	// ボイスのACBを保存してキューシートを登録する(キューシート名・キュー名はプレハブ名)
	private void SetVoiceFile(string prefab, byte[] bytes)
	{
		// Failed loads and prefabs already registered are skipped, so a second download of the
		// same voice keeps the first file and cue sheet.
		if(bytes == null || m_voiceFile.ContainsKey(prefab)){
			return;
		}
		string acbFile = Application.persistentDataPath + "/" + prefab + ".acb";
		File.WriteAllBytes(acbFile, bytes);
		// The cue sheet is named after the prefab, and PlayVoice uses that same prefab as both cue
		// sheet and cue name.
		CriAtom.AddCueSheet(prefab, acbFile, "", null);
		m_voiceFile.Add(prefab, acbFile);
	}

	private void PlayVoice(string prefab, bool loop, int volume)
	{
		if(!m_voiceFile.ContainsKey(prefab)){
			return;
		}
		// The first source is always used, so a new voice replaces whatever it was playing.
		CriAtomSource source = m_voiceSource[0];
		source.cueSheet = prefab;
		source.loop = loop;
		source.volume = ScaleVolume(volume, m_voiceVolume, m_voiceMute) / 100.0f;
		source.Play(prefab);
	}

	// 読み込んだアセット(ACBデータのTextAsset)の中身。読み込み失敗ならnull。
	private static byte[] GetBytes(AssetBundleData data)
	{
		// A null asset means the load failed, and callers skip null; an asset that is not a
		// TextAsset, or that has no bytes, gives an empty array instead.
		if(data._asset == null){
			return null;
		}
		TextAsset text = data._asset as TextAsset;
		if(text == null || text.bytes == null){
			return new byte[0];
		}
		return text.bytes;
	}

	void OnDestroy()
	{
		// Removes each cue sheet added by SetVoiceFile; the .acb files written to
		// persistentDataPath are left in place.
		foreach(string prefab in m_voiceFile.Keys){
			CriAtom.RemoveCueSheet(prefab);
		}
		m_voiceFile.Clear();
	}
}
