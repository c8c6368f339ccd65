/*
 * Raises the object from its spawn height in steps of 0.01 every 0.005 s and stops once it is
 * 0.338 units higher. Start sets that target before starting a coroutine by a name decoded at
 * runtime.
 */
using UnityEngine;
using System.Collections;

public class Item_Hoa_Controller : MonoBehaviour 
{
	private float posY_Idle;

	
	void Awake()
	{
		
	}

	// Use this for initialization
	void Start () {
		posY_Idle = transform.localPosition.y + 0.338f;
		StartCoroutine(EncryptManager.getInstance().decode("B1UhGCUbP1EZNw=="));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	IEnumerator Nam_MoveUp()
	{
		float posAdd = 0.01f;
		
		while (true) 
		{
			yield return new WaitForSeconds(0.005f);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + posAdd, 0);
			
			if(transform.localPosition.y >= posY_Idle)
			{
				break;
			}
		}
	}
}
