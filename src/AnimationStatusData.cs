/// <summary>
/// One timeline entry: a time, a status value, and a category defaulting to 0.
/// </summary>
public class AnimationStatusData {
    public float _time;
    public int _status;

    public int _category;

    public AnimationStatusData() {

    }

    public AnimationStatusData(float time, int status, int category = 0) {
        _time = time;
        _status = status;
        _category = category;
    }
}
