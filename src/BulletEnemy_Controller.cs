/*
 * Moves a projectile left at a fixed speed each frame and destroys it as soon as a short vertical
 * line cast through its centre touches the map layer held by MainScene. Start launches a coroutine
 * by a name decoded at runtime. DestroyWhenOut, when running, checks every 3.6 seconds whether the
 * object has fallen behind a line left of the camera and destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletEnemy_Controller : MonoBehaviour
{
	private Transform transform_Cache;

	private float pos_BulletEnemyOutX;

	private void Awake()
	{
		transform_Cache = gameObject.transform;
	}

	private void Start()
	{
		StartCoroutine(EncryptManager.getInstance().decode("DVE/MxobMGMkIgY7PEA="));
	}

	private void Update()
	{
		// Translate defaults to local space, so this moves 1.56 units per second along the
		// object's own negative X.
		transform_Cache.Translate(Vector3.left * 1.56f * Time.deltaTime);
		// The probe runs from 0.028 above to 0.028 below the centre, so the object is removed only
		// when a map collider crosses its middle.
		RaycastHit2D hit = Physics2D.Linecast(new Vector2(transform.position.x, transform.position.y + 0.028f), new Vector2(transform.position.x, transform.position.y - 0.028f), MainScene.Instance.mask_DefaultMap);
		if (hit && hit.collider != null)
		{
			Destroy(gameObject);
		}
		Debug.DrawLine(new Vector2(transform.position.x, transform.position.y + 0.028f), new Vector2(transform.position.x, transform.position.y - 0.028f), Color.green);
	}

	private IEnumerator DestroyWhenOut()
	{
		while (true)
		{
			yield return new WaitForSeconds(3.6f);
			// The limit is 4.38 units left of the left camera marker offset by the camera
			// position. Only X is checked.
			pos_BulletEnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 4.38f;
			if (pos_BulletEnemyOutX >= transform.localPosition.x)
			{
				Destroy(gameObject);
				break;
			}
		}
	}
}
