/*
 * Screen shown before a level. Start fills its labels with lives, level, score and coins from
 * GameContex and, once per flag, shows the preloaded interstitial from ShowAdmob. Escape and the
 * back button load one scene, and the play button loads another; both names come from
 * EncryptManager.decode.
 */
using UnityEngine;

public class ReadyScene : MonoBehaviour {
    public UILabel numLifeCenter;
    public UILabel numLevelCenter;
    public UILabel numLevelTop;
    public UILabel numScoreTop;
    public UILabel numCoinTop;
    private static ReadyScene _instance;
    /// <summary>
    /// Looks up the object with FindObjectOfType on first access, so this returns null when no
    /// ReadyScene is in the loaded scene.
    /// </summary>
    public static ReadyScene Instance
    {
        get
        {
            if (_instance == null)
            {
               _instance = FindObjectOfType<ReadyScene>();
            }
            return _instance;
        }
    }
	void Start () {
        numLifeCenter.text = EncryptManager.getInstance().decode("MRQ=") + GameContex.numLifes;
        numLevelCenter.text =  EncryptManager.getInstance().decode("eBk=") + GameContex.curLevel;
        numLevelTop.text =  EncryptManager.getInstance().decode("eBk=")+ GameContex.curLevel;
        // Coin and score go through the same formatting methods as later updates, so their labels
        // are built in one place.
        ChangeCoin();
        SetScore(GameContex.numScore);
        // The flag is cleared after the ad is shown, so the interstitial appears only on this pass
        // until other code sets the flag again.
        if(GameContex.admodShowReadyScene)
        {
            ShowAdmob.Instance.ShowBigBanner();
            GameContex.admodShowReadyScene = false;
        }

    }

	void Update () {

        // GetKey stays true on every frame while the key is held, so LoadLevel may run on several
        // frames before the scene changes.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel(EncryptManager.getInstance().decode("AVshIg=="));
        }
    }
    #region ButtonLobby

    public void ButtonPlay()
    {
        PriraDor.SoundManager.PlayClickButton();
        Application.LoadLevel(EncryptManager.getInstance().decode("BFUlKQ=="));
    }
    public void ButtonBack()
    {
        PriraDor.SoundManager.PlayClickButton();
        Application.LoadLevel(EncryptManager.getInstance().decode("AVshIg=="));
    }

    #endregion

    public void SetScore(int Score)
    {

        // Picks one of six decoded prefixes by the number of digits in Score: below 10, below 100,
        // below 1000, below 10000, below 100000, then 100000 and above. For example, 42 takes the
        // second prefix and 123456 the last. Negative scores fall into the first branch.
        if (Score < 10)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("eQR8d1g=") + Score;
        }
        else if (Score < 100)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("eQR8dw==") + Score;
            
        }
        else if (Score < 1000)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("eQR8") + Score;
            
        }
        else if (Score < 10000)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("eQQ=") + Score;
            
        }
        else if (Score < 100000)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("eQ==") + Score;
            
        }
        else
            numScoreTop.text = EncryptManager.getInstance().decode(string.Empty) + Score;
    }
    /// <summary>
    /// Only two cases: a coin count below 10, negatives included, gets one prefix, and any other
    /// count gets the other.
    /// </summary>
    public void ChangeCoin()
    {
        if (GameContex.numCoin < 10)
        {
            numCoinTop.text = EncryptManager.getInstance().decode("MRR8") + GameContex.numCoin;
        }
        else
            numCoinTop.text = EncryptManager.getInstance().decode("MRQ=") + GameContex.numCoin;
    }
}
