/*
 * Animates a spawned coin sprite or score text. Start records the spawn height and starts a
 * rise-then-fall coroutine chosen by item type, and that coroutine moves the object every 0.01 s
 * until it has fallen past a threshold, then destroys it.
 */
using UnityEngine;
using System.Collections;

public class Item_Coin_Controller : MonoBehaviour {
	public TypeItem typeItem;
	private float posY_CoinMax;
	private float posY_ScoreTextMax;
	private Transform gameObj_trans;

	// Use this for initialization
	void Start () {
		gameObj_trans = gameObject.transform;
		// Peaks are fixed once from the spawn height: a coin peaks 1.6 units up and text 1.2 units
		// up.
		posY_CoinMax = gameObj_trans.localPosition.y + 1.6f;
		posY_ScoreTextMax = gameObj_trans.localPosition.y + 1.2f;
		if (typeItem == TypeItem.coin){
			StartCoroutine (EncryptManager.getInstance().decode("ClslKSEaOnkjMQ0="));
		}
		else if (typeItem == TypeItem.text) {
			StartCoroutine(EncryptManager.getInstance().decode("HVE0MzsXJkYpDgYHBFs6Ig=="));
		}
	}

	IEnumerator TextScoreInsMove()
	{
		float posAdd = 0.038f;
		StartCoroutine(EncryptManager.getInstance().decode("ClwtKQ8RBkYoIho4KE0pNQ=="));
		while (true) 
		{
			yield return new WaitForSeconds(0.01f);
			gameObj_trans.localPosition = new Vector3 (gameObj_trans.localPosition.x, gameObj_trans.localPosition.y + posAdd, 0);
			// Once the peak is reached the step turns negative and stays negative; text climbs
			// 0.038 per tick, then falls 0.01 per tick.
			if (gameObj_trans.localPosition.y >= posY_ScoreTextMax) {
				posAdd = -0.01f;
			}

			// The posAdd < 0 check keeps this from firing during the climb; text is destroyed
			// 0.056 below its peak.
			if (gameObj_trans.localPosition.y <= posY_ScoreTextMax - 0.056f && posAdd < 0) {
				Destroy (gameObject);
				break;
			}
		}
	}

	IEnumerator CoinInsMove()
	{
		float posAdd = 0.08f;
		StartCoroutine(EncryptManager.getInstance().decode("ClwtKQ8RBkYoIho4KE0pNQ=="));
		while (true) 
		{
			yield return new WaitForSeconds(0.01f);
			gameObj_trans.localPosition = new Vector3 (gameObj_trans.localPosition.x, gameObj_trans.localPosition.y + posAdd, 0);
			if (gameObj_trans.localPosition.y >= posY_CoinMax) {
				posAdd = -0.068f;
			}

			// A coin rises by 0.08 per tick and falls by 0.068, and is destroyed 0.66 below its
			// 1.6 peak, about 0.94 above where it spawned.
			if (gameObj_trans.localPosition.y <= posY_CoinMax - 0.66f && posAdd < 0) {
				Destroy (gameObject);
				break;
			}
		}
	}

	IEnumerator ChangeOrderLayer()
	{
		// The sorting order is raised to 5 only after a 0.06 s delay.
		yield return new WaitForSeconds (0.06f);

		if(typeItem == TypeItem.coin)
		{
			gameObject.GetComponent<tk2dSprite>().SortingOrder = 5;
		}
		else if(typeItem == TypeItem.text)
		{
			gameObject.GetComponent<tk2dTextMesh>().SortingOrder = 5;
		}
	}
}
