// Issue 14: options and settings, take-over, story select, ipic, other calls (probe).
using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class OptionTests
{
	readonly ITestOutputHelper m_out;
	public OptionTests(ITestOutputHelper o) { m_out = o; }

	static T Place<T>(string path) where T : Component
	{
		return (T)Placeholders.Place(GameObject.Find(path), typeof(T));
	}

	static GlobalManager Gm { get { return SingletonMonoBehaviour<GlobalManager>.Instance; } }

	static object Field(object o, string name)
	{
		return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	[Fact]
	public void ProbeSoundRelease()
	{
		TestWorld.Boot("Option");
		OptionDialog dialog = Place<OptionDialog>("UICamera/Anchor/Dialog/Dialog_0701");
		Host.Frames(1);
		dialog.DrawDialog();
		tk2dUIScrollbar se = Host.Find("Dialog_0701/W_Dialog/SESlider").GetComponent<tk2dUIScrollbar>();
		m_out.WriteLine(Host.Tap("SESlider/Background/BarStartPosition/ThumbButton"));
		se.Value = 0.8f;
		Host.Key("Mouse0");
		Host.Frames(2);
		BGMEffectManager sm = Host.Find("SoundManager").GetComponent<BGMEffectManager>();
		m_out.WriteLine("se=" + Field(sm, "m_seVolume"));
		m_out.WriteLine(Host.Show("SoundManager"));
		foreach (CriAtomSource s in Host.Find("SoundManager").GetComponents<CriAtomSource>()) m_out.WriteLine("src " + s.volume + " " + s.cueName);
	}

	[Fact]
	public void ProbeIpicRequest()
	{
		TestWorld.Boot("Ipic");
		Place<IpicRequestObj>("UICamera/Anchor/IpicRequest");
		Host.Frames(1);
		m_out.WriteLine(Host.Tap("IpicRequest/m_button[3]"));
		m_out.WriteLine(Host.Show("IpicRequest"));
		m_out.WriteLine(Host.Tap("IpicTimeSet/SortCategory1/Sort3"));
		m_out.WriteLine(Host.Tap("m_dialog/W_Dialog/B_DialogOK"));
		m_out.WriteLine(TestWorld.Text("IpicRequest/m_endingTimeTm"));
		Host.Tap("IpicRequest/m_button[1]");
		Host.Tap("IpicRequest/m_button[4]");
		m_out.WriteLine(TestWorld.Sent("ipic.ipicOfferMethod", "ioreqRty") + " " + TestWorld.Sent("ipic.ipicOfferMethod", "ioreqRti"));
	}

	[Fact]
	public void ProbeIpicGift()
	{
		TestWorld.Boot("Ipic");
		PR_IpicObj obj = Place<PR_IpicObj>("UICamera/Anchor/Ipic/DownObject/PictureDetail/PR_IpicObj");
		Host.Frames(1);
		obj.m_ipicNumber = 7;
		obj.SetPresent(true);
		m_out.WriteLine(Host.Tap("PR_IpicObj/B_Present"));
		m_out.WriteLine(Host.Tap("PR_IpicObj/B_Good"));
		m_out.WriteLine(string.Join(",", TestWorld.Methods()));
		m_out.WriteLine(obj.m_presentTkSp[0].color + " " + obj.m_goodNumberTkTm.color);
	}

	[Fact]
	public void ProbeQualityCancelTiming()
	{
		TestWorld.Boot("LiveStory");
		QualityDialog dialog = Place<QualityDialog>("UICamera/Anchor/Dialog/Dialog_0705");
		Gm.g_timingNum = 3;
		dialog.Draw();
		string c = "Dialog_0705/W_Dialog/ScrollArea/Content/";
		m_out.WriteLine(TestWorld.Text(c + "NotesTiming/F_TimingSetNum"));
		Host.Tap(c + "NotesTiming/B_BackToRight");
		Host.Tap("Dialog_0705/W_Dialog/B_DialogCancel");
		m_out.WriteLine("after cancel " + Gm.g_timingNum);
		dialog.Draw();
		m_out.WriteLine(TestWorld.Text(c + "NotesTiming/F_TimingSetNum"));
		Host.Tap(c + "NotesTiming/B_BackToZero");
		m_out.WriteLine(TestWorld.Text(c + "NotesTiming/F_TimingSetNum"));
		Host.Tap(c + "NotesTiming/B_TimingSetting");
		TestWorld.RunUntil(() => Application.loadedLevelName == "TutorialGame");
		m_out.WriteLine(TutorialGameScene.g_sceneType + " " + TutorialGameScene.g_backScene);
	}

	[Fact]
	public void ProbeTakeOverEmpty()
	{
		TestWorld.Boot("Title", TestWorld.Data("login.loginInheritingMethod", "{\"state\":\"0\",\"liresUc\":\"\",\"liresUp\":\"\"}"));
		TakeOverDialog show = Place<TakeOverDialog>("UICamera/Anchor/Dialog/Dialog_0702");
		Host.Frames(1);
		show.DrawDialog();
		Host.Frames(3);
		m_out.WriteLine(TestWorld.Text("Dialog_0702/W_Dialog/TextBox/F_Text1") + "|" + TestWorld.Text("Dialog_0702/W_Dialog/F_TextID"));
		m_out.WriteLine(Application.loadedLevelName);
	}

	[Fact]
	public void ProbeStoryIcon()
	{
		TestWorld.Boot("StorySelect");
		StorySelectCharChose idol = Place<StorySelectCharChose>("UICamera/Anchor/StoryList/PR_IdolStorySelect1");
		idol.SetCharIconLoad(4);
		Host.Frames(30);
		m_out.WriteLine(Host.Show("PR_IdolStorySelect1"));
	}
}
