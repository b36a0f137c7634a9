// Asset download, the CRC update check, text files, sprites and textures, sound, the latency estimate.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AssetTests
{
	static GlobalManager Gm { get { return SingletonMonoBehaviour<GlobalManager>.Instance; } }

	// Boots an empty scene on `data`; the resource manager is found as the screens find it.
	static ResourceManager Boot(string data = null)
	{
		TestWorld.Boot("Maintenance", data);
		return GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
	}

	static List<string> Paths() { return Host.Server.Requests.Select(r => r.Path).ToList(); }

	static CriAtomSource Source(Component owner, string cue)
	{
		return owner.GetComponents<CriAtomSource>().FirstOrDefault(s => s.cueName == cue);
	}

	// A PNG header of 64 x 32 (all the texture stand-in reads).
	static readonly byte[] Png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 0x0D, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 64, 0, 0, 0, 32 };

	// One asset, an uncached one and several from one bundle (also through ResourceManager); each callback sees its assets.
	[Fact]
	public void Load_OneUncachedAndSeveral_CallbacksGetTheAssets()
	{
		ResourceManager rm = Boot();
		AssetBundleManager abm = rm.GetAssetbundleManager();
		string u = Gm.assetUrl;
		List<string> seen = new List<string>();
		AssetBundleData one = null, fresh = null;
		List<AssetBundleData> many = null;
		one = abm.BeginLoad(u + "Icon/CharS/idols_001", "idols_001", 1, () => seen.Add(one._asset.name));
		fresh = abm.BeginLoadNoCache(u + "Icon/CharS/idols_002", "idols_002", 1, () => seen.Add(fresh._asset.name));
		many = abm.BeginMultiLoad(u + "Icon/Item/itemicon", new[] { "itemicon_001_001", "itemicon_001_002" }, 1, () => seen.Add(many[0]._asset.name + "+" + many[1]._asset.name));
		int[] ids = rm.GetMultiAssetLoader().LoadMultiAsset(u + "Icon/CharS/idols_003", new[] { "idols_003", "idols_003_S" }, () => seen.Add("multi"));
		TestWorld.RunUntil(() => seen.Count == 4);

		Assert.Equal(new[] { "idols_001", "idols_002", "itemicon_001_001+itemicon_001_002", "multi" }.OrderBy(s => s), seen.OrderBy(s => s));
		Assert.IsType<Texture2D>(one._asset);
		Assert.Equal("idols_003_S", rm.GetMultiAssetLoader().GetAsset(ids[1]).name);
		Assert.Equal(0, abm.GetLoadingNum());
		// Read once: a copy, then nothing.
		Assert.IsType<Texture2D>(abm.GetAssetBundleOnce(one._id));
		Assert.Null(abm.GetAssetBundleOnce(one._id));
		foreach (string p in new[] { "idols_001", "idols_002", "itemicon", "idols_003" })
			Assert.Single(Paths(), x => x.EndsWith("/" + p));
	}

	// A download that fails reports to the error callback, marks the asset, and still runs its callback.
	[Fact]
	public void FailedLoad_ReportsErrorAndRunsCallback()
	{
		ResourceManager rm = Boot();
		List<string> errors = new List<string>();
		rm.SetErrorCallback(m => errors.Add(m));
		bool done = false;
		AssetBundleData d = rm.GetAssetbundleManager().BeginLoad(Gm.mainUrl + "IdolIncident/missing", "missing", 1, () => done = true);
		TestWorld.RunUntil(() => done);
		Assert.NotNull(d._error);
		Assert.Null(d._asset);
		Assert.Single(errors);
		Assert.Contains("IdolIncident/missing", errors[0]);
	}

	// Rule: an empty load list reports an error and leaves nothing loading.
	[Fact]
	public void EmptyLoadList_ReportsError()
	{
		ResourceManager rm = Boot();
		List<string> errors = new List<string>();
		rm.SetErrorCallback(m => errors.Add(m));
		AssetBundleLoadManager lm = rm.GetComponent<AssetBundleLoadManager>();
		lm.Load(new List<AssetBundleData>());
		Host.Frames(2);
		Assert.Equal(new[] { "assetbundledata not found." }, errors);
		Assert.Equal(0, lm.GetLoadingNum());
	}

	// A bulk download that cannot connect sends the game back to Title.
	[Fact]
	public void CacheUpdate_ConnectFailed_ReturnsToTitle()
	{
		ResourceManager rm = Boot();
		bool done = false;
		rm.GetAssetbundleManager().AssetBundleToCacheUpdate(new List<string> { "http://127.0.0.1:9/AssetBundles/a" }, () => done = true);
		TestWorld.RunUntil(() => Application.loadedLevelName == "Title");
		Assert.False(done);
	}

	// The first CRC list and the difference list give the assets to update; loading one records its new CRC locally.
	[Fact]
	public void CrcList_MarksChangedAndNew_LoadRecordsNewCrc()
	{
		AssetBundleManager abm = Boot().GetAssetbundleManager();
		if (File.Exists(LoadingScene.CRC_LIST_TEXT_PATH)) File.Delete(LoadingScene.CRC_LIST_TEXT_PATH);
		string u = Gm.assetUrl;
		Gm.StartCoroutine(Gm.FirstLoadCRCList(abm));
		TestWorld.RunUntil(() => Gm.ContainUpdateAsset(u + "Icon/CharS/idols_001"));

		Assert.True(Gm.ContainUpdateAsset(u + "Icon/Item/itemicon_001_002"));	// new in the difference list
		Assert.False(Gm.ContainUpdateAsset(u + "Icon/Item/itemicon_001_001"));	// same CRC
		string saved = File.ReadAllText(LoadingScene.CRC_LIST_TEXT_PATH);
		Assert.Contains("Icon/Item/itemicon_001_001,2001;", saved);
		Assert.DoesNotContain("idols_001", saved);

		bool loaded = false;
		abm.BeginLoad(u + "Icon/CharS/idols_001", "idols_001", 1, () => loaded = true);
		TestWorld.RunUntil(() => loaded);
		Assert.False(Gm.ContainUpdateAsset(u + "Icon/CharS/idols_001"));
		Assert.Contains("Icon/CharS/idols_001,1002;", File.ReadAllText(LoadingScene.CRC_LIST_TEXT_PATH));
	}

	// Rule: an update is due when no version is stored or the list's [Ver.N] is newer than the stored one.
	[Theory]
	[InlineData(-1, "[Ver.3]a,1;", true)]
	[InlineData(3, "[Ver.3]a,1;", false)]
	[InlineData(3, "[Ver.12]a,1;", true)]
	public void IsAssetUpdate_ComparesStoredVersion(int stored, string list, bool update)
	{
		Boot();
		if (stored >= 0) { PlayerPrefs.SetInt("CRCVer", stored); PlayerPrefs.SetInt("CRCDiffVer", stored); }
		Assert.Equal(new[] { update, update }, Gm.IsAssetUpdate(list, list));
	}

	// The bundle's CRC list loads through the manager, and a new list is saved with the CRC read from its URL.
	[Fact]
	public void UpdateList_LoadsThenSavesNewListWithItsCrc()
	{
		AssetBundleManager abm = Boot(TestWorld.Data("IdolIncident/AssetBundles/Android/CRC/updatelistcrc", "12345")).GetAssetbundleManager();
		string list = Gm.assetUrl + "CRC/assetbundleupdatelist";
		bool listed = false, saved = false;
		abm.GetCRCList(list, () => listed = true);
		TestWorld.RunUntil(() => listed);
		abm.SaveNewList(list, Gm.assetUrl + "CRC/updatelistcrc", () => saved = true);
		TestWorld.RunUntil(() => saved);
		Assert.Equal(new[] { "/IdolIncident/AssetBundles/Android/CRC/assetbundleupdatelist", "/IdolIncident/AssetBundles/Android/CRC/updatelistcrc", "/IdolIncident/AssetBundles/Android/CRC/assetbundleupdatelist" },
			Paths().Where(p => p.Contains("/CRC/")));
	}

	// Rule: two lists match only with the same paths and CRCs, in any order.
	[Theory]
	[InlineData("a,1;b,2;", "b,2;\na,1;", true)]
	[InlineData("a,1;b,2;", "a,1;b,3;", false)]
	[InlineData("a,1;b,2;", "a,1;", false)]
	[InlineData("a,1;b,2;", "a,1;c,2;", false)]
	public void UpdateList_Comparison(string mine, string other, bool same)
	{
		AssetBundleUpdateList a = new AssetBundleUpdateList(), b = new AssetBundleUpdateList();
		a.SetUpdateList(Text(mine));
		b.SetUpdateList(Text(other));
		Assert.Equal(same, a.Comparison(b));
	}

	static TextAsset Text(string s)
	{
		return (TextAsset)Activator.CreateInstance(typeof(TextAsset), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new object[] { System.Text.Encoding.UTF8.GetBytes(s) }, null);
	}

	// Rule: bulk caching and purging share one queue between the loaders: each URL fetched once, one completion callback.
	[Theory]
	[InlineData(false, 6)]
	[InlineData(true, 2)]
	public void CacheUpdateAndDelete_ShareOneQueue(bool delete, int count)
	{
		AssetBundleManager abm = Boot().GetAssetbundleManager();
		List<string> urls = Enumerable.Range(1, count).Select(i => Gm.assetUrl + "Bulk/b" + i).ToList();
		int done = 0;
		if (delete) abm.AssetBundleToCacheDelete(urls, () => done++);
		else abm.AssetBundleToCacheUpdate(urls, () => done++);
		TestWorld.RunUntil(() => done > 0);
		Host.Frames(10);
		Assert.Equal(1, done);
		Assert.Equal(urls.Select(x => new Uri(x).AbsolutePath).OrderBy(x => x), Paths().Where(p => p.Contains("/Bulk/")).OrderBy(x => x));
	}

	// Text from Resources and from a URL.
	[Fact]
	public void Text_FromResourcesAndFromUrl()
	{
		ResourceManager rm = Boot();
		TextFileReader reader = rm.GetTextFileReader();
		reader.TEXT_ASSET_FOLDER = "Text/";
		string shipped = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Text", "ForbiddenWord.bytes"));
		Assert.Equal(shipped, reader.ReadText("ForbiddenWord").text);

		TextFileLoader loader = new GameObject("Loader").AddComponent<TextFileLoader>();
		bool called = false;
		loader.LoadStart(Gm.mainUrl + "IdolIncident/LoadingBanner/LoadingBanner2.txt", () => called = true);
		Assert.False(loader.GetLoadCheck());
		TestWorld.RunUntil(() => loader.GetLoadCheck());
		Assert.True(called);
		Assert.StartsWith("1@2020/01/01 00:00:00@2099/12/31 23:59:59,", loader.m_str);
	}

	// Sprites from bundles (with their pivot) and a texture from a URL go onto objects.
	[Fact]
	public void SpritesAndTexture_IntoObjects()
	{
		string data = TestWorld.Data();
		File.WriteAllBytes(Path.Combine(data, "IdolIncident", "pic.png"), Png);
		Boot(data);
		LoadAssetSprite plain = new LoadAssetSprite();
		plain.Load("Icon/CharS/idols_001", "idols_001", (int)LoadAssetSprite.SpritePivotType.UP);
		GameObject holder = new GameObject("Holder");
		holder.AddComponent<SpriteRenderer>();
		LoadAssetSpriteManager manager = holder.AddComponent<LoadAssetSpriteManager>();
		manager.Load("Icon/CharS/idols_002", "idols_002", (int)LoadAssetSpriteManager.SpritePivotType.LEFT);
		GameObject pic = new GameObject("Pic");
		pic.AddComponent<SpriteRenderer>();
		pic.AddComponent<LoadTextureManager>().Load(Gm.mainUrl + "IdolIncident/pic.png", pic);
		TestWorld.RunUntil(() => plain.LoadCheck() && manager.LoadCheck() && pic.GetComponent<SpriteRenderer>().sprite != null);

		Assert.Equal("idols_001", plain.GetSprite().texture.name);
		Assert.Equal(plain.GetSprite().rect.height, plain.GetSprite().pivot.y);
		Assert.Same(manager.GetSprite(), holder.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal("idols_002", manager.GetSprite().texture.name);
		Assert.Equal(0f, manager.GetSprite().pivot.x);
		Assert.Equal(64f, pic.GetComponent<SpriteRenderer>().sprite.rect.width);
	}

	// SE (one-shot and loop), BGM and voice by name, at the volumes of GlobalManager's settings.
	[Fact]
	public void Sound_SeBgmVoice_PlayByName()
	{
		Boot();
		Gm.g_seVolume = 50; Gm.g_bgmVolume = 80; Gm.g_voiceVolume = 100; Gm.g_seMute = 0; Gm.g_bgmMute = 0; Gm.g_voiceMute = 0;
		BGMEffectManager sm = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();

		sm.EffectAudioPlayName(Gm.GetSeFilename(2));
		Assert.Equal(CriAtomSource.Status.Playing, Source(sm, "SE_002").status);
		Assert.Equal(0.5f, Source(sm, "SE_002").volume);
		int first = sm.EffectAudioPlayName("SE_010", true), second = sm.EffectAudioPlayName("SE_011", true);
		Assert.NotEqual(first, second);
		sm.EffectAudioStop(first);
		Assert.Equal(CriAtomSource.Status.Stop, Source(sm, "SE_010").status);
		Assert.Equal(CriAtomSource.Status.Playing, Source(sm, "SE_011").status);

		sm.BGMAudioDownloadAndPlayOfURL(Gm.assetUrl, "Sound/BGM/bgm_001", Gm.GetBgmFilename(1), true);
		string voice = Gm.GetPrefabFilename((int)GlobalManager.ASSET_FILE_NAME.VOICE, 1, 7);
		sm.VoiceAudioDownloadAndPlayOfURL(Gm.assetUrl, Gm.GetAssetFileName((int)GlobalManager.ASSET_FILE_NAME.VOICE, 1, 7), voice, true, false, 1);
		TestWorld.RunUntil(() => Source(sm, "BGM_001") != null && Source(sm, voice) != null);
		Assert.Equal(CriAtomSource.Status.Playing, Source(sm, "BGM_001").status);
		Assert.True(Source(sm, "BGM_001").loop);
		Assert.Equal(0.8f, Source(sm, "BGM_001").volume);
		Assert.Equal(5, sm.GetComponents<CriAtomSource>().Length);	// SE, two loop slots, BGM, voice: one each
		Assert.True(sm.VoiceAudioPlayFlag(0));
		Assert.True(sm.IsLoadedVoiceFile(1, 7));
	}

	// Rule: play volume = asked volume x setting / 100; mute gives 0.
	[Theory]
	[InlineData(50, 0, 80, 0.4f)]
	[InlineData(100, 1, 100, 0f)]
	public void SeVolume_ScaledBySettingAndMute(int setting, int mute, int volume, float expected)
	{
		Boot();
		Gm.g_seVolume = setting; Gm.g_seMute = mute;
		BGMEffectManager sm = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		sm.EffectAudioPlayName("SE_001", false, volume);
		Assert.Equal(expected, Source(sm, "SE_001").volume, 3);
		Gm.g_seVolume = 50; Gm.g_seMute = 0;
	}

	// Rule: SE and BGM names are the 3-digit id.
	[Fact]
	public void SoundFileNames()
	{
		Boot();
		Assert.Equal("SE_002", Gm.GetSeFilename(2));
		Assert.Equal("BGM_012", Gm.GetBgmFilename(12));
	}

	// Rule: web pages get a cache-buster of the time (year, month, day, hour, minute, millisecond).
	[Fact]
	public void WebUrl_HasTimeCacheBuster()
	{
		Boot();
		DateTime now = DateTime.Now;
		string url = Gm.GetWebURL((int)GlobalManager.WEB_URL.HELP);
		string page = Gm.mainUrl + "IdolIncident/web/help.html?";
		Assert.StartsWith(page, url);
		string stamp = url.Substring(page.Length);
		Assert.Matches("^[0-9]+$", stamp);
		Assert.StartsWith("" + now.Year + now.Month + now.Day + now.Hour, stamp);
	}

	// The latency estimate reports done after the estimator runs.
	[Fact]
	public void LatencyEstimate_DoneAfterInitialize()
	{
		Boot();
		EstimateSoundLatency est = new GameObject("Latency").AddComponent<EstimateSoundLatency>();
		Assert.False(est.CheckEstimatorStatus());
		est.InitializeEstimator();
		TestWorld.RunUntil(() => est.CheckEstimatorStatus(), 30);
		est.FinalizeEstimator();
	}
}
