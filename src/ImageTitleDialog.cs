/*
 * Shows a one-button notice dialog built from the DialogS_0001 prefab. init must run before draw:
 * it instantiates the prefab, finds its parts, wires the Yes button and hides the dialog. draw
 * picks a subhead sprite and an optional rank-up animation by dialog type, sets the text, stores
 * the callback and raises the shared open-dialog count. The first click after that runs the
 * callback and plays the out animation.
 */
using UnityEngine;

public class ImageTitleDialog : MonoBehaviour {

	private enum DialogObjData {
		DialogRankUp,
		F_DialogText,
		B_DialogYes,
		S_SubHead,
		max,
	}
	
	/// <summary>
	/// draw receives an int and compares it against these values.
	/// </summary>
	public enum DialogType {
		EventResult		= 1,
		RankingReward	= 2,
		RankingHiscroe	= 3,
		BattleRank		= 4,
		BattleRankUpdate= 5,
	}

	private GameObject[]	m_dialogObj;
	private GameObject		m_base;

	public delegate void onComplete();

	private onComplete		m_callback;

	private BGMEffectManager	m_soundManager;

	private bool		m_isOpen;

	// Start is called just before any of the Update methods is called the first time.
	void Start () {
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
	}

	public void init ( UnityEngine.GameObject parent ) {
		
		m_base = (GameObject)Instantiate(Resources.Load("Prefabs/Common/DialogS_0001"));
		m_dialogObj = new GameObject[((int)DialogObjData.max)];
		m_dialogObj[(int)DialogObjData.DialogRankUp]	= m_base.transform.FindChild("Contents/DialogRankUp").gameObject;
		m_dialogObj[(int)DialogObjData.F_DialogText]	= m_base.transform.FindChild("Contents/F_DialogText").gameObject;
		m_dialogObj[(int)DialogObjData.B_DialogYes]		= m_base.transform.FindChild("Contents/B_DialogYes").gameObject;
		m_dialogObj[(int)DialogObjData.S_SubHead]		= m_base.transform.FindChild("Contents/S_SubHead").gameObject;

		m_dialogObj[(int)DialogObjData.B_DialogYes].transform.GetComponent<tk2dUIItem>().OnClick += delegate {
			clickButton("B_DialogYes");
		};

		// The dialog stays hidden until draw activates it.
		m_base.SetActive(false);
	}

	public void draw(int dialogType, string text, onComplete callback) {
	
		GlobalManager.Instance.g_dialogOpenCount++;
		m_isOpen = true;

		string rankSpriteName = string.Empty;
		tk2dSprite subHeadSprite = m_dialogObj[(int)DialogObjData.S_SubHead].transform.GetComponent<tk2dSprite>();

		// Reset on every draw so that a banner from an earlier call does not linger; only
		// RankingHiscroe and BattleRank turn it back on.
		m_dialogObj[(int)DialogObjData.DialogRankUp].SetActive(false);

		m_base.SetActive(true);
		m_base.GetComponent<Animator>().Play("DialogIn_AN");

		// For EventResult, and for any unlisted value, rankSpriteName stays empty and the rank-up
		// banner stays hidden.
		if( dialogType == (int)DialogType.EventResult ) {
		}
		else if( dialogType == (int)DialogType.RankingReward ) {
			rankSpriteName = "DialogSubhead_003_F";
		}
		else if( dialogType == (int)DialogType.RankingHiscroe ) {
			rankSpriteName = "DialogSubhead_002_F";
			m_dialogObj[(int)DialogObjData.DialogRankUp].SetActive(true);
			m_dialogObj[(int)DialogObjData.DialogRankUp].GetComponent<Animator>().Play("DialogRankUp_AN");
		}
		else if( dialogType == (int)DialogType.BattleRank ) {
			rankSpriteName = "DialogSubhead_004_F";
			m_dialogObj[(int)DialogObjData.DialogRankUp].SetActive(true);
			m_dialogObj[(int)DialogObjData.DialogRankUp].GetComponent<Animator>().Play("DialogRankUp_AN");

		}
		else if( dialogType == (int)DialogType.BattleRankUpdate ) {
			rankSpriteName = "DialogSubhead_001_F";
		}

		subHeadSprite.spriteId = subHeadSprite.GetSpriteIdByName(rankSpriteName);

		m_dialogObj[(int)DialogObjData.F_DialogText].GetComponent<TextMesh>().text  =text;

		// Replaces any callback stored by an earlier draw.
		m_callback = callback;
	}

	private void clickButton(string name) {
		// Blocks clicks after the first one, so the callback and the decrement run only once per
		// draw.
		if( !m_isOpen ) {
			return;
		}
		m_isOpen = false;
		if( name == "B_DialogYes" ) {

			//SE
			m_soundManager.EffectAudioPlayName( GlobalManager.Instance.GetSeFilename(2), false, 100, 0 );
			// The callback runs before the count is lowered and before the out animation starts.
			if(m_callback != null) {
				m_callback();
			}
		}
		
		// The first click after draw lowers the count raised there and closes the dialog.
		GlobalManager.Instance.g_dialogOpenCount--;

		m_base.GetComponent<Animator>().Play("DialogOut_AN");
	}
}
