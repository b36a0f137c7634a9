/// <summary>
/// 通信状態の種類（BaseConnect.GetLoadStateと比較する）
/// </summary>
public class FriendsResponse
{
	public enum LoadStateType
	{
		//通信していない
		Non = (int)BaseConnect.LOAD_STATE.NON,
		//通信中
		Loading = (int)BaseConnect.LOAD_STATE.LOAD,
		//通信終了
		Load = (int)BaseConnect.LOAD_STATE.LOAD_END,
		//通信失敗
		Error = (int)BaseConnect.LOAD_STATE.LOAD_ERROR,
	}
}
