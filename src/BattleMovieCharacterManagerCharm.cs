/*
 * Shows each team member as two characters loaded from the same profile: a base one and a copy
 * whose cloned coordinate has _load_state set to 1, the value the coordinate manager's
 * GetCoordinateData uses for the other costume. With N profiles, character i and i + N form a
 * pair. Every public method acts on both or chooses between them, and the copies are hidden once
 * loading ends.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 左右キャラのムービークラス
/// </summary>
public class BattleMovieCharacterManagerCharm
{
    private int _character_count;
    private MultiCharacterManager _character_manager;
    private Callback _on_load_complete;

    public void Initialize(
        ObjectManager3D object_manager,
        ResourceManager resource_manager,
        CharacterProfile[] profiles,
        FashionCoordinate[] coordinates,
        Callback callback)
    {
        _on_load_complete = callback;
        _character_count = profiles.Length;
        var char_profiles = new List<CharacterProfile>();
        // Profiles are listed twice; with 3 profiles, entries 0 to 5 take profiles 0, 1, 2, 0, 1,
        // 2.
        for(int i = 0; i < _character_count * 2; i++)
        {
            char_profiles.Add(profiles[i % _character_count]);
        }
        var fashion_coordinates = new List<FashionCoordinate>();
        for(int i = 0; i < _character_count * 2; i++)
        {
            // Each entry is cloned, and only the second half, i >= N, has _load_state set to 1;
            // the first half keeps the cloned value.
            fashion_coordinates.Add(coordinates[i % _character_count].Clone());
            if(i >= _character_count)
            {
                fashion_coordinates[i]._load_state = 1;
            }
        }
        var start_position = new List<Vector3>();
        for(int i = 0; i < _character_count * 2; i++)
        {
            // Every character starts at the origin.
            start_position.Add(new Vector3(000, 000, 000));
        }
        _character_manager = new MultiCharacterManager();
        _character_manager.Initialize(
            object_manager, 
            char_profiles.ToArray(), 
            fashion_coordinates.ToArray(), 
            start_position.ToArray(), 
            new Callback(OnCharacterLoadComplete));
    }

    public void Remove()
    {
        if(_character_manager != null)
        {
            _character_manager.Remove();
            _character_manager = null;
        }
    }

    /// <summary>
    /// character_number indexes the base half, 0 to N-1; its copy is character_number + N.
    /// </summary>
    public void PlayAnimation(int character_number, int animation_number)
    {
        _character_manager.GetCharacter(character_number).GetDanceManager().Play(animation_number);
        _character_manager.GetCharacter(character_number + _character_count).GetDanceManager().Play(animation_number);
    }

    public void SetMotion(int character_number, RuntimeAnimatorController animator_controller)
    {
        _character_manager.GetCharacter(character_number).GetCharacterEditor().SetAnimatorControllerBody(animator_controller);
        _character_manager.GetCharacter(character_number + _character_count).GetCharacterEditor().SetAnimatorControllerBody(animator_controller);
    }

    public void SetAnimation(int character_number, DanceAnimationData animation_data, MaterialStore material_store)
    {
        _character_manager.GetCharacter(character_number).GetDanceManager().SetAnimation(animation_data, material_store);
        _character_manager.GetCharacter(character_number + _character_count).GetDanceManager().SetAnimation(animation_data, material_store);
    }

    /// <summary>
    /// false hides both; true with another_costume shows only the copy, otherwise only the base.
    /// With N = 3, SetVisible(1, true, true) hides character 1 and shows character 4.
    /// </summary>
    public void SetVisible(int character_number, bool param, bool another_costume = false)
    {
        if(param == false)
        {
            _character_manager.GetCharacter(character_number).SetVisible(param);
            _character_manager.GetCharacter(character_number + _character_count).SetVisible(param);
        }
        else if(another_costume == true)
        {
            _character_manager.GetCharacter(character_number).SetVisible(!param);
            _character_manager.GetCharacter(character_number + _character_count).SetVisible(param);
        }
        else
        {
            _character_manager.GetCharacter(character_number).SetVisible(param);
            _character_manager.GetCharacter(character_number + _character_count).SetVisible(!param);
        }
    }

    public int GetCharacterNum()
    {
        return _character_manager.GetCharacterNum();
    }

    public GameCharacterManager[] GetCharacters(int character_number)
    {
        // Returns the pair in the order base, copy.
        return new GameCharacterManager[]{ _character_manager.GetCharacter(character_number), _character_manager.GetCharacter(character_number + _character_count) };
    }

    /// <summary>
    /// Hides the copies at indices N to 2N-1 after loading, then calls the caller back once and
    /// clears the callback.
    /// </summary>
    private void OnCharacterLoadComplete()
    {
        for (int i = 0; i < _character_count; i++ )
        {
            _character_manager.GetCharacter(_character_count + i).SetVisible(false);
        }

        if(_on_load_complete != null)
        {
            _on_load_complete();
            _on_load_complete = null;
        }
    }
}
