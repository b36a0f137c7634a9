/*
 * Loads both teams' coordinate battle characters into one list, my team first and then the
 * opponent. A character's index is MEMBER_COUNT * team + order, so with three members the
 * opponent's second member is 3 * 1 + 1 = 4. Each member's costume is a cloned coordinate whose
 * load state comes from its charm result. The visibility and position methods select characters on
 * that layout, by order (i % MEMBER_COUNT) or by team (i / MEMBER_COUNT).
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// コーデバトル用キャラ管理クラス
/// </summary>
public class BattleMovieCharacterManagerCoordinate
{
	/// <summary>
	/// チーム数
	/// </summary>
	public const int TEAM_COUNT = 2;
	/// <summary>
	/// 各チームのメンバー数
	/// </summary>
    public const int MEMBER_COUNT = 3;
	/// <summary>
	/// 自チームのチームインデックス
	/// </summary>
    public const int TEAM_INDEX_MY_TEAM = 0;
	/// <summary>
	/// 対戦相手チームのチームインデックス
	/// </summary>
    public const int TEAM_INDEX_OPPONENT = 1;
	
	/// <summary>
	/// キャラクターを管理するクラス
	/// </summary>
	private MultiCharacterManager _character_manager;
	/// <summary>
	/// キャラクターの総数
	/// </summary>
	private int _character_count;
	/// <summary>
	/// ロード完了後に呼ばれるコールバック
	/// </summary>
	private Callback _on_load_complete;

	/// <summary>
	/// 初期化
	/// </summary>
	public void Initialize(
		ObjectManager3D object_manager,
		ResourceManager resource_manager,
		CharacterProfile[] my_team_profiles,
		CharacterProfile[] opponent_profiles,
		FashionCoordinate[] my_team_coordinates,
		FashionCoordinate[] opponent_coordinates,
		int[] my_charm_results,
        int[] opponent_charm_results,
		Vector3[] start_position_list,
		Callback callback)
	{
		_on_load_complete = callback;
		// Total of both teams; the team_index table below covers at most six characters.
		_character_count = my_team_profiles.Length + opponent_profiles.Length;
		var char_profiles = new List<CharacterProfile>();
		char_profiles.AddRange(my_team_profiles);
		char_profiles.AddRange(opponent_profiles);

		var fashion_coordinates = new List<FashionCoordinate>();

		// Adding my team before the opponent fixes the index layout every other method relies on;
		// each coordinates array needs a charm result per entry.
		fashion_coordinates.AddRange(GetCoordinateData(my_team_coordinates, my_charm_results));
		
		fashion_coordinates.AddRange(GetCoordinateData(opponent_coordinates, opponent_charm_results));

		var start_position = new List<Vector3>();
		// Maps each character to its order within its team, so member k of either team starts at
		// start_position_list[k]. The list needs at least three entries; for example, character 4
		// gets start_position_list[1].
		int[] team_index = {0, 1, 2, 0, 1, 2};
		for(int i = 0; i < _character_count; i++)
		{
			start_position.Add(start_position_list[team_index[i]]);
		}
		_character_manager = new MultiCharacterManager();
		_character_manager.Initialize(object_manager, char_profiles.ToArray(), fashion_coordinates.ToArray(), start_position.ToArray(), new Callback(OnLoadComplete));
	}

	/// <summary>
	/// 削除メソッド
	/// </summary>
	public void Remove()
	{
		if(_character_manager != null)
		{
			_character_manager.Remove();
			_character_manager = null;
		}
	}

	/// <summary>
	/// アニメーション再生
	/// </summary>
	/// <param name="order_number">再生キャラクターの番手</param>
	/// <param name="team_number">再生キャラクターのチーム番号(自分 or 対戦相手)</param>
	/// <param name="animation_number">再生キャラクターのモーション</param>
	public void PlayAnimation(int order_number, int team_number, int animation_number)
	{
		// MEMBER_COUNT * team_number + order_number picks the character; team 1, order 0 is
		// character 3.
		_character_manager.GetCharacter(MEMBER_COUNT * team_number + order_number).GetDanceManager().Play(animation_number);
	}

	public void PlayAnimationCombination(int order_number, int team_number, int combinationId, int personality)
	{
		// Element 0 of the returned pair drives the body and element 1 the face, both through the
		// interpolated setters.
		int[] motion_ids = MotionSelectScript.getMotionPersonalityData(combinationId,personality);
		_character_manager.GetCharacter(MEMBER_COUNT * team_number + order_number).GetActionManager().SetAnimationOfBodyInterpolation(motion_ids[0]);   
        _character_manager.GetCharacter(MEMBER_COUNT * team_number + order_number).GetActionManager().SetAnimationOfFacialInterpolation(motion_ids[1]);
	}

    public void PlayMotionCombination(int order_number, int team_number, int combinationId, int personality, int sceneNum)
    {
        // Same as PlayAnimationCombination, but the motion pair is also chosen by sceneNum.
        int[] motion_ids = MotionSelectScript.getMotionData(sceneNum,combinationId, personality);
        _character_manager.GetCharacter(MEMBER_COUNT * team_number + order_number).GetActionManager().SetAnimationOfBodyInterpolation(motion_ids[0]);
        _character_manager.GetCharacter(MEMBER_COUNT * team_number + order_number).GetActionManager().SetAnimationOfFacialInterpolation(motion_ids[1]);

    }

    /// <summary>
    /// id needs at least two entries: body motion at 0, facial motion at 1.
    /// </summary>
    public void PlayMotion(int order_number,int team_number, int[] id)
    {
        _character_manager.GetCharacter(MEMBER_COUNT * team_number + order_number).GetActionManager().SetAnimationOfBodyInterpolation(id[0]);
        _character_manager.GetCharacter(MEMBER_COUNT * team_number + order_number).GetActionManager().SetAnimationOfFacialInterpolation(id[1]);
    }

	/// <summary>
	/// Shows only the first member of each team, indices 0 and 3 with six characters, and hides the
	/// rest.
	/// </summary>
	public void SetVisibleStartCharacter()
	{
		for(int i = 0; i < _character_manager.GetCharacterNum(); i++)
		{
			if( Mathf.Floor(i % MEMBER_COUNT) == 0)
			{
				_character_manager.GetCharacter(i).SetVisible(true);
			}
			else
			{
				_character_manager.GetCharacter(i).SetVisible(false);
			}
		}
	}

    public void SetVisibleStartCharacter2() // 全員表示させる
    {
        for (int i = 0; i < _character_manager.GetCharacterNum(); i++)
        {
            _character_manager.GetCharacter(i).SetVisible(true);
        }
    }

	/// <summary>
	/// Shows the member at order_number in both teams and hides all others; order 2 shows
	/// characters 2 and 5.
	/// </summary>
	public void SetVisibleBattleCharacter(int order_number)
	{
		for(int i = 0; i < _character_manager.GetCharacterNum(); i++)
		{
			if( i % MEMBER_COUNT == order_number)
			{
				_character_manager.GetCharacter(i).SetVisible(true);
			}
			else
			{
				_character_manager.GetCharacter(i).SetVisible(false);
			}
		}
	}

	/// <summary>
	/// Integer division gives the team, so winner_number 1 shows characters 3, 4 and 5 and hides my
	/// team.
	/// </summary>
	public void SetVisibleResultCharacter(int winner_number)
	{
		for(int i = 0; i < _character_manager.GetCharacterNum(); i++)
		{
			if(Mathf.Floor(i / MEMBER_COUNT) == winner_number)
			{
				_character_manager.GetCharacter(i).SetVisible(true);
			}
			else
			{
				_character_manager.GetCharacter(i).SetVisible(false);
			}
		}
	}

	/// <summary>
	/// Every entry of animation_data is set on every character, in array order.
	/// </summary>
	public void SetCharacterAnimation(DanceAnimationData[] animation_data, MaterialStore material_store)
	{
		for(int i = 0; i < _character_manager.GetCharacterNum(); i++)
		{
			for (int j = 0; j < animation_data.Length; j++ )
			{
				_character_manager.GetCharacter(i).GetDanceManager().SetAnimation(animation_data[j], material_store);
			}
		}
	}

	/// <summary>
	/// ダンスモーションのセット
	/// </summary>
	/// <param name="motion"></param>
	public void SetCharacterMotion(RuntimeAnimatorController motion)
	{
		for(int i = 0; i < _character_manager.GetCharacterNum(); i++)
		{
			_character_manager.GetCharacter(i).GetCharacterEditor().SetAnimatorControllerBody(motion);
		}
	}

	public void SetAnimatorController(RuntimeAnimatorController motion, RuntimeAnimatorController face)
	{
		for(int i = 0; i < _character_manager.GetCharacterNum(); i++)
		{
			_character_manager.GetCharacter(i).GetCharacterEditor().SetAnimatorController(motion, face);
		}
	}

	/// <summary>
	/// num is the raw list index, 0 to 5, not an order number; SetCharacterRotation takes the same.
	/// </summary>
	public void SetCharacterPosition(int num, Vector3 pos)
	{
		_character_manager.GetCharacter(num).SetCharacterPosition(pos);
	}

	/// <summary>
	/// position_list[0] goes to my team's member and [1] to the opponent's; order 1 places
	/// characters 1 and 4.
	/// </summary>
	public void SetBattleCharacterPosition(int order_number, Vector3[] position_list)
	{
		for (int i = 0; i < TEAM_COUNT; i++)
		{
			_character_manager.GetCharacter(i * MEMBER_COUNT
												+ order_number).SetCharacterPosition(position_list[i]);
		}
	}

	/// <summary>
	/// Only the winning team moves, member k to position_list[k]; the losing team keeps its current
	/// position.
	/// </summary>
	public void SetResultCharacterPosition(int winner_number, Vector3[] position_list)
	{
		for(int i = 0; i < _character_manager.GetCharacterNum(); i++)
		{
			if(Mathf.Floor(i / MEMBER_COUNT) == winner_number)
			{
				_character_manager.GetCharacter(i).SetCharacterPosition(position_list[i % MEMBER_COUNT]);
			}
		}
	}

	public void SetCharacterLight(int order_number, int team_number, bool state, Color light_color)
	{
		_character_manager.GetCharacter(MEMBER_COUNT * team_number
				 							+ order_number).GetActionManager().SetIndividualLight(state, light_color);
	}

	public void SetCharacterRotation(int num, Vector3 rot)
	{
		_character_manager.GetCharacter(num).SetCharacterRotation(rot);
	}

	private void OnLoadComplete()
	{
		if(_on_load_complete != null)
		{
			_on_load_complete();
			_on_load_complete = null;
		}
	}

	/// <summary>
	/// 衣装データを複製し、チャーム結果が1のものは別衣装として読み込むよう設定して返す。
	/// </summary>
	/// <returns>The coordinate data.</returns>
	/// <param name="coordinates">Coordinates.</param>
	/// <param name="charm_results">Charm results.</param>
	private FashionCoordinate[] GetCoordinateData(FashionCoordinate[] coordinates, int[] charm_results)
	{
		// Each result other than 1 gives _load_state 0; charm_results must be at least as long as
		// coordinates.
		var datas = new List<FashionCoordinate>();
		for(int i = 0; i < coordinates.Length; i++)
		{
			datas.Add(coordinates[i].Clone());
			if(charm_results[i] == 1)
			{
				datas[i]._load_state = 1;
			}
			else
			{
				datas[i]._load_state = 0;
			}
		}
		return datas.ToArray();
	}
}
