/*
 * Runs a level through a lazily found singleton. Start snapshots coins and score, restores time,
 * refreshes the HUD, starts a coroutine by a name decoded at runtime, turns on the level object
 * for GameContex.curLevel and requests a banner ad. ChangeScore and ChangeCoin update the
 * GameContex counters and the HUD labels. ChangeTime counts down and reloads a scene when time
 * runs out. The isStopClick flag is shared by pause, the countdown and other scripts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UILabel = UnityEngine.UI.Text;

public class MainScene : MonoBehaviour 
{
	#region showVar
	public Transform cameraObj;					//camera
	public Transform postLeftCamera;			//To destroy Enemy, coin,...
	public Transform postRightCamera;

	public GameObject textCoinAdd_obj;			//TextCoinAdd Prefabs
	public GameObject spriteCoinAdd_obj;		//SpriteCoinAdd Prefabs

	public UILabel textScore;					//Text Score
	public UILabel textCoin;					//Text Coin
	public UILabel TextMap;
	public UILabel textTime;					//Text Time
	public int numTime;							//Time
	public bool isStopClick;					//Stop click when player have MatCong
	public bool readyHead = true;
	public GameObject bulletEnemy4;
	public LayerMask mask_HeadTrigger;
	public LayerMask mask_DefaultMap;
	public LayerMask layerEnemy;
	public GameObject popupPause;
	public GameObject popupWin;
	public GameObject popupLose;
	public GameObject moveButton_Parent;

	public ETCButton btn_PlayerLeft;
	public ETCButton btn_PlayerRight;
	public ETCButton btn_PlayerJump;
	public ETCButton btn_PlayerDown;
	public ETCButton btn_PlayerShoot;

	public GameObject level1;
	public GameObject level2;
	public GameObject level3;
	public GameObject level4;
	public GameObject level5;
	public GameObject level6;
	public GameObject level7;
	public GameObject level8;
	public GameObject level9;
	public GameObject level10;
	public GameObject level11;

	public int numCoinStartLV = 0;
	public int numScoreStartLV = 0;
	public bool isPlayerLeft;	
	public bool isPlayerRight;	
	public bool isPlayerJump;	
	public bool isPlayerShoot;
	public GameObject Ins_Obj_Parent;

	public GameObject effectWinObj;
	public GameObject effectAnItem;
	public GameObject s1Up;

	private static MainScene _instance;
	#endregion

	
	/// <summary>
	/// The scene object is found once and then cached. A destroyed instance compares equal to null
	/// under Unity's overloaded ==, so the next access searches again; the result is null if no
	/// MainScene exists.
	/// </summary>
	public static MainScene Instance{
		get{
			if(_instance == null)
			{
				_instance = FindObjectOfType<MainScene>();
			}
			return _instance;
		}
	}
	void Start () 
	{
		// These keep the totals at level start; the ChangeScore(0) and ChangeCoin(0) calls that
		// follow only refresh the labels.
		numCoinStartLV = GameContex.numCoin;
		numScoreStartLV = GameContex.numScore;
		// Pause sets timeScale to 0, and the value persists across scene loads, so it must be
		// restored here.
		Time.timeScale = 1;
		ChangeScore (0);
		ChangeCoin (0);
		TextMap.text = EncryptManager.getInstance ().decode ("eBk=") + GameContex.curLevel;
		StartCoroutine (EncryptManager.getInstance().decode("ClwtKQ8RHV0hIg=="));
		SetLevel ();

		ShowAdmob.Instance.RequestShowBigBanner ();
	}


	void SetLevel ()
	{
		// Only values 1 to 11 activate a level object; any other curLevel leaves every level
		// inactive.
		if (GameContex.curLevel == 1) {
			level1.SetActive (true);
		} else if (GameContex.curLevel == 2) {
			level2.SetActive (true);
		} else if (GameContex.curLevel == 3) {
			level3.SetActive (true);
		} else if (GameContex.curLevel == 4) {
			level4.SetActive (true);
		} else if (GameContex.curLevel == 5) {
			level5.SetActive (true);
		} else if (GameContex.curLevel == 6) {
			level6.SetActive (true);
		} else if (GameContex.curLevel == 7) {
			level7.SetActive (true);
		} else if (GameContex.curLevel == 8) {
			level8.SetActive (true);
		} else if (GameContex.curLevel == 9) {
			level9.SetActive (true);
		} else if (GameContex.curLevel == 10) {
			level10.SetActive (true);
		} else if (GameContex.curLevel == 11) {
			level11.SetActive (true);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// GetKey is true on every frame the key is held; the isStopClick guard makes the pause
		// happen once.
		if (Input.GetKey (KeyCode.Escape)) {
			if (!isStopClick) {
				PriraDor.SoundManager.Pause ();
				popupPause.SetActive (true);
				moveButton_Parent.SetActive (false);
				isStopClick = true;
				Time.timeScale = 0f;
			}
		}
	}


	/// <summary>
	/// This spawns the floating "+score" text, then adds the score.
	/// </summary>
	public void InstanceTextScore(int numScoreAdd, Vector3 posIns)
	{
		GameObject textCoinAdd_ins = (GameObject)Instantiate(textCoinAdd_obj, Vector3.zero, Quaternion.identity);
		textCoinAdd_ins.GetComponent<tk2dTextMesh>().text = EncryptManager.getInstance().decode("P0kkNQc=") + numScoreAdd;
		Transform textCoinAdd_ins_trans = textCoinAdd_ins.transform;
		// The position is set before parenting, while the object has no parent, so posIns acts as
		// a world position that reparenting keeps.
		textCoinAdd_ins_trans.localPosition = posIns;
		textCoinAdd_ins_trans.parent = Ins_Obj_Parent.transform;
		ChangeScore (numScoreAdd);
	}

	public void ChangeScore(int scoreAdd)
	{
		GameContex.numScore += scoreAdd;
		// Each branch prepends a shorter decoded prefix as the score gains digits; from 100000 up,
		// no prefix is added.
		if(GameContex.numScore < 10)
		{
			textScore.text = EncryptManager.getInstance().decode("eQR8d1g=") + GameContex.numScore;
		}else if(GameContex.numScore < 100)
		{
			textScore.text = EncryptManager.getInstance().decode("eQR8dw==") + GameContex.numScore;
		}
		else if(GameContex.numScore < 1000)
		{
			textScore.text = EncryptManager.getInstance().decode("eQR8") + GameContex.numScore;
		}else if(GameContex.numScore < 10000)
		{
			textScore.text = EncryptManager.getInstance().decode("eQQ=") + GameContex.numScore;
		}else if(GameContex.numScore < 100000)
		{
			textScore.text = EncryptManager.getInstance().decode("eQ==") + GameContex.numScore;
		}else 
		{
			textScore.text = EncryptManager.getInstance().decode(string.Empty) + GameContex.numScore;
		}


	}

	public void ChangeCoin(int coinAdd)
	{
		GameContex.numCoin += coinAdd;
		// This assignment is always overwritten by one of the branches below.
		textCoin.text = EncryptManager.getInstance().decode("fg8rfQ==") + GameContex.numCoin;
		if(GameContex.numCoin < 10)
		{
			textCoin.text = EncryptManager.getInstance().decode("MRR8") + GameContex.numCoin;
		}else
		{
			textCoin.text = EncryptManager.getInstance().decode("MRQ=") + GameContex.numCoin;
		}

		// The check uses equality, so an addition that jumps from below 30 to above it grants
		// nothing. At exactly 30 the coins reset to 0, a life is added, and the effect under the
		// coin label is destroyed after 1.2 s.
		if (GameContex.numCoin == 30) {
			PriraDor.SoundManager.Sound1Up();
			GameObject eff = (GameObject)Instantiate(s1Up, Vector3.zero, Quaternion.identity);
			eff.transform.parent = textCoin.transform;
			eff.transform.localPosition = Vector3.zero;
			StartCoroutine (Destroy_hOneUp(eff));
			GameContex.numCoin = 0;
			GameContex.numLifes ++;
			textCoin.text = EncryptManager.getInstance().decode("MRR8") + GameContex.numCoin;
		}
	}

	IEnumerator Destroy_hOneUp(GameObject obj){
		yield return new WaitForSeconds (1.2f);
		Destroy (obj);
	}

	IEnumerator ChangeTime()
	{
		// This is a 200-second countdown. WaitForSeconds uses scaled time, so it stalls while
		// timeScale is 0, and isStopClick separately blocks the decrement.
		numTime = 200;
		while (true) {
			yield return new WaitForSeconds (1f);
			if (!isStopClick) {
				numTime--;
			}
			textTime.text = EncryptManager.getInstance().decode(string.Empty) + numTime;
			// Below 10 the label turns red and grows to 1.56 scale; nothing resets it during the
			// level.
			if (numTime < 10) {
				textTime.color = Color.red;
				textTime.transform.localScale = new Vector3 (1.56f, 1.56f);
			}
			// When time runs out, the player loses a life and all power-ups. If lives drop below
			// 0, progress resets to level 1 with 0 coins, 0 score and 6 lives before the scene
			// loads.
			if (numTime <= 0) {
				isStopClick = true;
				GameContex.numLifes--;
				GameContex.isSupperMario = false;
				GameContex.isShooting = false;
				GameContex.isShield = false;
				if (GameContex.numLifes < 0) {
					ShowAdmob.Instance.ShowBigBanner ();
					GameContex.curLevel = 1;
					GameContex.numCoin = 0;
					GameContex.numScore = 0;
					GameContex.numLifes = 6;
				}
				Application.LoadLevel (EncryptManager.getInstance().decode("G1EtIxE="));
				break;
			}
		}
	}

	public void StartEffectWin()
	{
		// This starts a coroutine by decoded name and spawns one effect at this object's origin
		// right away.
		StartCoroutine (EncryptManager.getInstance ().decode ("CFAoAg4SLFc4EAEa"));
		GameObject ins = (GameObject)Instantiate (effectWinObj, Vector3.zero, Quaternion.identity);
		Transform insTrans = ins.transform;
		insTrans.parent = transform;
		insTrans.localPosition = Vector3.zero;
	}

	IEnumerator AddEffectWin()
	{
		int numeffect = 0;
		while(true)
		{
			yield return new WaitForSeconds(0.5f);
			numeffect++;
			GameObject effect_ins = (GameObject)Instantiate(effectWinObj, Vector3.zero, Quaternion.identity);
			Transform effect_ins_trans = effect_ins.transform;
			effect_ins_trans.parent = transform;
			// The int overload of Random.Range excludes the maximum, so x falls in -3.0 to 2.9 and
			// y in 1.2 to 2.7, in steps of 0.1.
			effect_ins_trans.localPosition = new Vector3(Random.Range(-30,30)/10f, Random.Range(12,28)/10f ,0);
			// The loop spawns ten effects, one every 0.5 s, for five seconds in all.
			if (numeffect >= 10) {
				break;
			}
		}
	}
}
