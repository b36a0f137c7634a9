/// <summary>
/// チュートリアル終了
/// </summary>
public class MakeTutorialEndResponse : GameCommonResponse
{
}
