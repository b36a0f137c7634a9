// The debug launcher and the live story rows; the live story screen's start.
// Nothing in the code opens the unlock and rival dialogs (the LiveStory scene asset did): each is placed as
// its asset would hold it and reached by its public entry, as its opener would.
using System;
using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LiveStoryTests
{
	static T Place<T>(string path) where T : Component
	{
		// The one LiveStoryScene placed there, else one as the asset would hold it (placeholder lookup).
		return GameObject.Find(path).GetComponent<T>();
	}

	static GlobalManager Gm { get { return SingletonMonoBehaviour<GlobalManager>.Instance; } }

	// The launcher takes the saved timing, measures the latency, and starts the game with
	// the difficulty, auto play, 3D quality, lane type and music offset chosen.
	[Fact]
	public void Launcher_SavedTimingAndChoices_StartTheGame()
	{
		TestWorld.Boot("Empty");
		PlayerPrefs.SetInt("timingNum", 4);
		PlayerPrefs.SetFloat("audioDelay", 0.1f);
		Host.Scene("Select");
		Host.Frames(5);		// the latency measurement
		Assert.Equal(4, Gm.g_timingNum);
		Assert.Equal(0.1f, Gm.g_audioDelay);
		Assert.True(Gm.TOOL_MODE);

		GameObject.Find("m_baseObj/Difficulty/Dropdown").GetComponent<Dropdown>().value = 2;
		GameObject.Find("m_baseObj/Auto/Dropdown").GetComponent<Dropdown>().value = 1;
		GameObject.Find("m_baseObj/3DMode/Dropdown").GetComponent<Dropdown>().value = 2;
		GameObject.Find("m_baseObj/LineType/Dropdown").GetComponent<Dropdown>().value = 1;
		Host.TypeText("m_baseObj/MusicDef/InputField", "20");
		Host.Tap("StartButton");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Game");
		Assert.Equal(3, Gm.g_selectData.Difficulty);
		Assert.Equal(3, Gm.gameLevel);
		Assert.True(Gm.AUTO_MODE);
		Assert.Equal(2, Gm.g_quality);
		Assert.Equal(1, Gm.gameLine);
		Assert.Equal(20, Gm.musicDifferenceMilli);
	}

	// The live story screen fills the guest rows from live.liveFriendMethod and then lets
	// the fade go; the song's medal dialog opens on the reward reply; the picked guest is sent with
	// the unit call before the Game scene.
	[Fact]
	public void LiveStory_GuestRowsFromReply_PickedGuestSentWithUnitCall()
	{
		TestWorld.Boot("Empty");
		FadeInOut.SceneChangeWaitFlagSetting(true);
		FadeInOut.LoadSceneFade("LiveStory", 0.5f, Color.white);
		TestWorld.RunUntil(() => Application.loadedLevelName == "LiveStory" && !FadeInOut.Fading);
		Assert.Equal("ライバルC", TestWorld.Text("List/FriendSelect2/F_UserName"));
		Assert.Equal("1", TestWorld.Text("FriendSelect/F_FriendNumber"));

		Host.Tap("m_musicFeeButton");
		Assert.Equal("25000", TestWorld.Text("Dialog_0301/W_Dialog/F_MyHiScore"));
		Host.Tap("Dialog_0301/W_Dialog/B_DialogClose");

		Host.Tap("List/FriendSelect1");
		Assert.Equal("0", TestWorld.Text("FriendSelect/F_FriendNumber"));
		Host.Tap("m_startButton");
		Assert.Equal("[22]", TestWorld.Sent("live.liveUnitMethod", "lureqFi").Replace("\n", "").Replace(" ", ""));
		TestWorld.RunUntil(() => Application.loadedLevelName == "Game");
	}

	// A song medal shows its reward; the unlock notices (song, difficulty) close with OK;
	// the rival row's info (idol, time, rival health) and the special live's (difficulty, clear
	// condition, dress reward).
	[Fact]
	public void LiveStory_MedalReward_UnlockNotices_RivalAndSpecialLiveInfo()
	{
		TestWorld.Boot("LiveStory");
		LiveStoryMusicFee medals = Place<LiveStoryMusicFee>("UICamera/Anchor/Dialog/Dialog_0301");
		Host.Frames(1);
		LiveRewardResponse reward = new LiveRewardResponse();
		reward.setData(JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ServerData", "live.liveRewardMethod.json"))));
		medals.DrawDialog(1, "はじまりの歌", reward);
		Host.Tap("Dialog_0301/W_Dialog/B_MedalComboA");
		Assert.Equal("回復ドリンク", TestWorld.Text("Dialog_0004/W_Dialog/ItemObject/F_ItemName"));
		Assert.Equal("Remuneration_Medal_003", Host.Find("Dialog_0004/W_Dialog/TitleObject/S_Medal").GetComponent<tk2dSprite>().CurrentSprite.name);
		Host.Tap("Dialog_0301/W_Dialog/B_DialogClose");

		MusicUnlockDialog unlock = Place<MusicUnlockDialog>("UICamera/Anchor/Dialog/Dialog_0411");
		Host.Frames(1);
		MusicNameData song = new MusicNameData { mndMi = 2, mndMd = 2, mndMn = "はじまりの歌" };
		unlock.Draw(0, song, null);
		Assert.Equal(string.Format(DialogTextData.TextData[90], "はじまりの歌"), TestWorld.Text("Dialog_0411/W_Dialog/F_DialogText"));
		Assert.True(TestWorld.Active("Dialog_0411/W_Dialog/S_MusicOpen"));
		bool closed = false;
		unlock.Draw(1, song, () => closed = true);
		Assert.Equal(string.Format(DialogTextData.TextData[89], CommonTextData.DifficultyTextData[2]), TestWorld.Text("Dialog_0411/W_Dialog/F_DialogText"));
		Assert.False(TestWorld.Active("Dialog_0411/W_Dialog/S_MusicOpen"));
		Assert.True(TestWorld.Active("Dialog_0411/W_Dialog/S_DifficultyOpen"));
		Host.Tap("Dialog_0411/W_Dialog/B_DialogOK");
		Assert.True(closed);

		RivalDialog info = Place<RivalDialog>("UICamera/Anchor/Dialog/Dialog_0305");
		Host.Frames(1);
		RivalData rival = new RivalData();
		rival.setData(JsonMapper.ToObject("{\"rdRt\":1,\"rdRw\":\"\",\"rdRbl\":0,\"rdRc\":4,\"rdRcs\":1,\"rdRcvi\":1,\"rdRhp\":300,\"rdRmhp\":1200,\"rdRet\":\"\",\"rdRi\":[],\"rdRii\":0}"));
		info.DrawDialog(rival, "あと1時間", "はじまりの歌", 1);
		Assert.Equal("鳳京 奏", TestWorld.Text("Rival/TargetName/F_IdolName"));
		Assert.Equal("あと1時間", TestWorld.Text("Rival/TImeLimit/F_TImeLimitNumber"));
		Assert.Equal("300/1200", TestWorld.Text("Rival/Remaining/F_RemainingNumber"));
		Assert.Equal(0.25f, Host.Find("Rival/Remaining/RivalGauge").GetComponent<tk2dUIProgressBar>().Value);
		Host.Tap("Dialog_0305/W_Dialog/B_DialogClose");

		SpliveData special = new SpliveData();
		special.setData(JsonMapper.ToObject("{\"sdSf\":1,\"sdStt\":\"フルコンボ\",\"sdSr\":[{\"idIi\":9,\"idIt\":3,\"idIn\":\"ドレス\",\"idId\":\"\",\"idInu\":1,\"idIgu\":1,\"idIgf\":1,\"idImnu\":0,\"idIu\":1,\"idDp\":2}],\"sdRii\":0,\"sdSet\":\"\"}"));
		info.DrawDialog(special, "あと2時間", "はじまりの歌", null, 2);
		Assert.False(TestWorld.Active("Dialog_0305/W_Dialog/Rival"));
		Assert.Equal("LiveModeOn_003_F", Host.Find("SpecialLive/TargetName/F_Difficulty").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal("フルコンボ", TestWorld.Text("SpecialLive/ClearConditions/F_TImeLimitNumber"));
		Assert.True(TestWorld.Active("SpecialLive/Reward/Icon1/PR_DressIcon"));
		Assert.False(TestWorld.Active("SpecialLive/Reward/Icon1/ItemIcon"));
	}
}
