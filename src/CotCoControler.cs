/*
 * MoveDown lowers the object 0.01 units per step until its local Y reaches -1. LaCo_MoveDown
 * starts a coroutine by a runtime-decoded name, and Start and Update do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CotCoControler : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void LaCo_MoveDown()
	{
		StartCoroutine(EncryptManager.getInstance().decode("BFs6IiwbPlo="));
	}

	private IEnumerator MoveDown()
	{
		float posAdd = 0.01f;
		while (true)
		{
			yield return new WaitForSeconds(0.005f);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - posAdd);
			if (transform.localPosition.y <= -1f)
			{
				break;
			}
		}
	}
}
