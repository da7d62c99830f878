/*
 * Holds the display to open after the login bonus, defaulting to MyPageTop when nothing sets it.
 */
using UnityEngine;

[System.Serializable]
public class LoginBonusPrepareData : BaseModel<LoginBonusPrepareData> {
	[SerializeField]
	private Valdezo.Scene.GameManager.Displays goToDisplay_ = Valdezo.Scene.GameManager.Displays.MyPageTop;

	public LoginBonusPrepareData() {
	}

	public Valdezo.Scene.GameManager.Displays GoToDisplay_ {
		set { goToDisplay_ = value; }
		get { return goToDisplay_; }
	}
}
