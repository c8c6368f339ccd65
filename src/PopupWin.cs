/*
 * Win popup. When it appears, it hides the next button at level 11, clears the shield, plays a
 * sound and blocks clicks in MainScene. Its buttons reload scenes whose names come from
 * EncryptManager.decode.
 */
using UnityEngine;

public class PopupWin : MonoBehaviour {
	public GameObject btn_Next;
	public GameObject lLevelMax;
	public GameObject effectWin;
	void Start () {
		// At level 11 the Next button is hidden and lLevelMax is shown in its place. Any other
		// level keeps the prefab's default.
		if (GameContex.curLevel == 11)
		{
			btn_Next.SetActive(false);
			lLevelMax.SetActive(true);
		}
        GameContex.isShield = false;
        PriraDor.SoundManager.KeoCo();
        MainScene.Instance.isStopClick = true;
	}

	void Update () {

	}
    #region ButtonLobby

	public void ButtonNext()
    {
        PriraDor.SoundManager.PlayClickButton();
        // Advances by copying nextLevel into curLevel before reloading. nextLevel itself is not
        // changed here.
        GameContex.curLevel = GameContex.nextLevel;
        Application.LoadLevel(EncryptManager.getInstance().decode("BFUlKQ=="));
    }
    public void ButtonRestart()
    {
        PriraDor.SoundManager.PlayClickButton();
        // Restart reloads with GameContex as it is, so the score and coins earned in the level are
        // kept.
        Application.LoadLevel(EncryptManager.getInstance().decode("BFUlKQ=="));
    }
    public void ButtonHome()
    {
        PriraDor.SoundManager.PlayClickButton();
        GameContex.isSupperMario = false;
        GameContex.isShooting = false;
        GameContex.isShield = false;
        Application.LoadLevel(EncryptManager.getInstance().decode("G1EtIxE="));
    }

    #endregion
}
