/*
 * Handles in-level buttons: reset plays a click and loads a scene, and pause shows the pause
 * popup, hides the move buttons and freezes time. The shared MainScene.isStopClick flag makes
 * pause act only once until something clears it.
 */
using UnityEngine;

public class MainButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	public void Btn_Reset(tk2dButton button_)
	{
		PriraDor.SoundManager.PlayClickButton ();
		Application.LoadLevel(EncryptManager.getInstance().decode("BFUlKQ=="));
	}

	public void ButtonPause()
	{
		PriraDor.SoundManager.Pause ();
		// The sound is paused even when already stopped; only the popup and time freeze depend on
		// the flag.
		if (!MainScene.Instance.isStopClick) {
			MainScene.Instance.popupPause.SetActive (true);
			MainScene.Instance.moveButton_Parent.SetActive (false);
			MainScene.Instance.isStopClick = true;
			Time.timeScale = 0f;
		}
	}
}
