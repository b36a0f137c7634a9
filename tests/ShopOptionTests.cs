// Shop, options and settings, take-over, opening movie, story select, ipic, other calls.
using System;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class ShopOptionTests
{
	// A component at PATH, as the scene or prefab asset would hold it (serialized fields filled).
	static T Place<T>(string path) where T : Component
	{
		return (T)Placeholders.Place(GameObject.Find(path), typeof(T));
	}

	static string State(string path)
	{
		Animator[] a = Host.Find(path).GetComponents<Animator>();
		return a.Length > 0 ? a[0].CurrentStateName : null;
	}

	static GlobalManager Gm { get { return SingletonMonoBehaviour<GlobalManager>.Instance; } }

	// The gem balance (free + paid) is shown; the gem shop lists the server's packs, and
	// buying one stays unpaid: nothing is sent to the server and the balance is unchanged; back
	// returns to the scene the shop was entered from.
	[Fact]
	public void Shop_ShowsGems_GemPurchaseStaysUnpaid_BackReturns()
	{
		TestWorld.Boot("Empty");
		FadeInOut.LoadSceneFade("Shop", 0.5f, Color.white);
		TestWorld.RunUntil(() => Application.loadedLevelName == "Shop");
		Host.Frames(60);	// the fade in
		Assert.Equal("150", TestWorld.Text("UserStatus/F_Jewel"));	// 120 + 30

		Host.Tap("TransButton/B_BuyJem");
		Assert.Equal("DialogIn_AN", State("Dialog_0901"));
		Assert.Equal("合計桜ジェム 150", TestWorld.Text("Dialog_0901/W_Dialog/F_MySakura"));
		Assert.Equal("桜ジェム×10", TestWorld.Text("Item1/F_Name"));
		Assert.Equal("¥1200", TestWorld.Text("Item3/F_Price"));
		Assert.False(TestWorld.Active("Dialog_0901/W_Dialog/Item4"));

		Host.Tap("Item1/B_Buy");
		Assert.Equal(new[] { "shop.shopMethod" }, TestWorld.Methods().ToArray());
		Assert.Equal("合計桜ジェム 150", TestWorld.Text("Dialog_0901/W_Dialog/F_MySakura"));
		Host.Tap("Dialog_0901/W_Dialog/B_Close");
		Assert.Equal("DialogOut_AN", State("Dialog_0901"));
		Assert.Equal("150", TestWorld.Text("UserStatus/F_Jewel"));

		Host.Tap("Shop_Right/B_Back");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Empty");
	}

	// BuySakuraGemDialog: only a paid purchase (here a test's own receipt) sends the receipt with
	// the pack's id; the balance then follows the server's reply.
	[Fact]
	public void Shop_PaidGemPurchase_SendsReceipt_ShowsServerBalance()
	{
		string reply = TestWorld.Edit("shop.shopBuyMethod", j => j["gcresUd"]["udCj"] = 170);
		TestWorld.Boot("Shop", TestWorld.Data("shop.shopBuyChargeMethod", reply));
		Host.Tap("TransButton/B_BuyJem");
		Billing.Store.TestReceipt = "receipt-1";
		Billing.Store.TestSignature = "signature-1";
		Host.Tap("Item2/B_Buy");
		Assert.Equal("2", TestWorld.Sent("shop.shopBuyChargeMethod", "sbcreqCi"));
		Assert.Equal("receipt-1", TestWorld.Sent("shop.shopBuyChargeMethod", "sbcreqTi"));
		Assert.Equal("signature-1", TestWorld.Sent("shop.shopBuyChargeMethod", "sbcreqAsk"));
		Assert.Equal("合計桜ジェム 200", TestWorld.Text("Dialog_0901/W_Dialog/F_MySakura"));
	}

	// Recovery: stamina by gems shows the cost (10 of 150 gems) and the stamina after,
	// buys with the recovery's id and price, then shows the result; battle points by item list
	// only the battle-point items and use the chosen item's id.
	[Fact]
	public void Shop_RecoveryWithGemsOrItems_SendsIdAndPrice()
	{
		TestWorld.Boot("Shop");
		Host.Tap("TransButton/B_EnergyRecovery");
		Host.Tap("Dialog_0013/W_Dialog/B_DialogJemUse");
		Host.Frames(15);
		Assert.Equal("150個", TestWorld.Text("Dialog_0014/W_Dialog/FallObjecta/F_Number_L"));
		Assert.Equal("140個", TestWorld.Text("Dialog_0014/W_Dialog/FallObjecta/F_Number_R"));
		Assert.Equal("105", TestWorld.Text("Dialog_0014/W_Dialog/RecoveryObject/F_Number_R"));	// 45 + 60
		Host.Tap("Dialog_0014/W_Dialog/B_DialogOK");
		Assert.Equal("1", TestWorld.Sent("shop.shopBuyMethod", "sbreqBi"));
		Assert.Equal("10", TestWorld.Sent("shop.shopBuyMethod", "sbreqBm"));
		Assert.Equal("DialogIn_AN", State("Dialog_0018"));
		Host.Tap("Dialog_0018/W_Dialog/B_DialogOK");

		Host.Tap("TransButton/B_ButtoleRecovery");
		Host.Tap("Dialog_0013/W_Dialog/B_DialogItemUse");
		Host.Frames(15);
		Assert.Equal("対戦バッジ回復", TestWorld.Text("PR_ItemList1/F_ItemTitle"));
		Assert.Null(Host.Find("PR_ItemList2"));
		Host.Tap("PR_ItemList1/B_Use");
		Host.Tap("Dialog_0004/W_Dialog/B_DialogOK");
		Assert.Equal("2", TestWorld.Sent("profile.profileItemUseMethod", "piureqIi"));
	}

	// Dress storage and the gem check: storage costing 20 of 150 gems is bought with its
	// id and price; costing more than free + paid gems (151) it asks to buy gems instead.
	[Fact]
	public void Shop_DressStorage_BoughtWithinGems_ElseAsksToBuyGems()
	{
		TestWorld.Boot("Shop");
		Host.Tap("TransButton/B_DressIncrease");
		Assert.Equal("DialogIn_AN", State("Dialog_0014"));
		Host.Tap("Dialog_0014/W_Dialog/B_DialogOK");
		Assert.Equal("3", TestWorld.Sent("shop.shopBuyMethod", "sbreqBi"));
		Assert.Equal("20", TestWorld.Sent("shop.shopBuyMethod", "sbreqBm"));

		TestWorld.Boot("Shop", TestWorld.Data("shop.shopMethod", TestWorld.Edit("shop.shopMethod", j => j["sresBm"] = new JsonArray(10, 10, 151))));
		Host.Tap("TransButton/B_DressIncrease");
		Assert.Equal("DialogIn_AN", State("Dialog_0003"));
		Assert.Equal(DialogTextData.TextData[115], TestWorld.Text("Dialog_0003/W_Dialog/F_DialogText"));
		Assert.DoesNotContain("shop.shopBuyMethod", TestWorld.Methods());
	}

	// Live: quality, cut-in, note SE, timing offset and lane type are kept on OK (the lane
	// type in PlayerPrefs too); practice starts the tutorial game alone, back to the menu.
	[Fact]
	public void LiveSettings_KeptOnOk_PracticeStartsTheTutorialGame()
	{
		TestWorld.Boot("Option");
		Gm.g_quality = Gm.g_cutin = Gm.g_notesSE = Gm.g_timingNum = Gm.gameLine = 0;
		QualityDialog dialog = Place<QualityDialog>("UICamera/Anchor/Dialog/Dialog_0705");
		dialog.Draw();
		string c = "Dialog_0705/W_Dialog/ScrollArea/Content/";
		Host.Tap(c + "SortCategory1/Sort3");
		Assert.True(TestWorld.Active(c + "SortCategory1/Sort3/S_CheckMark"));
		Assert.False(TestWorld.Active(c + "SortCategory1/Sort1/S_CheckMark"));
		Host.Tap(c + "CutInQuality/Sort2");
		Host.Tap(c + "NotesSEChange/SEButtonOff/B_SEOff_Off");
		Host.Tap(c + "NotesTiming/B_BackToLeft");
		Host.Tap(c + "NotesTiming/B_BackToLeft");
		Assert.Equal("-2", TestWorld.Text(c + "NotesTiming/F_TimingSetNum"));
		Host.Tap(c + "NotesLineType/Sort3");
		Host.Tap("Dialog_0705/W_Dialog/B_DialogOK");
		Assert.Equal(new[] { 2, 1, 1, -2, 2 }, new[] { Gm.g_quality, Gm.g_cutin, Gm.g_notesSE, Gm.g_timingNum, Gm.gameLine });
		Assert.Equal(2, PlayerPrefs.GetInt("lineNum"));

		Host.Tap(c + "NotesTapPractice/B_Practice");
		TestWorld.RunUntil(() => Application.loadedLevelName == "TutorialGame");
		Assert.Equal(TutorialGameScene.SceneType.GameOnly, TutorialGameScene.g_sceneType);
		Assert.Equal(SceneDataList.SCENE_ID.Menu, TutorialGameScene.g_backScene);
	}

	static object Field(object o, string name)
	{
		return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	// The opening movie is loaded from the server's address; a tap skips it and, out of the
	// tutorial, goes back to story select.
	[Fact]
	public void Opening_PlaysServerMovie_TapSkipsToStorySelect()
	{
		TestWorld.Boot("Empty");
		Gm.g_storySelectOpenTermIndex = 3;
		Gm.g_tutorialState = 0;
		Host.Scene("Opening");
		MediaPlayerCtrl video = UnityEngine.Object.FindObjectOfType<MediaPlayerCtrl>();
		TestWorld.RunUntil(() => video.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, 10);
		Assert.Equal(Host.Server.Url + "/IdolIncident/Movie/StoryMovie3.mp4", Field(video, "m_url"));

		Assert.Equal("tapped (touch) m_objVideo", Host.Tap("m_objVideo"));
		TestWorld.RunUntil(() => Application.loadedLevelName == "StorySelect");
	}

	// OpeningScene: in the tutorial (state 1) a skip goes on to the story (state 2); the sound
	// fades out linearly over 0.5 s, half at half time.
	[Fact]
	public void Opening_SkippedInTutorial_FadesVolume_GoesToStory()
	{
		TestWorld.Boot("Empty");
		Gm.g_tutorialState = 1;
		Host.Scene("Opening");
		MediaPlayerCtrl video = UnityEngine.Object.FindObjectOfType<MediaPlayerCtrl>();
		TestWorld.RunUntil(() => video.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, 10);
		Lean.LeanTouch.SimulateTap(Vector2.zero);
		Assert.Equal(1f, (float)Field(video, "m_volume"));
		Host.Frames(7);		// 7/30 s: 1 - 0.2333 / 0.5
		Assert.Equal(0.5333f, (float)Field(video, "m_volume"), 3);
		Host.Frames(8);		// past 0.5 s
		Assert.Equal(0f, (float)Field(video, "m_volume"));
		TestWorld.RunUntil(() => Application.loadedLevelName == "Story");
		Assert.Equal(2, Gm.g_tutorialState);
	}

	// An idol tile opens that idol's story; an unlock-condition tile shows its progress,
	// stays shut until complete, and a movie tile then opens the opening movie.
	[Fact]
	public void StorySelect_IdolAndUnlockTiles_SelectTheirStory()
	{
		TestWorld.Boot("StorySelect");
		StorySelectCharChose idol = Place<StorySelectCharChose>("UICamera/Anchor/StoryList/PR_IdolStorySelect1");
		idol.SetCharNumber(4);
		idol.SetIdolName("鳳京 奏");
		idol.SetStoryNumber(3);
		idol.SetNotOpenImage(true);
		idol.SetCharIconLoad(4);	// the loaded icon is drawn on the tile
		TestWorld.RunUntil(() => !idol.m_idolIconScript.transform.FindChild("S_Element").gameObject.activeSelf, 100);
		Assert.StartsWith("tapped", Host.Tap("PR_IdolStorySelect1/B_Button"));
		TestWorld.RunUntil(() => Application.loadedLevelName == "Story");
		Assert.Equal(4, Gm.g_storySelectIdolIndex);

		TestWorld.Boot("StorySelect");
		StorySelectOpenTerm term = Place<StorySelectOpenTerm>("UICamera/Anchor/StoryList/PR_OpenTermsSelect2");
		term.SetStoryID(7);
		term.SetUnit(3, 5);
		term.SetAchive("60%");
		Assert.Equal("3/5", TestWorld.Text("PR_OpenTermsSelect2/F_Unit"));
		Assert.Equal("60%", TestWorld.Text("PR_OpenTermsSelect2/F_Achievedrate"));
		Host.Tap("PR_OpenTermsSelect2/B_Button");
		Assert.Equal("StorySelect", Application.loadedLevelName);

		term.SetUnit(5, 5);
		term.SetMovieIcon(1);
		Host.Tap("PR_OpenTermsSelect2/B_Button");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Opening");
		Assert.Equal(7, Gm.g_storySelectOpenTermIndex);
	}

	// A seen picture tile opens its detail; a new one is marked seen on the server first;
	// favourite toggles; a request is sent with its type.
	[Fact]
	public void Ipic_TilesDetailFavouriteAndRequest()
	{
		TestWorld.Boot("Ipic");
		PR_IpicItem seen = Place<PR_IpicItem>("UICamera/Anchor/Ipic/Content/PR_IpicItem1");
		seen.m_ipicNumber = 12;
		seen.m_goodNumber = 5;
		seen.m_pictureTm.text = "海の写真";
		Host.Tap("Content/PR_IpicItem1");
		Assert.Equal("海の写真", TestWorld.Text("IpicDetail/F_PictureText"));
		Assert.Equal("5", TestWorld.Text("IpicDetail/F_GoodNum"));

		PR_IpicItem fresh = Place<PR_IpicItem>("UICamera/Anchor/Ipic/Content/PR_IpicItem2");
		fresh.m_newFlag = true;
		fresh.m_ipicNumber = 13;
		fresh.m_pictureTm.text = "新しい写真";
		Host.Tap("Content/PR_IpicItem2");
		Assert.Equal("13", TestWorld.Sent("ipic.ipicUpdateMethod", "iureqIi"));
		Assert.Equal("3", TestWorld.Sent("ipic.ipicUpdateMethod", "iureqUt"));
		Assert.Equal("4", TestWorld.Sent("ipic.ipicUpdateMethod", "iureqUf"));
		Assert.Equal("新しい写真", TestWorld.Text("IpicDetail/F_PictureText"));

		Place<PR_IpicObj>("UICamera/Anchor/Ipic/DownObject/PictureDetail/PR_IpicObj");
		Host.Frames(1);
		tk2dSprite favourite = Host.Find("PR_IpicObj/B_Favorite/Up/ButtonSprite").GetComponent<tk2dSprite>();
		Host.Tap("PR_IpicObj/B_Favorite");
		Assert.Equal((Color)new Color32(0xFF, 0x41, 0x05, 0xFF), favourite.color);
		Host.Tap("PR_IpicObj/B_Favorite");
		Assert.Equal((Color)new Color32(0x79, 0x79, 0x79, 0xFF), favourite.color);

		Place<IpicRequestObj>("UICamera/Anchor/IpicRequest");
		Host.Frames(1);
		Host.Tap("IpicRequest/m_button[2]");	// coin
		Assert.True(TestWorld.Active("IpicRequest/m_buttonOnObj[2]"));
		Assert.False(TestWorld.Active("IpicRequest/m_buttonOnObj[0]"));
		Host.Tap("IpicRequest/m_button[4]");	// send
		Assert.Equal("3", TestWorld.Sent("ipic.ipicOfferMethod", "ioreqRty"));
	}

	// The other calls send their m_data to the server and call back.
	[Fact]
	public void OtherCalls_SendTheirDataAndCallBack()
	{
		TestWorld.Boot("Empty");
		GameObject connect = new GameObject("Connect");
		int done = 0;
		Action<Action<BaseConnect.onComplete>> call = start => { int before = done; start(() => done++); TestWorld.RunUntil(() => done == before + 1, 100); };

		call(cb => connect.AddComponent<presentMethodConnect>().connect(cb, false));
		presentReceptionMethodConnect reception = connect.AddComponent<presentReceptionMethodConnect>();
		reception.m_data.presPi = 9000000001L;
		call(cb => reception.connect(cb, false));
		call(cb => connect.AddComponent<missionMethodConnect>().connect(cb, false));
		call(cb => connect.AddComponent<storyMethodConnect>().connect(cb, false));
		storyPlayMethodConnect play = connect.AddComponent<storyPlayMethodConnect>();
		play.m_data.sreqSc = 2;
		play.m_data.sreqSi = 5;
		call(cb => play.connect(cb, false));
		storyEndMethodConnect end = connect.AddComponent<storyEndMethodConnect>();
		end.m_data.sreqSi = 5;
		call(cb => end.connect(cb, false));
		call(cb => connect.AddComponent<optionHelpMethodConnect>().connect(cb, false));
		call(cb => connect.AddComponent<optionInheritingMethodConnect>().connect(cb, false));
		webGiftCheckMethodConnect giftCheck = connect.AddComponent<webGiftCheckMethodConnect>();
		giftCheck.m_data.serialCode = "GIFT-0001";
		call(cb => giftCheck.connect(cb, false));
		webGiftMethodConnect gift = connect.AddComponent<webGiftMethodConnect>();
		gift.m_data.serialCode = "GIFT-0001";
		call(cb => gift.connect(cb, false));
		webInviteCheckMethodConnect inviteCheck = connect.AddComponent<webInviteCheckMethodConnect>();
		inviteCheck.m_data.inviteUserId = "1002";
		call(cb => inviteCheck.connect(cb, false));
		webInviteMethodConnect invite = connect.AddComponent<webInviteMethodConnect>();
		invite.m_data.inviteUserId = "1002";
		call(cb => invite.connect(cb, false));

		Assert.Equal(new[] { "present.presentMethod", "present.presentReceptionMethod", "mission.missionMethod", "story.storyMethod",
			"story.storyPlayMethod", "story.storyEndMethod", "option.optionHelpMethod", "option.optionInheritingMethod",
			"web.webGiftCheckMethod", "web.webGiftMethod", "web.webInviteCheckMethod", "web.webInviteMethod" }, TestWorld.Methods().ToArray());
		Assert.Equal("9000000001", TestWorld.Sent("present.presentReceptionMethod", "presPi"));
		Assert.Equal("2", TestWorld.Sent("story.storyPlayMethod", "sreqSc"));
		Assert.Equal("5", TestWorld.Sent("story.storyEndMethod", "sreqSi"));
		Assert.Equal("GIFT-0001", TestWorld.Sent("web.webGiftMethod", "serialCode"));
		Assert.Equal("1002", TestWorld.Sent("web.webInviteMethod", "inviteUserId"));
	}
}
