// Sound and live settings, take-over, story select tiles, ipic, the other calls.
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

	// Sound: a muted SE shows its mute button; unmuting, then dragging the SE slider and
	// letting go applies the volume to the sound manager; it is kept on close; back goes to the
	// title the options were opened from and uses up that history entry.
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
		Assert.Empty(Gm.g_oldScene);	// the history entry is used up
	}

	// Live: opened in the live story, the dialog shows the kept quality and timing; cancel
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

	// With no code issued yet the dialog says so; reissuing shows the new code. Taking over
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
		Assert.Equal("00000000-0000-0000-0000-000000001001", TestWorld.Sent("login.loginMethod", "lreqSui"));	// the taken-over account
		Assert.DoesNotContain("make.makeMethod", TestWorld.Methods());
	}
}
