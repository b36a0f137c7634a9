using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>3D and 2D idols (building, parts, dress-up, actions, dance timeline, 2D standee).</summary>
public class CharacterTests
{
	static ObjectManager3D Objects() { return GameObject.Find("3DObject/ObjectManager3D").GetComponent<ObjectManager3D>(); }

	static CharacterProfile Profile(int id)
	{
		CharacterProfile p = new CharacterProfile();
		p.init(id, "c", 1, 1.0f, Vector3.one, Vector3.one, Vector3.one, new int[] { 6, 2, 3, 4 });
		return p;
	}

	static CharacterPartsData Part(int type, int id, int sub)
	{
		CharacterPartsData d = new CharacterPartsData();
		d.Initialize(type, id, sub);
		return d;
	}

	static FashionCoordinate Coordinate()
	{
		FashionCoordinate f = new FashionCoordinate();
		f.Initialize(Part(0, 1, 6), Part(1, 1, 2), null, null, 0);
		return f;
	}

	static List<string> Paths() { return Host.Server.Requests.Where(r => r.Method == null).Select(r => r.Path).ToList(); }

	// An edit (0) or dance (1) character, loaded.
	static GameCharacterManager Character(bool dance)
	{
		bool done = false;
		GameCharacterManager m = dance
			? Objects().InitDanceCharacter(Profile(5), Coordinate(), Vector3.zero, () => done = true)
			: Objects().InitEditCharacter(Profile(4), Coordinate(), Vector3.zero, () => done = true);
		TestWorld.RunUntil(() => done);
		return m;
	}

	static GameCharacter Body(GameCharacterManager m) { return Host.Find("GameCharacter_" + m.GetID()).GetComponent<GameCharacter>(); }

	static void AssertNear(Vector3 want, Vector3 got)
	{
		Assert.True((want - got).magnitude < 1e-3f, "want " + want + " got " + got);
	}

	// A face part whose mesh has the mouth shapes, as the face asset would.
	static PartsControl.CharacterFace Face()
	{
		GameObject go = new GameObject("Face");
		SkinnedMeshRenderer r = go.AddComponent<SkinnedMeshRenderer>();
		r.sharedMesh = new Mesh();
		// the mesh asset's shape names (the stand-in's Mesh has no public way to add them)
		List<string> shapes = (List<string>)typeof(Mesh).GetField("m_blendShapes", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(r.sharedMesh);
		shapes.AddRange(LipSyncController.BLEND_SHAPE_NAME);
		PartsControl.CharacterFace face = go.AddComponent<PartsControl.CharacterFace>();
		face._mesh_renderer = r;
		return face;
	}

	static float Weight(PartsControl.CharacterFace face, string shape)
	{
		return face._mesh_renderer.GetBlendShapeWeight(face._mesh_renderer.sharedMesh.GetBlendShapeIndex(shape));
	}

	// One idol from a ModelData through Load3dCharAdapter; its parts come from the server stand-in.
	[Fact]
	public void IdolIsBuiltFromModelData()
	{
		TestWorld.Boot("Empty");
		Load3dCharAdapter adapter = new Load3dCharAdapter();
		adapter.Init();
		ModelData md = new ModelData();
		md.mdPi = 2; md.mdIi = 5; md.mdDi = new int[] { 12, 13, 0, 14 }; md.mdDst = new int[] { 6, 2, 3, 4 }; md.mdIst = new int[] { 6, 2, 3, 4 };
		bool done = false;
		adapter.Load(md, new Vector3(1, 0, 2), null, () => done = true);
		TestWorld.RunUntil(() => done);

		Assert.True(adapter.LoadCheck());
		GameCharacter chara = Body(adapter.getGameCharacterManager());
		AssertNear(new Vector3(1, 0, 2), chara.transform.position);
		Assert.NotNull(chara._hair_parts);
		Assert.NotNull(chara._body_parts);
		Assert.NotNull(chara._face_parts);
		List<string> paths = Paths();
		Assert.Contains(paths, p => p.EndsWith("costumes/head_0012"));
		Assert.Contains(paths, p => p.EndsWith("costumes/body_0013"));
		Assert.Contains(paths, p => p.EndsWith("costumes/shoes_0014"));
		Assert.Contains(paths, p => p.EndsWith("characters/default_model_0005"));
		// the zero entry of mdDi gets no part
		Assert.DoesNotContain(paths, p => p.Contains("_0000"));
		adapter.Remove();
		Host.Frames(1);
		Assert.Null(Host.Find("GameCharacter_1"));
		Assert.Null(Host.Find("GameCharacterManager_1"));
	}

	// The init type MultiCharacterManager hands MultiCharacterLoader: only edit/dance load at all.
	[Fact]
	public void SongMovieHasEightDancingPerformers()
	{
		TestWorld.Boot("Empty");
		MovieCharacterManager movie = new MovieCharacterManager();
		bool done = false;
		movie.Initialize(Objects(), GameObject.Find("ResourceManager").GetComponent<ResourceManager>(),
			Profile(1), Profile(2), Profile(3), Coordinate(), Coordinate(), Coordinate(), () => done = true);
		TestWorld.RunUntil(() => done);

		Assert.Equal(8, movie.GetCharacterNum());
		for (int i = 0; i < 8; i++)
		{
			Assert.NotNull(movie.GetCharacter(i).GetDanceManager());
			Assert.NotNull(Body(movie.GetCharacter(i))._body_parts);
		}
		AssertNear(MovieCharacterManager.MAIN_CHARACTER_POSITION, Body(movie.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.MAIN_CHARACTER)).transform.position);
		AssertNear(MovieCharacterManager.SUB_CHARACTER_LEFT_POSITION, Body(movie.GetCharacter((int)MovieCharacterManager.CHARACTER_ID.SUB1)).transform.position);
	}

	// Dress-up: a new part downloaded and put on, skin colour kept in the coordinate, animators, a costume swap.
	[Fact]
	public void DressUpChangesPartsAndAnimator()
	{
		TestWorld.Boot("Empty");
		GameCharacterManager m = Character(false);
		GameCharacter chara = Body(m);
		PartsControl.CharacterBody oldBody = chara._body_parts;
		bool done = false;
		m.GetCharacterEditor().ChangeParts(1, Part(1, 7, CharacterDefinition.PARTS_TYPE_BODY), () => done = true);
		TestWorld.RunUntil(() => done);
		Assert.Contains(Paths(), p => p.EndsWith("costumes/body_0007"));
		Assert.NotEqual(oldBody, chara._body_parts);
		Assert.Equal(7, m._coordinate._parts_data_array[1].DressID);

		m.GetCharacterEditor().SetSkinColor(new Color(1, 0.5f, 0.5f, 1));
		Assert.Equal(new Color(1, 0.5f, 0.5f, 1), m._coordinate._skin_color);
		RuntimeAnimatorController body = new RuntimeAnimatorController(), face = new RuntimeAnimatorController();
		m.GetCharacterEditor().SetAnimatorController(body, face);
		Assert.Same(body, chara._body_parts.GetComponent<Animator>().runtimeAnimatorController);
		Assert.Same(face, chara._face_parts.GetComponent<Animator>().runtimeAnimatorController);

		ReplaceCostume costume = new GameObject("Costume").AddComponent<ReplaceCostume>();
		costume.Initialize(chara);
		PartsControl.CharacterHair hair = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Costumes/ModelHair_0009"))).GetComponent<PartsControl.CharacterHair>();
		costume.SetReplaceParts(hair, null, null, null, null, null, null, null, null);
		Assert.False(hair._mesh_renderer.enabled);
		costume.ReplaceParts();
		Assert.Same(hair, chara._hair_parts);
		Assert.True(hair._mesh_renderer.enabled);
	}

	// A timed move along a line (halfway at half time, callback at the end), then along a curve; a new action drops the running one.
	[Fact]
	public void ActionsMoveTheIdolOverTime()
	{
		TestWorld.Boot("Empty");
		GameCharacterManager m = Character(false);
		CharacterActionManager act = m.GetActionManager();
		Transform t = Body(m).transform;
		bool done = false;
		act.Move(new Vector3(3, 0, 0), 1.0f, () => done = true);
		Host.Frames(15);
		AssertNear(new Vector3(1.5f, 0, 0), t.localPosition);
		Assert.False(done);
		Host.Frames(15);
		Assert.True(done);
		AssertNear(new Vector3(3, 0, 0), t.localPosition);

		// quadratic bezier from (3,0,0) with control +(2,0,2), end +(0,0,4): at half time 1/4 start + 1/2 control + 1/4 end
		done = false;
		act.CustomMoveBezierCurve(1.0f, 0.1f, new Vector3(0, 0, 4), new Vector3(2, 0, 2), 4, () => done = true);
		Host.Frames(15);
		AssertNear(new Vector3(4, 0, 2), t.localPosition);
		Host.Frames(15);
		Assert.True(done);
		AssertNear(new Vector3(3, 0, 4), t.localPosition);

		// a new action drops the running one without its callback
		bool first = false;
		act.Move(new Vector3(1, 0, 0), 1.0f, () => first = true);
		act.SetCharacterPosition(Vector3.zero);
		Host.Frames(40);
		Assert.False(first);
		AssertNear(Vector3.zero, t.localPosition);
	}

	// Rules: the fading walk lerps the alpha with the position; a flash rises to its power in 0.1 s, then falls and restores the part.
	[Fact]
	public void FadingWalkAndFlashSetTheMaterial()
	{
		TestWorld.Boot("Empty");
		GameCharacterManager m = Character(false);
		GameCharacter chara = Body(m);
		chara._body_parts._mesh_renderer.materials = new Material[] { new Material() };
		bool done = false;
		m.GetActionManager().MoveToWalk(new Vector3(0, 0, 2), 1.0f, 1.0f, 0.0f, () => done = true);
		Host.Frames(15);
		AssertNear(new Vector3(0, 0, 1), chara.transform.localPosition);
		Assert.Equal(0.5f, chara._body_parts._mesh_renderer.materials[0].color.a, 3);
		Host.Frames(15);
		Assert.True(done);
		Assert.Equal(0f, chara._body_parts._mesh_renderer.materials[0].color.a, 3);

		Material mat = chara._body_parts._mesh_renderer.material;
		m.GetActionManager().FlashParts(CharacterDefinition.PARTS_TYPE_BODY, new Color(1, 0, 0, 1), 2.0f, 0.5f);
		Assert.Equal(new Color(1, 0, 0, 1), mat.GetColor("_ClothesEmissionColor"));
		Host.Frames(3);		// 0.1 s: full
		Assert.Equal(2.0f, mat.GetFloat("_ClothesEmissionPower"), 3);
		Host.Frames(6);		// 0.3 s: half way down
		Assert.Equal(1.0f, mat.GetFloat("_ClothesEmissionPower"), 3);
		Host.Frames(9);
		Assert.Equal(0f, mat.GetFloat("_ClothesEmissionPower"), 3);
		Assert.NotEqual(new Color(1, 0, 0, 1), mat.GetColor("_ClothesEmissionColor"));
	}

	// Rule: lip-sync picks the last entry due by the time, cross-fades over 0.1 s; RemoveAnimation stops it.
	[Fact]
	public void LipSyncFollowsItsTimesAndStopsOnRemove()
	{
		TestWorld.Boot("Empty");
		PartsControl.CharacterFace face = Face();
		LipSyncController lip = new LipSyncController();
		lip.AddAnimationData(new LipSyncAnimationData { _time = 0.1f, _type = LipSyncController.LIPSYNC_TYPE_A, _weight = 1.0f });
		lip.AddAnimationData(new LipSyncAnimationData { _time = 0.5f, _type = LipSyncController.LIPSYNC_TYPE_I, _weight = 0.5f });
		lip.Play(face);
		for (int i = 0; i < 9; i++) { Host.Frames(1); lip.Update(); }	// 0.3 s
		Assert.Equal(100f, Weight(face, "Morph.A_01"), 1);
		Assert.Equal(0f, Weight(face, "Morph.I_01"), 1);
		for (int i = 0; i < 12; i++) { Host.Frames(1); lip.Update(); }	// 0.7 s
		Assert.Equal(0f, Weight(face, "Morph.A_01"), 1);
		Assert.Equal(50f, Weight(face, "Morph.I_01"), 1);

		lip.RemoveAnimation();
		lip.Update();
		lip.AddAnimationData(new LipSyncAnimationData { _time = 0.0f, _type = LipSyncController.LIPSYNC_TYPE_O, _weight = 1.0f });
		for (int i = 0; i < 5; i++) { Host.Frames(1); lip.Update(); }
		Assert.Equal(0f, Weight(face, "Morph.O_01"), 1);
	}

	// Rules: face blend shapes: the loop rises to 1 at half cycle, falls back, and a stop ends it at 0 at the cycle's end;
	// an expression fades in, holds and fades out.
	[Fact]
	public void FaceBlendShapesLoopAndFade()
	{
		TestWorld.Boot("Empty");
		PartsControl.CharacterFace face = Face();
		BlendShapeLoopAnimation loop = new BlendShapeLoopAnimation();
		loop.init(face);
		loop.play("Morph.A_01", 0.4f);
		Host.Frames(3); loop.update();	// 0.1 s of 0.4
		Assert.Equal(50f, Weight(face, "Morph.A_01"), 1);
		Host.Frames(3); loop.update();	// 0.2 s: top
		Assert.Equal(100f, Weight(face, "Morph.A_01"), 1);
		Host.Frames(3); loop.update();	// 0.3 s: falling
		Assert.Equal(50f, Weight(face, "Morph.A_01"), 1);
		loop.stop();
		Host.Frames(3); loop.update();	// 0.4 s: end of cycle
		Host.Frames(3); loop.update();
		Assert.Equal(0f, Weight(face, "Morph.A_01"), 1);

		FaceAnimationController expression = new FaceAnimationController();
		expression.init(face);
		expression.startAnimation("Morph.O_01", 0.2f, 0.5f);
		Host.Frames(3); expression.update();	// 0.1 s: half in
		Assert.Equal(50f, Weight(face, "Morph.O_01"), 1);
		Host.Frames(9); expression.update();	// 0.4 s: held
		Assert.Equal(100f, Weight(face, "Morph.O_01"), 1);
		Host.Frames(12); expression.update();	// 0.8 s: half out
		Assert.Equal(50f, Weight(face, "Morph.O_01"), 1);
	}

	// Rule: the shipped motion tables: (scene, personality, idol or the common idol 0) and (id, personality) give {body, face}; else neutral.
	[Fact]
	public void MotionTablesAnswerFromTheShippedRows()
	{
		TestWorld.Boot("Empty");
		Load3dCharAdapter adapter = new Load3dCharAdapter();
		adapter.Init();
		bool done = false;
		adapter.Load(null, Vector3.zero, null, () => done = true);
		TestWorld.RunUntil(() => done);
		GameCharacter chara = Body(adapter.getGameCharacterManager());
		Func<int[]> shown = () => new[] { chara._body_parts.GetComponent<Animator>().GetInteger("animation_status"), chara._face_parts.GetComponent<Animator>().GetInteger("facial_animation_status") };
		MotionSelectScript.Set3DCharMotion(adapter, 33, 2, 5);
		Assert.Equal(new[] { 33, 1 }, shown());
		MotionSelectScript.Set3DCharMotion(adapter, 33, 5, 2);
		Assert.Equal(new[] { 0, 0 }, shown());
		MotionSelectScript.Set3DCharPersonalityMotion(adapter, 1, 2);
		Assert.Equal(new[] { 1, 1 }, shown());
		Assert.Equal(new[] { 0, 0 }, MotionSelectScript.getMotionPersonalityData(2, 1));
	}

	// The dance timeline runs each step at its time (animation now, position at 1.5 s, a move).
	[Fact]
	public void DanceTimelineRunsStepsAtTheirTimes()
	{
		TestWorld.Boot("Empty");
		GameCharacterManager m = Character(true);
		GameCharacter chara = Body(m);
		DanceAnimationData data = new DanceAnimationData();
		data.ParseText("PlayAnimation(0,3);\n/* comment */ SetPosition(1.0,(0,0,5)); // note\nMoveSimple(1.5,1.0,(2,0,0));");
		m.GetDanceManager().SetAnimation(data, new MaterialStore());
		m.GetDanceManager().Play(0);
		Host.Frames(2);
		Assert.Equal(3, chara._body_parts.GetComponent<Animator>().GetInteger("animation_status"));
		Host.Frames(25);
		AssertNear(Vector3.zero, chara.transform.localPosition);
		Host.Frames(5);
		AssertNear(new Vector3(0, 0, 5), chara.transform.localPosition);
		Host.Frames(45);
		AssertNear(new Vector3(2, 0, 5), chara.transform.localPosition);
	}

	// The 2D standee downloads, shows an expression and a body motion, flips and tints.
	[Fact]
	public void StandeeLoadsExpressesFlipsAndTints()
	{
		TestWorld.Boot("Empty");
		Char2DManager standee = new GameObject("Standee").AddComponent<Char2DManager>();
		standee.Init(3, 1, (int)Char2DManager.BATTLE_TYPE.WIN);
		TestWorld.RunUntil(() => standee.m_settingFlag);
		Assert.NotEmpty(Paths());
		standee.ChangeMotion(2);
		standee.ChangeBodyMotion(1);
		standee.ChangeMotion(0);
		Assert.Equal("Smile", standee.m_charAnimator.CurrentStateName);
		Assert.Equal("Body1", standee.m_charBodyAnimator.CurrentStateName);
		standee.ChangeFlip();
		Assert.Equal(-1f, standee.transform.localScale.x);
		standee.SetColor(new Color(1, 0, 0, 1));
		standee.SetAlpha(0.5f);
		Assert.Equal(new Color(1, 0, 0, 0.5f), standee.m_bodyParts.GetComponent<SpriteRenderer>().color);
		Assert.NotNull(Host.Find("Standee/Character/Character/Feeling"));
	}
}
