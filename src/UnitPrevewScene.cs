/*
 * Preview screen whose back button, registered in Start, fades to the "Idol" scene over half a
 * second in white; Update does nothing.
 */
using UnityEngine;

public class UnitPrevewScene : MonoBehaviour {
	public GameObject m_back;

	void Start () {
		tk2dUIItem backButtonClick = m_back.transform.GetComponent<tk2dUIItem>();
		backButtonClick.OnClick += () =>		// OnClick が呼ばれたら ButtonClickメソッドを呼び出すように登録
		{
			ButtonClick("back");
		};
	}

	void Update () {
	}

	public void ButtonClick(string name) {
		if (name == "back") {
			FadeInOut.LoadSceneFade("Idol", 0.5f, Color.white);
		}
	}
}
