/*
 * Drives a hopping projectile through Prime31's CharacterController2D. Each frame ItemStartRun
 * gives it a fixed upward speed whenever it is grounded, eases its horizontal speed toward a
 * rightward target and applies gravity, so it bounces forward. Update then casts a short line
 * downward to kill enemies found beneath it through EnemyController or EnemyHoaController, and a
 * horizontal line that destroys it on anything in bulletDoiHuong. OnTriggerEnter2D destroys it on
 * certain tags and counts repeated brick contacts. MainScene.Instance must exist before Awake
 * runs.
 */
using Prime31;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletPlayer_Controller : MonoBehaviour
{
	[HideInInspector]
	public float normalizedHorizontalSpeed;

	private CharacterController2D _controller;

	private RaycastHit2D _lastControllerColliderHit;

	private Vector3 _velocity;

	private float postCamera_EnemyOutX;

	private float postCamera_EnemyOutY;

	private float posY_StartRun;

	public LayerMask bulletMask;

	public LayerMask bulletDoiHuong;

	public float gravity = -36f;

	public float runSpeed = 8.8f;

	public float groundDamping = 20f;

	public float inAirDamping = 5f;

	private List<string> listNameBrickTrigger = new List<string>();

	private int numTrigger;

	private void Awake()
	{
		// Captured once at spawn. DestroyWhenOut later compares against this value and does not
		// refresh it.
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
		// Nam_MoveUp stops raising the object at this height, 0.2 units above its spawn height.
		posY_StartRun = transform.localPosition.y + 0.2f;
		_controller = GetComponent<CharacterController2D>();
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		// A positive value sends the bullet right, toward a target speed of 0.45 × 8.8 = 3.96
		// units per second.
		normalizedHorizontalSpeed = 0.45f;
	}

	private void start()
	{
	}

	private void onControllerCollider(RaycastHit2D hit)
	{
		if (hit.normal.y == 1f)
		{
			return;
		}
	}

	private void onTriggerEnterEvent(Collider2D col)
	{
	}

	private void onTriggerExitEvent(Collider2D col)
	{
	}

	private void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag(EncryptManager.getInstance().decode("DVslDx0bJ1MTDwEQLGseIgUbP1E=")) || col.CompareTag(EncryptManager.getInstance().decode("DVslDx0bJ1M=")) || col.CompareTag(EncryptManager.getInstance().decode("G1EhKB4RC0EgKw0A")))
		{
			Destroy(gameObject);
			return;
		}
		if (col.CompareTag(EncryptManager.getInstance().decode("C0YlJAM=")))
		{
			bool isKnownBrick = false;
			// Only unseen names are added, so the list holds each brick name at most once.
			for (int i = 0; i < listNameBrickTrigger.Count; i++)
			{
				if (listNameBrickTrigger[i] == col.gameObject.name)
				{
					isKnownBrick = true;
				}
			}
			if (isKnownBrick)
			{
				// The counter is shared by all known bricks. For example, with hits A, B, A, A,
				// the third hit sets it to 1 and the fourth sets it to 2, which destroys the
				// bullet.
				numTrigger++;
				if (numTrigger > 1)
				{
					Destroy(gameObject);
				}
			}
			else
			{
				// Bricks are identified by GameObject name, so two bricks with the same name count
				// as one.
				listNameBrickTrigger.Add(col.gameObject.name);
			}
		}
	}

	private void Update()
	{
		ItemStartRun();
		// The probe runs from 0.1 above to 0.18 below the centre and is tested against bulletMask.
		RaycastHit2D hitBelow = Physics2D.Linecast(new Vector2(transform.position.x, transform.position.y + 0.1f), new Vector2(transform.position.x, transform.position.y - 0.18f), bulletMask);
		if (hitBelow && hitBelow.collider != null && (hitBelow.transform.gameObject.tag == EncryptManager.getInstance().decode("DFopKhE=") || hitBelow.transform.gameObject.tag == EncryptManager.getInstance().decode("DFopKhFG")))
		{
			// Uses the enemy's head-hit death, which shows a score and throws the enemy off, and
			// then removes the bullet.
			hitBelow.transform.GetComponent<EnemyController>().EnemyDie_TriggerHead();
			Destroy(gameObject);
		}
		else if (hitBelow && hitBelow.collider != null && hitBelow.transform.gameObject.tag == EncryptManager.getInstance().decode("AVstBgYgIV04"))
		{
			hitBelow.transform.GetComponent<EnemyHoaController>().EnemyHoa_Die();
			Destroy(gameObject);
		}
		// The probe reaches 0.151 units to each side at 0.1 below the centre.
		RaycastHit2D hitSide = Physics2D.Linecast(new Vector2(transform.position.x - 0.151f, transform.position.y - 0.1f), new Vector2(transform.position.x + 0.151f, transform.position.y - 0.1f), bulletDoiHuong);
		Debug.DrawLine(new Vector2(transform.position.x - 0.151f, transform.position.y - 0.1f), new Vector2(transform.position.x + 0.151f, transform.position.y - 0.1f), Color.yellow);
		if (hitSide && hitSide.collider != null)
		{
			Destroy(gameObject);
		}
	}

	private IEnumerator DestroyWhenOut()
	{
		while (true)
		{
			yield return new WaitForSeconds(3.6f);
			postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 3.98f;
			// Both the X and the Y limit must be passed, whereas EnemyController needs only one of
			// them.
			if (postCamera_EnemyOutX >= transform.localPosition.x && postCamera_EnemyOutY >= transform.localPosition.y)
			{
				Destroy(gameObject);
				break;
			}
		}
	}

	private void ItemStartRun()
	{
		if (_controller.isGrounded)
		{
			// With gravity -36 this is √(0.398 × 36) ≈ 3.79 units per second, a peak of v²/(2 ×
			// 36) ≈ 0.2 units per bounce.
			_velocity.y = Mathf.Sqrt(0.398f * -gravity);
		}
		float smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping;
		// The ease rate is groundDamping × dt on the ground and inAirDamping × dt in the air. At
		// 60 fps on the ground that closes about a third of the gap each frame.
		_velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
		_velocity.y += gravity * Time.deltaTime;
		_controller.move(_velocity * Time.deltaTime);
		// Takes the velocity the controller actually reached after collisions, so the next frame
		// starts from it.
		_velocity = _controller.velocity;
	}

	private IEnumerator Nam_MoveUp()
	{
		float posAdd = 0.001f;
		while (true)
		{
			yield return new WaitForSeconds(0.005f);
			// Each step waits at least 0.005 s, but a WaitForSeconds resumes at most once per
			// frame, so the rise speed depends on frame rate.
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + posAdd);
			if (transform.localPosition.y >= posY_StartRun)
			{
				break;
			}
		}
	}
}
