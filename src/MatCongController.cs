/*
 * Records its orientation from typeMatCong at start. While a collider with a decoded tag is inside
 * its trigger, it stores itself in that collider's PlayerController.matCongTrigger, where other
 * code can read it.
 */
using UnityEngine;

public class MatCongController : MonoBehaviour {
	
	public TypeMatCong typeMatCong;
	public int numLevelNext;
	public bool isNgang;
	public bool isDoc;

	void Start () 
	{
		if (typeMatCong == TypeMatCong.Ngang) {
			// Only one flag is set, and only at start; later changes to typeMatCong are not
			// reflected.
			isNgang = true;
		} else if (typeMatCong == TypeMatCong.Doc) {
			isDoc = true;
		}
	}

	void Update () 
	{
		
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.CompareTag(EncryptManager.getInstance().decode("GVgtPg0G")))
		{
			col.GetComponent<PlayerController>().matCongTrigger = gameObject;
		}
	}

	void OnTriggerExit2D(Collider2D col)
	{
		if(col.CompareTag(EncryptManager.getInstance().decode("GVgtPg0G")))
		{
			// Exit clears the field unconditionally, even if another trigger has replaced it
			// since.
			col.GetComponent<PlayerController>().matCongTrigger = null;
		}
	}
}
