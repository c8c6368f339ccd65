/*
 * Settings popup that toggles the sound and music flags stored as PlayerPrefs ints and keeps each
 * button's sprite in step with them. SoundManager plays only when a flag is not 1, so 1 works as
 * the off state. Start draws both sprites from the stored values. Each toggle writes the new
 * value, redraws its sprite and then calls SoundManager.PlayHomeBG, so the background track reacts
 * at once.
 */
using UnityEngine;

public class PopupSetting : MonoBehaviour {

	/// <summary>
	/// The UISprite on this button's first child is swapped to show the sound state; btn_music
	/// works the same way for music.
	/// </summary>
	public GameObject btn_sound;
	public GameObject btn_music;
	void Start () {
        // A key that was never saved reads as 0. That takes the else branch, the same as any other
        // value that is not 1, and SoundManager treats it as on.
        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("Gls5KQwiKFg5Ig==")) == 1)
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("K0BhNAcBJxkjIQ4=");
        }
        else 
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("K0BhNAcBJxkjKQ==");
        }
        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("BEE/LgsiKFg5Ig==")) == 1)
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("K0BhKh0HIFdhKA4S");
        }
        else
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("K0BhKh0HIFdhKAY=");
        }
	}
	
    #region Button	
	
	public void MusicButton()
	{
        // The toggle turns 1 into 2 and any other value into 1. For example, an unset key reads 0,
        // is written as 1, and music becomes off.
        int isMusic = PlayerPrefs.GetInt(EncryptManager.getInstance().decode("BEE/LgsiKFg5Ig=="));
        if (isMusic == 1)
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("BEE/LgsiKFg5Ig=="), 2);
        }
        else
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("BEE/LgsiKFg5Ig=="), 1);
        }

        // The click sound checks the sound flag, not the music flag, so toggling music never mutes
        // the click.
        PriraDor.SoundManager.PlayClickButton();

        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("BEE/LgsiKFg5Ig==")) == 1)
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("K0BhKh0HIFdhKA4S");
        }
        else
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("K0BhKh0HIFdhKAY=");
        }

        // PlayHomeBG reads both flags again. It starts the track only if neither flag is 1 and
        // stops it otherwise, so music plays only while sound is also on.
        PriraDor.SoundManager.PlayHomeBG();
	}
	
	public void SoundButton()
	{
        int isSound = PlayerPrefs.GetInt(EncryptManager.getInstance().decode("Gls5KQwiKFg5Ig=="));
        if (isSound == 1)
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("Gls5KQwiKFg5Ig=="), 2);
        }
        else
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("Gls5KQwiKFg5Ig=="), 1);
        }

        // This click runs after the write. When sound has just been turned off (now 1), the click
        // source is stopped instead of played.
        PriraDor.SoundManager.PlayClickButton();

        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("Gls5KQwiKFg5Ig==")) == 1)
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("K0BhNAcBJxkjIQ4=");
        }
        else 
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("K0BhNAcBJxkjKQ==");
        }

        PriraDor.SoundManager.PlayHomeBG();
        // Logs isSound, which holds the value read before the toggle, not the new one.
        Debug.Log(EncryptManager.getInstance().decode("IFo4FAcBJ1Bs") + isSound);
	}
	
	public void BackButton()
    {
        PriraDor.SoundManager.PlayClickButton();
        // Only hides the popup. Nothing needs saving here because each toggle has already written
        // PlayerPrefs.
        gameObject.SetActive(false); //trở về home
    }
	
	public void MoreGameButton()
	{
		
	}
	/// <summary>
	/// Only plays the click sound.
	/// </summary>
	public void ButtonInvFB()
    {
		PriraDor.SoundManager.PlayClickButton();
    }
    #endregion
}
