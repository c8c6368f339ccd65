/*
 * Handles home-screen button clicks: each handler first plays the shared click sound, then loads a
 * scene, opens a store page, or shows the exit popup held by HomeScene.
 */
using UnityEngine;

public class HomeButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void ButtonPlay()
	{
		PriraDor.SoundManager.PlayClickButton ();
		Application.LoadLevel(EncryptManager.getInstance().decode("G1EtIxE="));
	}

	public void ButtonRate()
	{
		PriraDor.SoundManager.PlayClickButton ();
		Application.OpenURL("market://details?id=com.example.platformgame");
	}

	public void ButtonQuit()
	{
		PriraDor.SoundManager.PlayClickButton ();
		HomeScene.Instance.popupExit.SetActive (true);
	}
}
