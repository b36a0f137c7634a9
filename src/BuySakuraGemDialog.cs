using UnityEngine;

/// <summary>
/// Gem shop dialog: shows the player's gems and the gem packs of the shop reply (id, name, price,
/// gem count). A pack is bought through the app store (Billing.Store); only a paid purchase sends its
/// receipt to the server (shopBuyChargeMethodConnect), whose reply holds the new gem count. Close runs the callback.
/// </summary>
public class BuySakuraGemDialog : MonoBehaviour
{
	public delegate void onComplete();

	private const int ITEM_MAX = 6;		// 表示するパックの数

	private onComplete m_callback;
	private int m_mySakuraJam;			// 所持桜ジェム
	private int[] m_chargeId;
	private BGMEffectManager m_soundManager;
	private bool m_initFlag;
	private bool m_isOpen;

	private void InitObject()
	{
		if (m_initFlag)
		{
			return;
		}
		m_initFlag = true;
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		transform.FindChild("W_Dialog/B_Close").GetComponent<tk2dUIItem>().OnClick += delegate() { ButtonClick(-1); };
		for (int i = 0; i < ITEM_MAX; i++)
		{
			int index = i;
			transform.FindChild("W_Dialog/Item" + (i + 1) + "/B_Buy").GetComponent<tk2dUIItem>().OnClick += delegate() { ButtonClick(index); };
		}
	}

	/// <summary>
	/// argSakura = free + paid gems; the arrays are the shop reply's sresCi/Cn/Cm/Sc.
	/// </summary>
	public void Draw(int argSakura, int[] argChargeId, string[] argChargeName, int[] argChargeMoney, int[] argSakuraCount, onComplete argCallback)
	{
		InitObject();
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		m_isOpen = true;
		m_callback = argCallback;
		m_mySakuraJam = argSakura;
		m_chargeId = argChargeId;

		transform.FindChild("W_Dialog/F_TitleText").GetComponent<TextMesh>().text = DialogTextData.TextData[(int)DialogTextData.DialogTextIndex.DIALOG_JEM_BUY];
		transform.FindChild("W_Dialog/F_MySakura").GetComponent<TextMesh>().text = DialogTextData.TextData[(int)DialogTextData.DialogTextIndex.DIALOG_SAKURAJEM] + " " + m_mySakuraJam;
		for (int i = 0; i < ITEM_MAX; i++)
		{
			GameObject item = transform.FindChild("W_Dialog/Item" + (i + 1)).gameObject;
			if (argChargeId == null || i >= argChargeId.Length)
			{
				item.SetActive(false);
				continue;
			}
			item.SetActive(true);
			item.transform.FindChild("F_Name").GetComponent<TextMesh>().text = argChargeName[i];
			item.transform.FindChild("F_Price").GetComponent<TextMesh>().text = "¥" + argChargeMoney[i];
		}
		transform.GetComponent<Animator>().Play("DialogIn_AN");
	}

	/// <summary>
	/// Gems held as known to the dialog (from Draw; a purchase would raise it).
	/// </summary>
	public int GetMySakuraJam()
	{
		return m_mySakuraJam;
	}

	private void ButtonClick(int index)
	{
		if (index < 0)
		{
			if (!m_isOpen)
			{
				return;
			}
			m_isOpen = false;
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3), false, 100, 0);
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
			transform.GetComponent<Animator>().Play("DialogOut_AN");
			if (m_callback != null)
			{
				m_callback();
			}
			return;
		}
		m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
		// ストアでの支払い: 支払われた時だけレシートをサーバーへ送り、ジェムはサーバーの返答で増える
		int chargeId = m_chargeId[index];
		Billing.Store.Purchase(chargeId.ToString(), delegate(string receipt, string signature) {
			PlayerPrefs.SetString("receipt", receipt);
			PlayerPrefs.SetString("signature", signature);
			GlobalManager gm = SingletonMonoBehaviour<GlobalManager>.Instance;
			shopBuyChargeMethodConnect connect = GameObject.Find("Connect").GetComponent<shopBuyChargeMethodConnect>();
			connect.m_data.creqUi = gm.UserId;
			connect.m_data.creqSi = gm.SessionId;
			connect.m_data.creqWi = gm.WorldId;
			connect.m_data.sbcreqCi = chargeId;
			connect.m_data.sbcreqTi = receipt;
			connect.m_data.sbcreqAsk = signature;
			connect.connect(delegate() {
				PlayerPrefs.SetString("receipt", string.Empty);
				PlayerPrefs.SetString("signature", string.Empty);
				GameCommonResponse response = new GameCommonResponse();
				response.setData(connect.resultData);
				m_mySakuraJam = response.gcresUd.udCj + response.gcresUd.udCjs;
				transform.FindChild("W_Dialog/F_MySakura").GetComponent<TextMesh>().text = DialogTextData.TextData[(int)DialogTextData.DialogTextIndex.DIALOG_SAKURAJEM] + " " + m_mySakuraJam;
			}, true);
		}, delegate(string reason) {
			Debug.Log("BuySakuraGemDialog: purchase of " + chargeId + " " + reason);
		});
	}
}
