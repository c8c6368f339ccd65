using UnityEngine;
using PriraDor;

/// <summary>
/// A brick hit from below: it pays out its coins one a hit, or releases its item once; a plain
/// brick breaks under the big player.
/// </summary>
public class Brick_Item_Controller : MonoBehaviour {
	public int numCoin;
	public GameObject itemObj;
	public bool het_item;
	public GameObject enemyOnBrick;
	public GameObject namOnBrick;

	public void TriggerHead()
	{
		if (het_item) {
			SoundManager.Not_Trigger_Brick ();
		} else if (numCoin > 0) {
			numCoin--;
			GameObject coin_ins = (GameObject)Instantiate (MainScene.Instance.spriteCoinAdd_obj, transform.position, Quaternion.identity);
			coin_ins.transform.parent = MainScene.Instance.Ins_Obj_Parent.transform;
			MainScene.Instance.ChangeCoin (1);
			SoundManager.Coin ();
			het_item = numCoin == 0;
		} else if (itemObj != null) {
			GameObject item_ins = (GameObject)Instantiate (itemObj, transform.position, Quaternion.identity);
			item_ins.transform.parent = MainScene.Instance.Ins_Obj_Parent.transform;
			SoundManager.ItemShow ();
			het_item = true;
		} else if (GameContex.isSupperMario) {
			SoundManager.Brick_Break ();
			Destroy (gameObject);
		} else {
			SoundManager.Not_Trigger_Brick ();
		}
	}
}
