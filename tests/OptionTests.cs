// Issue 14 jobs 2, 3, 5, 6, 7: sound and live settings, take-over, story select tiles, ipic, the other calls.
// Nothing in the code opens these dialogs and tiles (their scene assets did): each is placed as its
// asset would hold it and reached by its public entry, as its opener would.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class OptionTests
{
	static T Place<T>(string path) where T : Component
	{
		return (T)Placeholders.Place(GameObject.Find(path), typeof(T));
	}

	static GlobalManager Gm { get { return SingletonMonoBehaviour<GlobalManager>.Instance; } }

	// Job 2 (sound): a muted SE shows its mute button; unmuting, then dragging the SE slider and
	// letting go applies the volume to the sound manager; it is kept on close; back goes to the
	// title the options were opened from.
	[Fact]
	public void Sound_UnmuteAndDragSe_AppliedOnRelease_KeptOnClose()
	{
		TestWorld.Boot("Option");
		Gm.g_seVolume = 50;
		Gm.g_seMute = 1;
		OptionDialog dialog = Place<OptionDialog>("UICamera/Anchor/Dialog/Dialog_0701");
		Host.Frames(1);
		dialog.DrawDialog();
		string w = "Dialog_0701/W_Dialog/";
		Assert.True(TestWorld.Active(w + "B_Viewing_SEMute"));
		Host.Tap(w + "B_Viewing_SEMute");
		Assert.Equal(0, Gm.g_seMute);
		Assert.True(TestWorld.Active(w + "B_Viewing_SE"));

		BGMEffectManager sound = Host.Find("SoundManager").GetComponent<BGMEffectManager>();
		FieldInfo applied = typeof(BGMEffectManager).GetField("m_seVolume", BindingFlags.NonPublic | BindingFlags.Instance);
		Host.Tap(w + "SESlider/Background/BarStartPosition/ThumbButton");	// held
		Host.Find(w + "SESlider").GetComponent<tk2dUIScrollbar>().Value = 0.8f;	// dragged
		Assert.Equal(50, applied.GetValue(sound));
		Host.Key("Mouse0");
		Host.Frames(1);		// let go
		Assert.Equal(80, applied.GetValue(sound));

		Host.Tap(w + "B_DialogClose");
		Assert.Equal(80, Gm.g_seVolume);
		Gm.g_oldScene.Add((int)SceneState.SCENE_TITLE);
		Host.Tap("m_backButton");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Title");
	}

	// Job 2 (live): opened in the live story, the dialog shows the kept quality and timing; cancel
	// drops the changes; the timing button starts the timing-only tutorial game, back to the live story.
	[Fact]
	public void LiveSettings_CancelKeepsSettings_TimingFromLiveStory()
	{
		TestWorld.Boot("LiveStory");
		Gm.g_quality = 1;
		Gm.g_timingNum = 3;
		QualityDialog dialog = Place<QualityDialog>("UICamera/Anchor/Dialog/Dialog_0705");
		dialog.Draw();
		string c = "Dialog_0705/W_Dialog/ScrollArea/Content/";
		Assert.True(TestWorld.Active(c + "SortCategory1/Sort2/S_CheckMark"));
		Assert.Equal("3", TestWorld.Text(c + "NotesTiming/F_TimingSetNum"));
		Host.Tap(c + "SortCategory1/Sort1");
		Host.Tap(c + "NotesTiming/B_BackToZero");
		Assert.Equal("0", TestWorld.Text(c + "NotesTiming/F_TimingSetNum"));
		Host.Tap("Dialog_0705/W_Dialog/B_DialogCancel");
		Assert.Equal(1, Gm.g_quality);
		Assert.Equal(3, Gm.g_timingNum);

		dialog.Draw();
		Assert.True(TestWorld.Active(c + "SortCategory1/Sort2/S_CheckMark"));
		Assert.Equal("3", TestWorld.Text(c + "NotesTiming/F_TimingSetNum"));
		Host.Tap(c + "NotesTiming/B_TimingSetting");
		TestWorld.RunUntil(() => Application.loadedLevelName == "TutorialGame");
		Assert.Equal(TutorialGameScene.SceneType.TimingOnly, TutorialGameScene.g_sceneType);
		Assert.Equal(SceneDataList.SCENE_ID.LiveStory, TutorialGameScene.g_backScene);
	}

	// Job 3: with no code issued yet the dialog says so; reissuing shows the new code. Taking over
	// sends the typed code and password without spaces or line breaks, then Title starts again and
	// logs in.
	[Fact]
	public void TakeOver_NoCodeYet_Reissue_TakeOverRestartsTitle()
	{
		string data = TestWorld.Data("login.loginInheritingMethod", TestWorld.Edit("login.loginInheritingMethod", j => { j["liresUc"] = ""; j["liresUp"] = ""; }));
		TestWorld.Boot("Option", data);
		TakeOverDialog show = Place<TakeOverDialog>("UICamera/Anchor/Dialog/Dialog_0702");
		Host.Frames(1);
		show.DrawDialog();
		TestWorld.RunUntil(() => TestWorld.Methods().Contains("login.loginInheritingMethod"), 10);
		Host.Frames(1);
		Assert.Equal(DialogTextData.TextData[136], TestWorld.Text("Dialog_0702/W_Dialog/TextBox/F_Text1"));
		Assert.Equal(Gm.UserId.ToString(), TestWorld.Sent("login.loginInheritingMethod", "creqUi"));
		Host.Tap("Dialog_0702/W_Dialog/B_DialogOK");
		Assert.Equal("AB12CD34", TestWorld.Text("Dialog_0702/W_Dialog/F_TextID"));
		Assert.Equal(DialogTextData.TextData[141], TestWorld.Text("Dialog_0702/W_Dialog/TextBox/F_Text1"));

		TakeOverStartDialog start = Place<TakeOverStartDialog>("UICamera/Anchor/Dialog/Dialog_0703");
		start.DrawDialog("uuid-1", "and", "test");
		Host.TypeText("InputFieldID/m_inputLabel", "AB12 CD34\n");
		Host.TypeText("InputFieldPassword/m_inputLabel", " pass\n1234");
		Host.Tap("Dialog_0703/W_Dialog/B_DialogTakeover");
		Assert.Equal("AB12CD34", TestWorld.Sent("login.loginInheritingStartMethod", "lireqUc"));
		Assert.Equal("pass1234", TestWorld.Sent("login.loginInheritingStartMethod", "lireqUp"));
		TestWorld.RunUntil(() => TestWorld.Methods().Contains("login.loginMethod"));
		Assert.Equal("Title", Application.loadedLevelName);
	}

	// Job 5: a shut idol tile shows its icon and ignores taps; a new unlock-condition tile with an
	// item reward shows the reward and opens its story as new.
	[Fact]
	public void StorySelect_ShutIdolTileIgnored_NewTermTileOpensStory()
	{
		TestWorld.Boot("StorySelect");
		StorySelectCharChose idol = Place<StorySelectCharChose>("UICamera/Anchor/StoryList/PR_IdolStorySelect2");
		idol.SetCharNumber(4);
		idol.SetCharIconLoad(4);
		idol.SetNotOpenImage(false);
		SpriteRenderer icon = Host.Find("PR_IdolStorySelect2/m_idolIconScript").GetComponentInChildren<SpriteRenderer>();
		TestWorld.RunUntil(() => icon.sprite != null, 60);
		Assert.Equal("Idols_004", icon.sprite.name);
		Host.Tap("PR_IdolStorySelect2/B_Button");
		Host.Frames(30);
		Assert.Equal("StorySelect", Application.loadedLevelName);

		StorySelectOpenTerm term = Place<StorySelectOpenTerm>("UICamera/Anchor/StoryList/PR_OpenTermsSelect3");
		term.SetStoryID(12);
		term.SetState(1);
		term.SetReward(new ItemData { idIi = 3, idIn = "回復ドリンク", idIgu = 2 });
		Assert.Equal("【達成報酬】回復ドリンク×2", TestWorld.Text("PR_OpenTermsSelect3/F_RewardText"));
		Assert.True(TestWorld.Active("PR_OpenTermsSelect3/S_MenuNew"));
		Host.Tap("PR_OpenTermsSelect3/B_Button");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Story");
		Assert.Equal(12, Gm.g_storySelectOpenTermIndex);
		Assert.True(Gm.g_storySelectOpenNewFlag);
	}

	// Job 6: a request with its type and a time limit chosen in the sort dialog; like toggles on a
	// picture and a gift is taken once.
	[Fact]
	public void Ipic_RequestWithTimeLimit_LikeAndGift()
	{
		TestWorld.Boot("Ipic");
		Place<IpicRequestObj>("UICamera/Anchor/IpicRequest");
		Host.Frames(1);
		Assert.Equal("1時間", TestWorld.Text("IpicRequest/m_endingTimeTm"));
		Host.Tap("IpicRequest/m_button[3]");
		Host.Tap("IpicTimeSet/SortCategory1/Sort3");
		Host.Tap("m_dialog/W_Dialog/B_DialogOK");
		Assert.Equal("12時間", TestWorld.Text("IpicRequest/m_endingTimeTm"));
		Host.Tap("IpicRequest/m_button[1]");	// item
		Host.Tap("IpicRequest/m_button[4]");	// send
		Assert.Equal("2", TestWorld.Sent("ipic.ipicOfferMethod", "ioreqRty"));
		Assert.Equal("3", TestWorld.Sent("ipic.ipicOfferMethod", "ioreqRti"));

		PR_IpicObj picture = Place<PR_IpicObj>("UICamera/Anchor/Ipic/DownObject/PictureDetail/PR_IpicObj");
		Host.Frames(1);
		picture.SetPresent(true);
		Color on = new Color32(0xFE, 0x58, 0x07, 0xFF), grey = new Color32(0x79, 0x79, 0x79, 0xFF);
		Host.Tap("PR_IpicObj/B_Good");
		Assert.Equal(on, picture.m_goodNumberTkTm.color);
		Host.Tap("PR_IpicObj/B_Good");
		Assert.Equal(grey, picture.m_goodNumberTkTm.color);
		Host.Tap("PR_IpicObj/B_Present");
		Assert.Equal(grey, picture.m_presentTkSp[0].color);
		Host.Tap("PR_IpicObj/B_Present");
		Assert.Equal(grey, picture.m_presentTkSp[0].color);
	}

	// Job 7: the calls send their m_data (the present id beyond int range, the common fields) and
	// call back with the reply.
	[Fact]
	public void OtherCalls_SendData_CallBackWithReply()
	{
		TestWorld.Boot("Game", TestWorld.Data("present.presentReceptionMethod", "{\"state\":\"0\",\"key\":\"\",\"cresSt\":\"2026/12/13 19:00:00\"}"));
		GameObject connect = new GameObject("Connect");
		presentReceptionMethodConnect reception = connect.AddComponent<presentReceptionMethodConnect>();
		reception.m_data.creqUi = Gm.UserId;
		reception.m_data.creqSi = "session-9";
		reception.m_data.presPi = 3000000000L;
		bool called = false;
		reception.connect(() => called = true, true);
		TestWorld.RunUntil(() => called, 100);
		Assert.Equal("3000000000", TestWorld.Sent("present.presentReceptionMethod", "presPi"));
		Assert.Equal("session-9", TestWorld.Sent("present.presentReceptionMethod", "creqSi"));
		Assert.Equal("2026/12/13 19:00:00", (string)reception.resultData["cresSt"]);

		webInviteCheckMethodConnect invite = connect.AddComponent<webInviteCheckMethodConnect>();
		invite.m_data.userId = "1001";
		invite.m_data.inviteUserId = "2002";
		called = false;
		invite.connect(() => called = true, false);
		TestWorld.RunUntil(() => called, 100);
		Assert.Equal("2002", TestWorld.Sent("web.webInviteCheckMethod", "inviteUserId"));
	}
}
