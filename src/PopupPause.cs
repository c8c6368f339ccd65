/*
 * Button handlers for a pause popup. Resume hides the popup and lets the game run again. Restart,
 * new game and home each clear the GameContex power-up flags and load a scene whose name comes
 * from EncryptManager.decode. Restart and new game load the same scene but reset different amounts
 * of progress.
 */
using UnityEngine;

public class PopupPause : MonoBehaviour {
    void Start () {

	}

	void Update () {

	}
    #region ButtonLobby

    public void ButtonResume()
    {
        // Resume undoes the pause in steps. It clears MainScene's click block and shows the move
        // buttons again. It then hides this popup and sets Time.timeScale back to 1, so
        // time-scaled movement and timers run again.
        MainScene.Instance.isStopClick = false;  
        MainScene.Instance.moveButton_Parent.SetActive(true);
        PriraDor.SoundManager.PlayClickButton();
        gameObject.SetActive(false);
        Time.timeScale = 1;
    }

    public void ButtonRestart()
    {
        PriraDor.SoundManager.PlayClickButton();
        // Coin and score go back to the values MainScene recorded when the level began, so
        // anything earned during this attempt is lost. Lives and the level number are left
        // unchanged.
        GameContex.numCoin = MainScene.Instance.numCoinStartLV;
        GameContex.numScore = MainScene.Instance.numScoreStartLV;
        GameContex.isSupperMario = false;
        GameContex.isShooting = false;
        GameContex.isShield = false;
        Application.LoadLevel(EncryptManager.getInstance().decode("BFUlKQ=="));
    }
    public void ButtonNewGame()
    {
        PriraDor.SoundManager.PlayClickButton();
        // New game resets all progress: six lives, level 1 with next level 2, and zero score and
        // coins.
        GameContex.numLifes = 6;
        GameContex.curLevel = 1;
        GameContex.nextLevel = 2;
        GameContex.numScore = 0;
        GameContex.numCoin = 0;
        GameContex.isSupperMario = false;
        GameContex.isShooting = false;
        GameContex.isShield = false;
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
