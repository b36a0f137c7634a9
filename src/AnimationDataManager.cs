/*
 * Holds a timeline of AnimationStatusData entries and hands them out in list order, filtered by a
 * play category. Callers add entries, reset with Init, then read the next matching time with
 * GetNextAnimationTime and take the entry with GetNextAnimationStatus, both sharing
 * _current_animation_index as a cursor. Remove drops the list and rewinds.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationDataManager {
    List<AnimationStatusData> _animation_data;
    private int _current_animation_index;
    private int _play_category;

    public AnimationDataManager() {

    }

    public void Init() {
        _current_animation_index = 0;
        _play_category = 1;
    }

    public void AddAnimationData(AnimationStatusData data) {
        if (this._animation_data == null) {
            this._animation_data = new List<AnimationStatusData> ();
        }
        this._animation_data.Add (data);
    }

    public float GetNextAnimationTime() {
        if (this._animation_data != null && _animation_data.Count > _current_animation_index) {
            // Category 0 matches any play category. E.g. categories [2,0,1] with play category 1:
            // index 0 is consumed and skipped, and index 1's time is returned.
            if (_animation_data [_current_animation_index]._category == _play_category || _animation_data [_current_animation_index]._category == 0) {
                return _animation_data [_current_animation_index]._time;
            }
            // Skipping advances the cursor, so non-matching entries are lost for later calls.
            GetNextAnimationStatus ();
            return GetNextAnimationTime ();
        }
        return -1;
    }

    public AnimationStatusData GetNextAnimationStatus() {
        if (this._animation_data != null && _animation_data.Count > _current_animation_index) {
            _current_animation_index++;
            return _animation_data [_current_animation_index - 1];
        }
        return null;
    }

    public void Remove() {
        if (this._animation_data != null) {
            this._animation_data.Clear ();
            this._animation_data = null;
        }
        this._current_animation_index = 0;
    }

    public void SetPlayCategory(int category) {
        _play_category = category;
    }
}
