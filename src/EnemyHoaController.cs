/*
 * Moves the object between its starting height and 0.98 units above it in 0.008-unit steps. Start
 * may, after a random delay, launch a coroutine by a runtime-decoded name. Enemy_MoveUp and
 * Enemy_MoveDown each launch another decoded-name coroutine on reaching posUp or posDown.
 * EnemyHoa_Die, called by the player bullet, shows 300 points and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHoaController : MonoBehaviour
{
	private bool isRun;

	private float posDown;

	private float posUp;

	private void Start()
	{
		posDown = transform.localPosition.y;
		posUp = posDown + 0.98f;
		// Random.Range(1, 16) yields 1 to 15, so moveChance runs from 0.1 to 1.5. The check passes
		// for 10 of the 15 outcomes.
		float moveChance = Random.Range(1, 16) / 10f;
		// The delay is 0.1 to 3.5 seconds.
		float time = Random.Range(1, 36) / 10f;
		if (moveChance <= 1f)
		{
			StartCoroutine(Start_MoveUp_First(time));
		}
	}

	private void Update()
	{
	}

	private IEnumerator Start_MoveUp_First(float time)
	{
		yield return new WaitForSeconds(time);
		StartCoroutine(EncryptManager.getInstance().decode("DFopKhErBFs6Ij0E"));
	}

	private IEnumerator Start_MoveUp()
	{
		yield return new WaitForSeconds(2.68f);
		StartCoroutine(EncryptManager.getInstance().decode("DFopKhErBFs6Ij0E"));
	}

	private IEnumerator Enemy_MoveUp()
	{
		float posAdd = 0.008f;
		while (true)
		{
			yield return new WaitForSeconds(0.01f);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + posAdd);
			if (transform.localPosition.y >= posUp)
			{
				StartCoroutine(EncryptManager.getInstance().decode("GkAtNRwrBFs6IiwbPlo="));
				break;
			}
		}
	}

	private IEnumerator Start_MoveDown()
	{
		yield return new WaitForSeconds(2f);
		StartCoroutine(EncryptManager.getInstance().decode("DFopKhErBFs6IiwbPlo="));
	}

	private IEnumerator Enemy_MoveDown()
	{
		float posAdd = 0.008f;
		while (true)
		{
			yield return new WaitForSeconds(0.01f);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - posAdd);
			if (transform.localPosition.y <= posDown)
			{
				StartCoroutine(EncryptManager.getInstance().decode("GkAtNRwrBFs6Ij0E"));
				break;
			}
		}
	}

	public void EnemyHoa_Die()
	{
		MainScene.Instance.InstanceTextScore(300, transform.position);
		Destroy(gameObject);
	}
}
