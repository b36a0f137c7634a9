// The idol line table (bundle IdolSpeak/idolspeakasset) that Title reads into GlobalManager.g_serihuData.
using System.Linq;
using UnityEngine;
using Xunit;

public class SerihuTests
{
	// Title reads each idol's text (line n = serihu n: voice,motion,line); the second Home visit greets with the
	// voice of the time of day (19:00 is evening: serihu 4), a tap on the idol shows a line of the table and asks its voice.
	[Fact]
	public void Title_ReadsLineTable_HomeGreetsAndTalksFromIt()
	{
		string speak = "## IdolSpeak_001\n" + string.Join("\n", Enumerable.Range(1, 105).Select(n => (n + 100) + ",11,hi, " + n)) + "\n";
		TestWorld.Boot("Title", TestWorld.Data("IdolIncident/AssetBundles/Android/IdolSpeak/idolspeakasset", speak));
		TestWorld.RunUntil(() => Application.loadedLevelName == "Home" && !FadeInOut.Fading);
		Host.Tap("Dialog_0902/W_Dialog/B_DialogClose");
		Host.Scene("Home");
		TestWorld.RunUntil(() => Host.Server.Requests.Any(r => r.Path.EndsWith("Sound/VOICE/voice_001_0104")));

		Host.Tap("GameCharacter_1/ModelBody_0201(Clone)/_head_joint/DefaultModelFace_0001(Clone)/_head_collider");
		TestWorld.RunUntil(() => (TestWorld.Text("m_serihuObj/F_TalkText") ?? "").StartsWith("hi, "));
		int serihu = int.Parse(TestWorld.Text("m_serihuObj/F_TalkText").Substring(4));
		Assert.InRange(serihu, 12, 36);
		TestWorld.RunUntil(() => Host.Server.Requests.Any(r => r.Path.EndsWith("voice_001_0" + (serihu + 100))));
	}
}
