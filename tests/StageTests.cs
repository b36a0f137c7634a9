/*
 * Drives the 3D stage code inside a booted test world and checks both what it asks the server for
 * and what it does to scene objects, frame by frame. Shared helpers find the ObjectManager3D and
 * ResourceManager of the loaded scene, wait on load callbacks with TestWorld.RunUntil, and build
 * profiles, coordinates and stage effect objects, so most tests call TestWorld.Boot first. Timed
 * checks count frames with Host.Frames, and the tests' own notes put 6 frames at 0.2 s, that is 30
 * frames per second. Downloads are read back from Host.Server.Requests as the requests that carry
 * no method name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Stages, stage scripts, charm effects, friend cut-in, post effects.</summary>
public class StageTests
{
	/// <summary>
	/// Looks the manager up by its scene path on every call instead of keeping it, so it follows
	/// whatever scene the latest TestWorld.Boot loaded.
	/// </summary>
	static ObjectManager3D Objects() { return GameObject.Find("3DObject/ObjectManager3D").GetComponent<ObjectManager3D>(); }
	static ResourceManager Resources3D() { return GameObject.Find("ResourceManager").GetComponent<ResourceManager>(); }
	/// <summary>
	/// Full red with full alpha; the charm flash test sets it as the success colour and compares
	/// the clothes emission colour against it.
	/// </summary>
	static readonly Color Red = new Color(1, 0, 0, 1);
	/// <summary>
	/// Keeps only requests whose Method is null, the asset paths such as stages/stage_007, and
	/// returns a snapshot taken at the moment of the call.
	/// </summary>
	static List<string> Paths() { return Host.Server.Requests.Where(r => r.Method == null).Select(r => r.Path).ToList(); }

	/// <summary>
	/// InitStage hands back the manager at once, but this helper waits for its completion callback
	/// before returning it, so callers only see a loaded stage.
	/// </summary>
	static StageManager Stage(int number, int sky)
	{
		bool done = false;
		StageManager stage = Objects().InitStage(number, sky, () => done = true);
		TestWorld.RunUntil(() => done);
		return stage;
	}

	// A stage effect object (as the stage asset holds them) named `name` in `category`.
	static StageAnimationManager Effect(IdolStage stage, string name, string category)
	{
		// The prefab is loaded from Resources, cloned, and its StageAnimationManager taken; the
		// clone is then renamed so the (Clone) suffix that Instantiate adds does not stop script
		// targets such as [LightA] from finding it.
		StageAnimationManager m = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/StageObj/" + name))).GetComponent<StageAnimationManager>();
		m.name = name;
		// _category is what a script's second list selects on: SetPosition([],[lights],...) below
		// moves LightA of category lights and leaves LightB of category default.
		m._category = category;
		m.transform.SetParent(stage.transform);
		// Registered in _object_list as well as parented; the tests clear that list and refill it
		// to decide which objects the stage scripts reach.
		stage._object_list.Add(m);
		return m;
	}

	/// <summary>
	/// Wraps Initialize so a reader can be built from script text in one expression; the text is a
	/// run of commands, each ending in a semicolon.
	/// </summary>
	static StageAnimationScriptReader Script(string text)
	{
		StageAnimationScriptReader r = new StageAnimationScriptReader();
		r.Initialize(text);
		return r;
	}

	/// <summary>
	/// Every profile gets the same fixed values, so only the id tells the performers apart.
	/// </summary>
	static CharacterProfile Profile(int id)
	{
		CharacterProfile p = new CharacterProfile();
		p.init(id, "c", 1, 1.0f, Vector3.one, Vector3.one, Vector3.one, new int[] { 6, 2, 3, 4 });
		return p;
	}

	/// <summary>
	/// A coordinate holding only a body part, with every other part passed as null.
	/// </summary>
	static FashionCoordinate Coordinate()
	{
		CharacterPartsData body = new CharacterPartsData();
		body.Initialize(CharacterDefinition.PARTS_TYPE_BODY, 1, 2);
		FashionCoordinate f = new FashionCoordinate();
		f.Initialize(null, body, null, null, 0);
		return f;
	}

	/// <summary>
	/// Reaches the Animator on the body parts of GameCharacter_id, whose controller name and
	/// animation_status the dance checks read; ids 1 to 3 are the performers, and the tests also
	/// read GameCharacter_8.
	/// </summary>
	static Animator Body(int id) { return Host.Find("GameCharacter_" + id).GetComponent<GameCharacter>()._body_parts.GetComponent<Animator>(); }
	/// <summary>
	/// The integer parameter that dances and stage objects are driven by, for example 11, 12 and 13
	/// for the three main dances.
	/// </summary>
	static int Status(Animator a) { return a.GetInteger("animation_status"); }

	// The song movie of music 7 on stage 3 with charm series 4 (its data under stubs/Server/data), loaded; `placed` runs when it is (before any frame plays).
	static GameMovieManager SongMovie(int friends, Action placed)
	{
		// Each call makes a fresh GameObject to host the manager, so every test gets its own.
		GameMovieManager movie = new GameObject("GameMovie").AddComponent<GameMovieManager>();
		CharacterStatus status = new CharacterStatus();
		// The first value is the charm series 4; CharmAndBattleStagesLoad reads it back as
		// status.Series to form the charm_004 path.
		status.Initialize(4, 1, 40, 2);
		bool done = false;
		// The completion callback runs placed before it sets done, so any objects placed adds are
		// in position before RunUntil returns and before any frame of the movie plays.
		movie.Initialize(Objects(), Resources3D(), Profile(1), Profile(2), Profile(3), Coordinate(), Coordinate(), Coordinate(), status,
			new GameEffectTimeData(2, 4, 6), friends, 3, 7, (int)Config.GRAPHIC_QUALITY.HIGH, 1, () => { placed(); done = true; });
		TestWorld.RunUntil(() => done);
		return movie;
	}

	// Stage and sky dome come from the server stand-in; the stage has its cameras.
	[Fact]
	public void StageAndSkyDomeLoadWithCameras()
	{
		TestWorld.Boot("Empty");
		// Stage 7 with sky 2; the asserts below show which two bundles that pair downloads.
		StageManager stage = Stage(7, 2);
		Assert.Contains(Paths(), p => p.EndsWith("stages/stage_007"));
		Assert.Contains(Paths(), p => p.EndsWith("stages/sky_000"));
		// In a fresh boot the first stage carries suffix _1, both on the IdolStage object and on
		// StageManager_1.
		IdolStage idol = Host.Find("Stage_1").GetComponent<IdolStage>();
		Assert.NotNull(idol);
		Assert.NotNull(Host.Find("Sky_000(Clone)").GetComponent<SkyDome>());
		Assert.Equal("StageManager_1", stage.name);
		// The clone camera is a copy named after the main camera with _Clone appended.
		GameObject clone = idol.GetCloneCamera();
		Assert.Equal(idol._main_camera.name + "_Clone", clone.name);
		// Switching the friend camera on hides the stage's main camera, and switching it off shows
		// the main camera again.
		stage.ChangeFriendCameraEnable(true, 101);
		Assert.False(idol._main_camera.activeSelf);
		stage.ChangeFriendCameraEnable(false, 0);
		Assert.True(idol._main_camera.activeSelf);
		// The lookups wait one frame after removal, so the check also holds when objects are only
		// destroyed at the end of the frame, as Unity's Destroy does.
		Objects().RemoveStageManager(stage);
		Host.Frames(1);
		Assert.Null(Host.Find("Stage_1"));
		Assert.Null(Host.Find("Sky_000(Clone)"));
	}

	// A control text's blocks, parsed as stage scripts, played on the stage's objects at their times.
	[Fact]
	public void StageScriptPlaysOnStageObjects()
	{
		TestWorld.Boot("Empty");
		StageManager stage = Stage(3, 1);
		IdolStage idol = Host.Find("Stage_1").GetComponent<IdolStage>();
		// After clearing, only the two effects added next exist for the scripts, so nothing else
		// on the stage can be hit.
		idol._object_list.Clear();
		StageAnimationManager a = Effect(idol, "LightA", "lights");
		StageAnimationManager b = Effect(idol, "LightB", "default");

		StageControlTextLoader loader = new StageControlTextLoader();
		// Two blocks, MusicStart with CRLF line breaks and MainAnimation with LF, so both line
		// endings pass through the loader. MainAnimation sets LightA's status to 2 at 0.1 s, moves
		// the lights category at 0.3 s, and at 0.6 s adds Fx/Spark to LightA with status 5.
		loader.Read("MusicStart{\r\n\tSetActive([LightB],[],0.5,false);\r\n}\r\n"
			+ "MainAnimation{\n\t[LightA],[],0.1,2;\n\tSetPosition([],[lights],0.3,(1,2,3));\n\tAddChild([LightA],[],0.6,Fx/Spark,5);\n}");
		StageAnimationScriptReader main = Script(loader.GetControlBlock("MainAnimation")._control_text);
		GameObjectStore store = new GameObjectStore();
		bool loaded = false;
		// The store downloads the assets the script names in AssetNameList, here Fx/Spark;
		// LoadAnimationObject can attach them only after that, and the request for
		// gimmicks/stage_gimicks shows the bundle they come from.
		store.Load(Resources3D(), main.AssetNameList, () => loaded = true);
		TestWorld.RunUntil(() => loaded);
		Assert.Contains(Paths(), p => p.EndsWith("gimmicks/stage_gimicks"));
		// Children are attached only to the targets named in an AddChild, so LightA gets Fx/Spark
		// and LightB gets nothing.
		stage.LoadAnimationObject(store, main);
		Assert.True(a.HasChild("Fx/Spark"));
		Assert.False(b.HasChild("Fx/Spark"));

		stage.PlayAnimation(main);
		// At 0.2 s the 0.1 s state change has run but the 0.3 s move has not, so LightA is still
		// at the origin.
		Host.Frames(6);		// 0.2 s
		Assert.Equal(2, a.GetComponent<Animator>().GetInteger("animation_status"));
		Assert.Equal(Vector3.zero, a.transform.localPosition);
		// By 21 frames (0.7 s) both the move and the 0.6 s AddChild have run; LightB, in category
		// default, stays put because SetPosition names no object.
		Host.Frames(15);	// 0.7 s
		Assert.Equal(new Vector3(1, 2, 3), a.transform.localPosition);
		Assert.Equal(new Vector3(0, 0, 0), b.transform.localPosition);
		Assert.Single(a.GetComponent<EffectChildManager>().GetActiveChild());
		Assert.Equal(5, a.GetComponent<Animator>().GetInteger("animation_status"));

		// A second script on the same stage: SetActive at 0.5 s hides LightB only, and 20 frames,
		// about 0.67 s, pass that time.
		stage.PlayAnimation(Script(loader.GetControlBlock("MusicStart")._control_text));
		Host.Frames(20);
		Assert.False(b.gameObject.activeSelf);
		Assert.True(a.gameObject.activeSelf);
	}

	// Screen movies: a script's PlayMovie starts the stage's screen movie, which steps its frames' textures and stops on the last.
	[Fact]
	public void ScriptPlaysScreenMovie()
	{
		TestWorld.Boot("Empty");
		StageManager stage = Stage(3, 1);
		// The prefab asset's component is used directly, not an instance, and its frame names,
		// material and rate of 10 frames a second are overwritten.
		TextureFrameAnimation movie = ((GameObject)Resources.Load("Prefabs/Movies/ScreenA")).GetComponent<TextureFrameAnimation>();
		movie._texture_names = new[] { "f0", "f1", "f2" };
		movie._material_name = "ScreenMat";
		movie._frame_rate = 10;
		// Movies are held by name; MovieY is the name the PlayMovie command below asks for.
		ScreenMovieManager screens = new ScreenMovieManager();
		screens.Initialize();
		screens.AddMovie(movie, "MovieY");
		TextureStore textures = new TextureStore();
		Texture2D last = null;
		// One 1x1 texture per frame name; last ends up holding the texture of f2, the final frame.
		foreach (string n in movie._texture_names) { last = new Texture2D(1, 1); textures.Add(last, n); }
		MaterialStore materials = new MaterialStore();
		Material mat = new Material(Shader.Find("Custom/Screen"));
		materials.Add(mat, "ScreenMat");
		// Textures and the material are handed over before playing, and they are matched to the
		// movie through _texture_names and _material_name.
		screens.SetTextureAndMaterial(textures, materials);
		stage.SetScreenMovieManager(screens);
		stage.PlayAnimation(Script("PlayMovie(0.5,MovieY,false);"));
		// screens.Update is called by hand after each frame, so the movie advances only here; at
		// 0.4 s PlayMovie's 0.5 s start has not come and the material has no main texture yet.
		for (int i = 0; i < 12; i++) { Host.Frames(1); screens.Update(); }	// 0.4 s
		Assert.Null(mat.GetTexture("_MainTex"));
		// By 1.4 s the movie, started at 0.5 s at 10 frames a second, has run its three frames in
		// 0.3 s and, not looping, stays on f2.
		for (int i = 0; i < 30; i++) { Host.Frames(1); screens.Update(); }	// 1.4 s
		Assert.Same(last, mat.GetTexture("_MainTex"));
	}

	// The song movie: its bundle's camera, dance controller, wait and main dances per performer and stage script (one friend appeal joined in), the appeal camera, then the charm at its time.
	[Fact]
	public void SongMoviePlaysDancesScriptAndPhases()
	{
		TestWorld.Boot("Empty");
		StageAnimationManager light = null;
		IdolStage idol = null;
		// placed runs once loading is done, so Stage_1 already exists and the Light effect is
		// added before the wait animation starts; the song's stage script then drives the light's
		// animation_status.
		GameMovieManager movie = SongMovie(1, () => { idol = Host.Find("Stage_1").GetComponent<IdolStage>(); light = Effect(idol, "Light", "x"); });
		Assert.Contains(Paths(), p => p.EndsWith("dance_ac/game_music_dance_007"));
		Assert.Contains(Paths(), p => p.EndsWith("charm_ac/charm_004"));
		// Controllers come from the downloaded bundles: the camera and dance controllers carry
		// music number 7, and the charm controller carries series 4.
		Assert.Equal("StageCamera_007_AC", idol._main_camera.GetComponent<Animator>().runtimeAnimatorController.name);
		Assert.Equal("GameMusicDance_007_AC", Body(1).runtimeAnimatorController.name);
		Assert.Equal("CharmTime_004_AC", Body(8).runtimeAnimatorController.name);
		Animator lightAnim = light.GetComponent<Animator>();
		// Before PlayAnimation the wait animations already run: performers 1 to 3 hold states 1, 2
		// and 3, and the light holds state 1.
		Host.Frames(6);		// 0.2 s of the wait
		Assert.Equal(new[] { 1, 2, 3 }, new[] { Status(Body(1)), Status(Body(2)), Status(Body(3)) });
		Assert.Equal(1, Status(lightAnim));

		// From here on the phases are timed, and the frame counts below add up from this call.
		movie.PlayAnimation();
		Host.Frames(18);	// 0.6 s
		// The main dances use 11, 12 and 13, ten above each performer's wait state, and the light
		// has moved on to state 2.
		Assert.Equal(new[] { 11, 12, 13 }, new[] { Status(Body(1)), Status(Body(2)), Status(Body(3)) });
		Assert.Equal(2, Status(lightAnim));
		Assert.True(idol._main_camera.activeSelf);
		Host.Frames(30);	// 1.6 s: the appeal camera from 1.0 s, its script from 1.5 s
		// While the appeal camera is on, the main camera is hidden, and the appeal's joined script
		// has already set the light to 3.
		Assert.False(idol._main_camera.activeSelf);
		Assert.Equal(3, Status(lightAnim));
		// With friends set to 1 only one appeal is joined, so the light is still at 3 at 4.6 s.
		Host.Frames(90);	// 4.6 s: no second appeal with one friend
		Assert.Equal(3, Status(lightAnim));
		Assert.False(Host.Find("CharmStage_2").activeSelf);
		Host.Frames(45);	// 6.1 s: the charm
		// The charm phase shows CharmStage_2 and switches performer 1 to the charm controller at
		// state 21.
		Assert.True(Host.Find("CharmStage_2").activeSelf);
		Assert.Equal("CharmTime_004_AC", Body(1).runtimeAnimatorController.name);
		Assert.Equal(21, Status(Body(1)));
		// Remove takes the whole stage down, which the lookup checks one frame later.
		movie.Remove();
		Host.Frames(1);
		Assert.Null(Host.Find("Stage_1"));
	}

	// Light 2D mode: three performers posed on the stage's downloaded background; the 3D play calls do nothing.
	[Fact]
	public void LightWeightSongMovieShowsPosedPerformers()
	{
		TestWorld.Boot("Empty");
		GameMovieManager movie = new GameObject("GameMovie").AddComponent<GameMovieManager>();
		bool done = false;
		// Light mode takes no status, effect times or music number: only the three performers,
		// their coordinates and stage 3.
		movie.InitializeLightWeightMode(Objects(), Resources3D(), Profile(1), Profile(2), Profile(3), Coordinate(), Coordinate(), Coordinate(), 3, () => done = true);
		TestWorld.RunUntil(() => done);
		// Stage 3 leads to the bundle sprites/light_stage_003, whose texture LightStage_003
		// becomes the background.
		Assert.Contains(Paths(), p => p.EndsWith("sprites/light_stage_003"));
		GameMovieManagerLightWeight light = Host.Find("GameStage2D(Clone)").GetComponent<GameMovieManagerLightWeight>();
		Assert.Equal("LightStage_003", light._background_renderer.sprite.texture.name);
		// Each performer i gets the same pose controller with pose state i, and its body mesh
		// stays drawn.
		for (int i = 1; i <= 3; i++)
		{
			Assert.Equal("Model2DLightweightPose_001_AC", Body(i).runtimeAnimatorController.name);
			Assert.Equal(i, Status(Body(i)));
			Assert.True(Host.Find("GameCharacter_" + i).GetComponent<GameCharacter>()._body_parts._mesh_renderer.enabled);
		}
		// Only three characters are built; there is no GameCharacter_4 in this mode.
		Assert.Null(Host.Find("GameCharacter_4"));
		// The 3D play calls must run in light mode without acting or failing; Remove then takes
		// the 2D stage down.
		movie.PlayAnimation();
		movie.SetCharmResult(GameMovieManager.CHARM_FAILURE);
		movie.Remove();
		Host.Frames(1);
		Assert.Null(Host.Find("GameStage2D(Clone)"));
	}

	// Rule: control text: block and line comments go (a brace in a comment makes no block), line breaks and tabs go, names match exactly.
	[Fact]
	public void ControlTextDropsCommentsAndLineBreaks()
	{
		StageControlTextLoader loader = new StageControlTextLoader();
		// Before any Read a lookup returns null instead of throwing.
		Assert.Null(loader.GetControlBlock("A"));
		// The input holds a line comment with braces in it, a block comment that spans a line
		// break inside A, and in B a trailing line comment ahead of a closing brace on the next
		// line.
		loader.Read("// header { not a block }\r\nA{\r\n\t[X],[],1,2;/* old: [Y],[],1,2;\r\n */\r\n\t[W],[],3,4;\r\n}\r\nB { [Z],[],2,3; // tail }\n}\n");
		// A block keeps only its commands, joined with no whitespace; the spaces in "B { [Z]" are
		// dropped as well.
		Assert.Equal("[X],[],1,2;[W],[],3,4;", loader.GetControlBlock("A")._control_text);
		Assert.Equal("[Z],[],2,3;", loader.GetControlBlock("B")._control_text);
		Assert.Null(loader.GetControlBlock("header"));
		// Block names are case sensitive: "a" finds nothing even though A exists.
		Assert.Null(loader.GetControlBlock("a"));
	}

	// Rule: each script command is read into its record (targets, categories, time, values; asset/material/movie lists).
	[Fact]
	public void ScriptCommandsAreParsed()
	{
		// One command of each kind: a bare targets, categories, time, state line, then
		// PlayAnimation, SetActive, ChangeMaterial, PlayMovie, AddChild, SetPosition and
		// SetLightColor.
		StageAnimationScriptReader r = Script("[A,B],[c1],0.5,3;PlayAnimation([A],[],1,4);SetActive([],[c2],1.5,false);"
			+ "ChangeMaterial([A],[],2,MatX);PlayMovie(2.5,MovieY,true);AddChild([B],[],3,Fx/Z,6);"
			+ "SetPosition([A],[],3.5,(1.5,-2,3));SetLightColor([A],[],4,(255,0,51,255));");
		Assert.Equal(8, r.GetDataLength());
		// The bare command and PlayAnimation share the base record type and are read as target
		// list, category list, time and state.
		StageAnimationScriptData bare = (StageAnimationScriptData)r.GetData(0);
		Assert.Equal(new[] { "A", "B" }, bare._target_object);
		Assert.Equal(new[] { "c1" }, bare._target_category);
		Assert.Equal(0.5f, bare._animation_time);
		Assert.Equal(3, bare._animation_state);
		Assert.Equal(4, ((StageAnimationScriptData)r.GetData(1))._animation_state);
		// An empty target list with category c2 selects by category only, and the literal false
		// becomes _enable.
		StageAnimationScriptDataSetActive active = (StageAnimationScriptDataSetActive)r.GetData(2);
		Assert.False(active._enable);
		Assert.Equal(new[] { "c2" }, active._target_category);
		Assert.Equal("MatX", ((StageAnimationScriptDataChangeMaterial)r.GetData(3))._material_name);
		// PlayMovie has no target lists: only time, movie name and loop flag.
		StageAnimationScriptDataPlayMovie movie = (StageAnimationScriptDataPlayMovie)r.GetData(4);
		Assert.True(movie._loop);
		Assert.Equal(2.5f, movie._animation_time);
		Assert.Equal(6, ((StageAnimationScriptDataAddChild)r.GetData(5))._animation_num);
		Assert.Equal(new Vector3(1.5f, -2, 3), ((StageAnimationScriptDataSetPosition)r.GetData(6))._position);
		// Colour channels are written from 0 to 255 and divided by 255, so 51 becomes 0.2.
		Assert.Equal(new Color(1, 0, 0.2f, 1), ((StageAnimationScriptDataSetLightColor)r.GetData(7))._color);
		// The reader also collects what its commands need loaded, keeping one list each for
		// materials, movies and child assets.
		Assert.Equal(new List<string> { "MatX" }, r.MaterialNameList);
		Assert.Equal(new[] { "MovieY" }, r.MovieNameList);
		Assert.Equal(new[] { "Fx/Z" }, r.AssetNameList);
	}

	// Rule: offset shifts every time; insert goes after equal times and lists its asset; remove takes an inclusive range, neighbours too.
	[Fact]
	public void ScriptOffsetInsertAndRemove()
	{
		StageAnimationScriptReader r = Script("[A],[],1,1;[A],[],2,2;[A],[],2,3;[A],[],3,4;[A],[],4,5;");
		// Every time gets 0.5 added, so 1, 2, 2, 3, 4 become 1.5, 2.5, 2.5, 3.5, 4.5.
		r.SetOffsetTime(0.5f);
		Assert.Equal(new[] { 1.5f, 2.5f, 2.5f, 3.5f, 4.5f }, Enumerable.Range(0, 5).Select(i => r.GetData(i)._animation_time));
		StageAnimationScriptDataAddChild child = new StageAnimationScriptDataAddChild { _data_type = StageAnimationScriptDataBase.DATA_TYPE_ADD_CHILD, _animation_time = 2.5f, _child_name = "Fx/New" };
		// The new 2.5 s record goes after both existing 2.5 s records, at index 3, and its child
		// name joins AssetNameList.
		r.InsertData(child);
		Assert.Same(child, r.GetData(3));
		Assert.Equal(new[] { "Fx/New" }, r.AssetNameList);
		// Removing from 2.5 to 3.5 inclusive takes both old 2.5 records, the inserted one and the
		// 3.5 one, which leaves 1.5 and 4.5.
		r.RemoveSpecifyData(2.5f, 3.5f);
		Assert.Equal(new[] { 1.5f, 4.5f }, Enumerable.Range(0, r.GetDataLength()).Select(i => r.GetData(i)._animation_time));
	}

	// Rule: phases run in time order (equal times in the order added), all due in one frame.
	[Fact]
	public void PhasesRunInTimeOrder()
	{
		TestWorld.Boot("Empty");
		List<string> order = new List<string>();
		PhaseChangeManager phases = new PhaseChangeManager();
		phases.Initialize();
		// Added out of time order: c and d share 0.5 s, and c is added first.
		phases.AddFunction(0.5f, () => order.Add("c"));
		phases.AddFunction(0.1f, () => order.Add("a"));
		phases.AddFunction(0.5f, () => order.Add("d"));
		phases.AddFunction(0.2f, () => order.Add("b"));
		phases.Play();
		// 7 frames is about 0.23 s, so only a and b are due, and both run in this single Update.
		Host.Frames(7);
		phases.Update();
		Assert.Equal(new[] { "a", "b" }, order);
		// By 27 frames (0.9 s) both 0.5 s entries run in the one Update, in the order they were
		// added.
		Host.Frames(20);
		phases.Update();
		Assert.Equal(new[] { "a", "b", "c", "d" }, order);
	}

	// The charm and battle stages load from the server stand-in; the charm stage waits hidden.
	[Fact]
	public void CharmAndBattleStagesLoad()
	{
		TestWorld.Boot("Empty");
		CharacterStatus status = new CharacterStatus();
		status.Initialize(4, 1, 40, 2);
		int loaded = 0;
		// Both stages load at the same time into one counter, and RunUntil waits for both
		// callbacks.
		CharmStageManager charm = Objects().InitCharmStage(status, false, () => loaded++);
		BattleStageManager battle = Objects().InitBattleStage(2, 3, () => loaded++);
		TestWorld.RunUntil(() => loaded == 2);
		Assert.Contains(Paths(), p => p.EndsWith("charm_ac/charm_" + status.Series.ToString("000")));
		// Only the prefix of the battle stage path is checked.
		Assert.Contains(Paths(), p => p.Contains("stages/battle_stage_"));
		GameObject charmStage = Host.Find("CharmStage_1");
		// The charm stage loads inactive and is shown only through ChangeStageVisible.
		Assert.False(charmStage.activeSelf);
		charm.ChangeStageVisible(true);
		Assert.True(charmStage.activeSelf);
		// Objects().Remove takes down what the manager built; the charm stage is the object
		// checked here.
		Objects().Remove();
		Host.Frames(1);
		Assert.Null(Host.Find("CharmStage_1"));
	}

	// Rule: a charm notes effect flashes judged notes only between its begin and end; end <= begin has no timed end.
	[Fact]
	public void CharmNotesEffectsFlashBetweenBeginAndEnd()
	{
		TestWorld.Boot("Empty");
		bool done = false;
		CharacterProfile p = new CharacterProfile();
		p.init(1, "c", 1, 1.0f, Vector3.one, Vector3.one, Vector3.one, new int[] { 6, 2, 3, 4 });
		CharacterPartsData body = new CharacterPartsData();
		body.Initialize(1, 1, CharacterDefinition.PARTS_TYPE_BODY);
		FashionCoordinate f = new FashionCoordinate();
		f.Initialize(null, body, null, null, 0);
		// A single dancing character to flash; its body material is read below for the clothes
		// emission colour.
		GameCharacterManager chara = Objects().InitDanceCharacter(p, f, Vector3.zero, () => done = true);
		TestWorld.RunUntil(() => done);
		Material mat = Host.Find("GameCharacter_1").GetComponent<GameCharacter>()._body_parts._mesh_renderer.material;

		CharmNotesEffectManager effects = new CharmNotesEffectManager();
		effects.Initialize();
		// Each flash lives on its own GameObject, with parts setting "2" on all four parts and red
		// as the success colour.
		Func<float, float, CharmNotesEffectDataCharacterFlash> flash = (begin, end) => {
			CharmNotesEffectDataCharacterFlash d = new GameObject().AddComponent<CharmNotesEffectDataCharacterFlash>();
			d.SetType(CharmNotesEffectDataBase.NOTES_EFFECT_TYPE_CHARACTER_FLASH);
			d._begin_time = begin; d._end_time = end;
			d._flash_parts_setting = new[] { "2", "2", "2", "2" };
			d._success_flash_color = Red;
			return d;
		};
		effects.CreateCharmNotesEffect(flash(1.0f, 2.0f), new[] { chara });
		effects.Play();
		// Effects advance only through the manual Update after each frame.
		Action run = () => { Host.Frames(1); effects.Update(); };
		for (int i = 0; i < 15; i++) run();		// 0.5 s
		// A result at 0.5 s comes before the 1.0 s begin, so the clothes stay unflashed.
		effects.SetCharmNotesResult(1);
		Assert.NotEqual(Red, mat.GetColor("_ClothesEmissionColor"));
		for (int i = 0; i < 30; i++) run();		// 1.5 s
		// At 1.5 s, inside the 1.0 to 2.0 window, the same result turns the clothes emission red.
		effects.SetCharmNotesResult(1);
		Assert.Equal(Red, mat.GetColor("_ClothesEmissionColor"));
		for (int i = 0; i < 30; i++) run();		// 2.5 s: ended, colour back
		Assert.NotEqual(Red, mat.GetColor("_ClothesEmissionColor"));

		effects.Remove();
		effects.Initialize();
		// An end of 0.0 lies before the begin of 0.5, so the effect has no timed end and a result
		// at 1.0 s still flashes.
		effects.CreateCharmNotesEffect(flash(0.5f, 0.0f), new[] { chara });
		effects.Play();
		for (int i = 0; i < 30; i++) run();
		effects.SetCharmNotesResult(1);
		Assert.Equal(Red, mat.GetColor("_ClothesEmissionColor"));
	}

	// Result: the success and failure scripts join the charm script after the change time; the stage plays the judged one only.
	[Fact]
	public void CharmResultPlaysItsOwnBranch()
	{
		TestWorld.Boot("Empty");
		CharacterStatus status = new CharacterStatus();
		status.Initialize(4, 1, 40, 2);
		bool loaded = false;
		CharmStageManager charm = Objects().InitCharmStage(status, false, () => loaded = true);
		TestWorld.RunUntil(() => loaded);
		IdolStage idol = Host.Find("CharmStage_1").GetComponent<IdolStage>();
		idol._object_list.Clear();
		// Three named effects, each hidden by one of the three scripts below.
		GameObject main = Effect(idol, "Main", "x").gameObject, win = Effect(idol, "Win", "x").gameObject, lose = Effect(idol, "Lose", "x").gameObject;
		CharmControlTextManager text = new CharmControlTextManager();
		// Main hides Main at 0.1 s, the Win and Lose scripts each hide their own object at 0.2 s,
		// and 1.0 s is the change time; GetAnimationData returns the joined script.
		text.Initialize(Script("SetActive([Main],[],0.1,false);"), Script("SetActive([Win],[],0.2,false);"), Script("SetActive([Lose],[],0.2,false);"), 1.0f);
		charm.ChangeStageVisible(true);
		charm.SetCharmResult(2);
		charm.PlayAnimation(text.GetAnimationData());
		Host.Frames(15);	// 0.5 s
		Assert.False(main.activeSelf);
		Assert.True(lose.activeSelf);
		// At 1.5 s Lose has been hidden while Win is still active, so result 2 ran the Lose
		// script, and only after the change time, since Lose was still shown at 0.5 s.
		Host.Frames(30);	// 1.5 s
		Assert.False(lose.activeSelf);
		Assert.True(win.activeSelf);
	}

	// Charm time played alone: the charm bundle's controller, charm dance and script on the charm stage; judged a failure, the failure dance and branch at 8 s, the end callback at 15 s.
	[Fact]
	public void CharmTimePlaysJudgedBranchAndEnds()
	{
		TestWorld.Boot("Empty");
		StageAnimationManager obj = null;
		// No friend appeal here; the Charm object goes onto the second charm stage once loading is
		// done.
		GameMovieManager movie = SongMovie(0, () => obj = Effect(Host.Find("CharmStage_2").GetComponent<IdolStage>(), "Charm", "x"));
		Animator objAnim = obj.GetComponent<Animator>();
		bool ended = false;
		// The result is set before PlayCharmAnimation, ahead of its 8 s branch.
		movie.SetCharmResult(GameMovieManager.CHARM_FAILURE);
		movie.PlayCharmAnimation(() => ended = true);
		Host.Frames(6);		// 0.2 s
		Assert.True(Host.Find("CharmStage_2").activeSelf);
		Assert.Equal("CharmTime_004_AC", Body(1).runtimeAnimatorController.name);
		// Performer 1 and character 8 both start the charm dance at state 21.
		Assert.Equal(new[] { 21, 21 }, new[] { Status(Body(1)), Status(Body(8)) });
		Assert.Equal(1, Status(objAnim));
		// By 8.3 s performer 1 has moved to the failure dance 23 while character 8 stays at 21,
		// and the object's branch has not run yet.
		Host.Frames(243);	// 8.3 s
		Assert.Equal(23, Status(Body(1)));
		Assert.Equal(21, Status(Body(8)));
		Assert.Equal(1, Status(objAnim));
		// Between 8.3 and 8.6 s the failure branch sets the object to 3.
		Host.Frames(9);		// 8.6 s
		Assert.Equal(3, Status(objAnim));
		Assert.False(ended);
		// The end callback has not fired at 8.6 s and has fired by 15.1 s, just past the 15 s end.
		Host.Frames(195);	// 15.1 s
		Assert.True(ended);
	}

	// Rule: the charm stage builds a copy of each group's object for the card's rarity; brand and attribute groups only on a match.
	[Fact]
	public void CharmObjectsAreChosenByRarityBrandAndAttribute()
	{
		TestWorld.Boot("Empty");
		GameObject stage = new GameObject("CharmStage");
		IdolStage idol = stage.AddComponent<IdolStage>();
		idol._object_list = new List<StageAnimationManager>();
		CharmEffectManagerBasic effects = stage.AddComponent<CharmEffectManagerBasic>();
		// Each group gets three quality variants named after it, for example brand2_low,
		// brand2_mid and brand2_high.
		Func<CharmObjectGroupBase, CharmObjectGroupBase> fill = g => {
			foreach (string q in new[] { "low", "mid", "high" })
			{
				StageAnimationManager m = new GameObject(g.name + "_" + q).AddComponent<StageAnimationManager>();
				if (q == "low") g._low_quality = m; else if (q == "mid") g._mid_quality = m; else g._high_quality = m;
			}
			return g;
		};
		CharmObjectGroupBrand brand2 = new GameObject("brand2").AddComponent<CharmObjectGroupBrand>(); brand2._brand = 2;
		CharmObjectGroupBrand brand3 = new GameObject("brand3").AddComponent<CharmObjectGroupBrand>(); brand3._brand = 3;
		CharmObjectGroupAttribute attr1 = new GameObject("attr1").AddComponent<CharmObjectGroupAttribute>(); attr1._attribute = 1;
		effects._charm_object_list = new List<CharmObjectGroupBase> {
			fill(new GameObject("rare").AddComponent<CharmObjectGroupBase>()), fill(brand2), fill(brand3), fill(attr1) };
		// Mid quality with brand 2 and attribute 1: the plain group, brand2 and attr1 are kept and
		// brand3 is not, and each kept group adds a clone of its mid variant in list order.
		effects.Initialize(CharmObjectGroupBase.QUALITY_MID, 2, 1);
		Assert.Equal(new[] { "rare_mid(Clone)", "brand2_mid(Clone)", "attr1_mid(Clone)" }, idol._object_list.Select(m => m.name));
		// The clones are parented to the charm stage object itself.
		Assert.All(idol._object_list, m => Assert.Same(stage.transform, m.transform.parent));
	}

	// Rule: the stores complete an empty list at once (nothing asked of the server).
	[Fact]
	public void EmptyStoreListsComplete()
	{
		TestWorld.Boot("Empty");
		int done = 0;
		// Three stores get empty name lists, and each callback must run with no download made.
		new GameObjectStore().Load(Resources3D(), new string[0], () => done++);
		new MaterialStore().Load(Resources3D(), new string[0], () => done++);
		new TextureStore().Load(Resources3D(), new string[0], () => done++);
		Host.Frames(2);
		Assert.Equal(3, done);
	}

	// The friend cut-in starts once at its time with the user's animation, then shows the points.
	[Fact]
	public void FriendCutInShowsAtItsTimes()
	{
		TestWorld.Boot("Empty");
		GameObject start = GameObject.Find("CutIn/Start"), end = GameObject.Find("CutIn/End");
		FriendCutInScript cut = new FriendCutInScript();
		// Start at 1000, end at 3000 and 25 points, with start and end as the cut-in's two
		// objects.
		cut.Init(1000, 3000, 25, 1, start, end);
		Assert.False(start.activeSelf);
		// CutStart is true only once, at or past 1000: 999 is too early, and 1100 comes after the
		// cut-in has already started.
		Assert.False(cut.CutStart(999, 2));
		Assert.True(cut.CutStart(1000, 2));
		Assert.False(cut.CutStart(1100, 2));
		Assert.True(start.activeSelf);
		// User animation 2 shows up in the state name as 02.
		Assert.Equal("FriendAppealIn02_AN", start.GetComponent<Animator>().CurrentStateName);
		Assert.True(cut.CutEnd(3000, 2));
		// The end object shows the points with a plus sign.
		Assert.Equal("+25", end.transform.FindChild("F_PointNumber").GetComponent<tk2dTextMesh>().text);
	}

	// Post effects run on a camera (the Gaussian one with more samples than its 8 weights); the debug sound-jump, flag and speed keys.
	[Fact]
	public void PostEffectsAndDebugKeysRun()
	{
		TestWorld.Boot("Empty");
		GameObject cam = new GameObject("Cam");
		cam.AddComponent<Camera>();
		PostEffect plain = cam.AddComponent<PostEffect>();
		plain.shader = Shader.Find("Custom/X");
		PostEffectGaussian gauss = cam.AddComponent<PostEffectGaussian>();
		// 12 samples against a weight table of 8.
		gauss.samplingNum = 12;
		cam.AddComponent<PostEffectLaplacian>();
		cam.AddComponent<PostEffectCompositeEdge>();
		cam.AddComponent<SetShadingData>();
		Host.Frames(2);
		RenderTexture src = new RenderTexture(4, 4, 0), dst = new RenderTexture(4, 4, 0);
		// Called directly on 4x4 render textures instead of through a camera render.
		plain.OnRenderImage(src, dst);
		gauss.OnRenderImage(src, dst);
		float sum = 0;
		// Weights exp(-i²/50) for i from 0 to 7 (sigma 5); the first stored weight must equal 1
		// over their sum, to four places.
		for (int i = 0; i < 8; i++) sum += Mathf.Exp(-0.5f * i * i / 25f);
		Assert.Equal(8, gauss.gausWeight.Length);
		Assert.Equal(1f / sum, gauss.gausWeight[0], 4);

		GameObject debug = new GameObject("Debug");
		Animator anim = debug.AddComponent<Animator>();
		debug.AddComponent<AnimeSpeedManager>();
		debug.AddComponent<AnimeSoundJump>().animeName = "Dance";
		debug.AddComponent<AnimeFlagManager>().animeFlag = 3.7f;
		// After key A the animator is in the Dance state, and IntAnimeFlag holds 3, the 3.7 flag
		// with its fraction dropped.
		Host.Key("A");
		Assert.Equal("Dance", anim.CurrentStateName);
		Assert.Equal(3, anim.GetInteger("IntAnimeFlag"));
		// Key Z sets the global Time.timeScale to 5.
		Host.Key("Z");
		Assert.Equal(5.0f, Time.timeScale);
	}

}
