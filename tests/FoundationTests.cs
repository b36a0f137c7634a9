// The foundation — the start, scene loading, the text tables and the rules they rest on.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FoundationTests
{
	// A MonoBehaviour no scene places: the singleton lookup has nothing to find until a test adds one.
	public class Probe : MonoBehaviour { }

	// The start places the first scene's objects and loads Title; `scene Home` loads Home; show prints the tree.
	[Fact]
	public void Start_LoadsTitle_ThenHome_AndShowsTheTree()
	{
		TestWorld.Boot("Title");
		Assert.Equal("Title", Application.loadedLevelName);
		string title = Host.Show();
		Assert.Contains("GlobalManager [GlobalManager]", title);
		Assert.Contains("[FadeInOut]", title);
		Assert.Contains("[TitleScene]", title);

		Host.Scene("Home");
		Assert.Equal("Home", Application.loadedLevelName);
		string home = Host.Show();
		Assert.Contains("[HomeScene", home);
		Assert.DoesNotContain("[TitleScene]", home);
		// The first scene's objects are kept across the load.
		Assert.Contains("GlobalManager [GlobalManager]", home);
		Assert.Contains("[FadeInOut]", home);
	}

	// The text tables answer their lookups.
	[Theory]
	[InlineData(2, "エラーが発生しました\n通信のリトライを行いますか?")]
	[InlineData(4, "読み込みに失敗しました\nタイトルへ戻ります")]
	[InlineData(99, "エラーが発生しました\nタイトルへ戻ります")]	// unknown id: the generic text, no throw
	public void ClientErrorText_AnswersByIdWithGenericFallback(int id, string text)
	{
		Assert.Equal(text, ClientErrorText.GetErrorText(id));
	}

	[Fact]
	public void SceneDataList_NamesAndIdsFollowTheEnumOrder()
	{
		foreach (SceneDataList.SCENE_ID id in Enum.GetValues(typeof(SceneDataList.SCENE_ID)))
		{
			Assert.Equal(id.ToString(), SceneDataList.GetSceneName(id));
			Assert.Equal((int)id, SceneDataList.GetSceneID(id));
		}
		Assert.Equal(3, SceneDataList.GetSceneID(SceneDataList.SCENE_ID.Home));
	}

	[Fact]
	public void SceneDataList_IdOutOfRange_Throws()
	{
		int past = Enum.GetValues(typeof(SceneDataList.SCENE_ID)).Length;
		Assert.Throws<IndexOutOfRangeException>(() => SceneDataList.GetSceneName((SceneDataList.SCENE_ID)past));
	}

	// Enum-indexed tables: one string per member, in member order (a drift shifts every later text).
	[Theory]
	[InlineData(typeof(CommonTextData), "TextIndex", "TextData")]
	[InlineData(typeof(MenuTitleTextData), "TextIndex", "TitleText")]
	[InlineData(typeof(MenuTitleTextData), "TextIndex", "SubTitleText")]
	[InlineData(typeof(PushText), "TEXT_INDEX", "Text")]
	[InlineData(typeof(DialogTextData), "DialogTextIndex", "TextData")]
	[InlineData(typeof(NaviSerihuTextData), "TextIndex", "TextData")]
	public void TextTable_HasOneEntryPerIndex(Type table, string enumName, string arrayName)
	{
		Type index = table.GetNestedType(enumName);
		string[] texts = (string[])table.GetField(arrayName).GetValue(null);
		foreach (object member in Enum.GetValues(index))
		{
			int i = Convert.ToInt32(member);
			Assert.True(i < texts.Length, table.Name + "." + member + " has no text");
			Assert.False(string.IsNullOrEmpty(texts[i]), table.Name + "." + member + " is empty");
		}
	}

	[Fact]
	public void SingletonInstance_NullWhenNonePlaced_FindsAPlacedOne()
	{
		TestWorld.Boot("Title");
		Assert.Null(SingletonMonoBehaviour<Probe>.Instance);

		Probe placed = new GameObject("Probe").AddComponent<Probe>();
		Assert.Same(placed, SingletonMonoBehaviour<Probe>.Instance);

		// A destroyed one is not kept: the next lookup finds the one that replaced it.
		UnityEngine.Object.Destroy(placed.gameObject);
		Host.Frames(1);
		Probe next = new GameObject("Probe").AddComponent<Probe>();
		Assert.Same(next, SingletonMonoBehaviour<Probe>.Instance);
		Assert.Same(SingletonMonoBehaviour<GlobalManager>.Instance, Host.Find("GlobalManager").GetComponent<GlobalManager>());
	}
}
