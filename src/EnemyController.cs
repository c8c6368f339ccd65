/*
 * Controls one enemy of a TypeEnemy kind. Awake caches components, sets a slow leftward speed and
 * starts coroutines by runtime-decoded names, with two extra for Enemy4. Update waits until the
 * enemy nears the right edge of the camera, then each frame calls EnemyStartRun, which moves
 * Enemy1 to Enemy3 through CharacterController2D, and turns the enemy at ledges and walls.
 * EnemyDie dispatches to a death method per type; these and EnemyDie_TriggerHead show a score
 * through MainScene and set enemyDie, which halts Update. Enemy2Die toggles Enemy2 between a
 * stopped state and a fast slide. Enemy4_MoveUp and Enemy4_MoveDown step the enemy vertically
 * toward posEnemy4Max and posEnemy4Min.
 */
using Prime31;
using System.Collections;
using System.Collections.Generic;
using PriraDor;
using UnityEngine;

public class EnemyController : MonoBehaviour
{
	public TypeEnemy typeEnemy;

	/// <summary>
	/// When true, Update also reverses at ledges. Reversing at walls applies to every enemy.
	/// </summary>
	public bool enemyCanDoiHuong;

	[HideInInspector]
	public float normalizedHorizontalSpeed;

	private CharacterController2D _controller;

	private tk2dSpriteAnimator _animator;

	private RaycastHit2D _lastControllerColliderHit;

	private Vector3 _velocity;

	private float postCamera_StartRun;

	private float postCamera_EnemyOutX;

	private float postCamera_EnemyOutY;

	private bool startRun;

	/// <summary>
	/// Set on any death, when Enemy2 stops, and by DestroyWhenOut. While it is true, Update returns
	/// before any movement.
	/// </summary>
	public bool enemyDie;

	public float numScoreEnemyDie;

	/// <summary>
	/// Cleared on entry to Enemy2Die, so further calls until it is set again only play sound and
	/// animation.
	/// </summary>
	public bool enemyRuaReady = true;

	/// <summary>
	/// Only while this is true does Enemy2's trigger kill other enemies.
	/// </summary>
	private bool enemyRuaRunning;

	private bool enemyRuaIsVer2;

	/// <summary>
	/// The exclusive upper bound of Random.Range for Enemy3's hop height.
	/// </summary>
	public int posEnemy3FlyMax;

	private bool enemy4Up = true;

	public float posEnemy4Max;

	public float posEnemy4Min;

	public float posEnemyShootMin;

	public float posEnemyShootMax;

	public LayerMask groundMask;

	private BoxCollider2D box2d;

	public LayerMask groundMaskBrick;

	public float gravity = -25f;

	public float runSpeed = 6.8f;

	public float groundDamping = 20f;

	public float inAirDamping = 5f;

	/// <summary>
	/// This is the fraction of collider width used to place the ledge probe ahead of the centre.
	/// Its sign flips with direction: while moving left the probe sits at x − width × 0.38.
	/// </summary>
	private float revert = 0.38f;

	/// <summary>
	/// This is the wall probe's offset, placed further out at 0.56 of the collider width, and it
	/// flips together with revert.
	/// </summary>
	private float revertBrick = 0.56f;

	private void Awake()
	{
		box2d = GetComponent<BoxCollider2D>();
		// Update recomputes this with a 1.88 offset before any comparison.
		postCamera_StartRun = MainScene.Instance.postRightCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.58f;
		_animator = GetComponent<tk2dSpriteAnimator>();
		_controller = GetComponent<CharacterController2D>();
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		// A negative value means leftward, toward a target speed of −0.12 × 6.8 ≈ −0.82 units per
		// second.
		normalizedHorizontalSpeed = -0.12f;
		StartCoroutine(EncryptManager.getInstance().decode("DVE/MxobMGMkIgY7PEA="));
		// Awake runs at instantiation, so typeEnemy must already be set on the prefab for this
		// branch to see it.
		if (typeEnemy == TypeEnemy.Enemy4)
		{
			StartCoroutine(EncryptManager.getInstance().decode("DFopKhFAFnkjMQ0hOQ=="));
			StartCoroutine(EncryptManager.getInstance().decode("DFopKhFAFmc4JhoAGlwjKBw="));
		}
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
		if (col.CompareTag(EncryptManager.getInstance().decode("C0YlJAM=")))
		{
			// Registers this enemy on the brick's controller while it stands there.
			col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick = gameObject;
		}
		else if (col.CompareTag(EncryptManager.getInstance().decode("DFopKhE=")) || col.CompareTag(EncryptManager.getInstance().decode("DFopKhFG")))
		{
			// Only a sliding Enemy2 kills the enemies it touches.
			if (typeEnemy == TypeEnemy.Enemy2 && enemyRuaRunning)
			{
				SoundManager.EnemyDie();
				col.GetComponent<EnemyController>().EnemyDie_TriggerHead();
			}
		}
	}

	private void OnTriggerExit2D(Collider2D col)
	{
		// Clears the link only if the brick still points at this enemy, so an enemy that stepped
		// on later stays registered.
		if (col.CompareTag(EncryptManager.getInstance().decode("C0YlJAM=")) && col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick == gameObject)
		{
			col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick = null;
		}
	}

	private void Update()
	{
		if (enemyDie)
		{
			return;
		}
		if (!startRun)
		{
			// The start line is 1.88 units right of the right camera marker. Once the enemy's X is
			// at or left of it, startRun latches and the check stops.
			postCamera_StartRun = MainScene.Instance.postRightCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 1.88f;
			if (postCamera_StartRun >= transform.localPosition.x)
			{
				EnemyStartRun();
				startRun = true;
			}
			return;
		}
		EnemyStartRun();
		if (enemyCanDoiHuong)
		{
			// The probe drops 0.28 below the centre at the leading edge. Finding no ground there
			// means a ledge.
			RaycastHit2D groundAhead = Physics2D.Linecast(new Vector3(transform.position.x - box2d.size.x * revert, transform.position.y), new Vector3(transform.position.x - box2d.size.x * revert, transform.position.y - 0.28f), groundMask);
			if (groundAhead.collider == null)
			{
				// A turn must flip the speed sign, the sprite mirror and both probe offsets
				// together, or the probes would look behind the enemy.
				normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
				transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
				revertBrick *= -1f;
				revert *= -1f;
			}
		}
		// The wall probe spans from 0.28 below to 0.1 above the centre, ahead of the ledge probe.
		RaycastHit2D wallAhead = Physics2D.Linecast(new Vector3(transform.position.x - box2d.size.x * revertBrick, transform.position.y - 0.28f), new Vector3(transform.position.x - box2d.size.x * revertBrick, transform.position.y + 0.1f), groundMaskBrick);
		if (wallAhead.collider != null)
		{
			normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			revertBrick *= -1f;
			revert *= -1f;
		}
	}

	private IEnumerator DestroyWhenOut()
	{
		while (true)
		{
			yield return new WaitForSeconds(3.6f);
			postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 4.38f;
			postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
			// Passing either limit is enough. This only freezes the enemy through enemyDie and
			// does not destroy it.
			if (postCamera_EnemyOutX >= transform.localPosition.x || postCamera_EnemyOutY >= transform.localPosition.y)
			{
				enemyDie = true;
				break;
			}
		}
	}

	private void EnemyStartRun()
	{
		if (typeEnemy == TypeEnemy.Enemy3)
		{
			if (_controller.isGrounded)
			{
				// Random.Range with ints excludes the maximum. Velocity √(hop × 25) peaks at hop /
				// 2 units, for example hop 4 gives 10 units per second and a 2-unit jump.
				int hop = Random.Range(2, posEnemy3FlyMax);
				_velocity.y = Mathf.Sqrt(hop * -gravity);
			}
			float smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping;
			_velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
			_velocity.y += gravity * Time.deltaTime;
			_controller.move(_velocity * Time.deltaTime);
			_velocity = _controller.velocity;
		}
		else if (typeEnemy == TypeEnemy.Enemy1 || typeEnemy == TypeEnemy.Enemy2)
		{
			if (_controller.isGrounded)
			{
				// Zeroing vertical speed on the ground stops gravity from building up while
				// walking.
				_velocity.y = 0f;
			}
			float smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping;
			_velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
			_velocity.y += gravity * Time.deltaTime;
			_controller.move(_velocity * Time.deltaTime);
			_velocity = _controller.velocity;
		}
	}

	private IEnumerator EnemyStartDestroy()
	{
		yield return new WaitForSeconds(1.1f);
		Destroy(gameObject);
	}

	public void EnemyDie_TriggerHead()
	{
		enemyDie = true;
		SoundManager.EnemyFly_Die();
		if (typeEnemy == TypeEnemy.Enemy1)
		{
			MainScene.Instance.InstanceTextScore(100, transform.position);
		}
		else if (typeEnemy == TypeEnemy.Enemy2)
		{
			MainScene.Instance.InstanceTextScore(200, transform.position);
		}
		else if (typeEnemy == TypeEnemy.Enemy3)
		{
			MainScene.Instance.InstanceTextScore(300, transform.position);
			_animator.Play(EncryptManager.getInstance().decode("DFopKhFHFnAlIg=="));
		}
		else if (typeEnemy == TypeEnemy.Enemy4)
		{
			MainScene.Instance.InstanceTextScore(300, transform.position);
			_animator.Play(EncryptManager.getInstance().decode("DFopKhFAFnAlIg=="));
			StopCoroutine(EncryptManager.getInstance().decode("DFopKhFAFnkjMQ0hOQ=="));
			StopCoroutine(EncryptManager.getInstance().decode("DFopKhFAFnkjMQ0wJkMi"));
		}
		// int.MinValue sets only the top bit, leaving layer 31 as the sole platform layer before
		// the controller is removed.
		_controller.platformMask = int.MinValue;
		transform.GetChild(0).gameObject.SetActive(false);
		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<tk2dSprite>().SortingOrder = 5;
		// With the controller gone, the Rigidbody2D turns dynamic so physics carries the body.
		Destroy(_controller);
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().gravityScale = 1f;
		// The upward push, a 1-unit-per-second lift and a negative (clockwise) torque send the
		// body spinning away.
		GetComponent<Rigidbody2D>().AddForce(new Vector2(15f, 26f));
		GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 1f);
		GetComponent<Rigidbody2D>().AddTorque(-126f);
		StartCoroutine(EncryptManager.getInstance().decode("DFopKhEnPVU+MywROkA+KBE="));
	}

	/// <summary>
	/// enemy2Left matters only for Enemy2, where it picks the slide direction.
	/// </summary>
	public void EnemyDie(bool enemy2Left)
	{
		if (typeEnemy == TypeEnemy.Enemy1)
		{
			Enemy1Die();
		}
		else if (typeEnemy == TypeEnemy.Enemy2)
		{
			Enemy2Die(enemy2Left);
		}
		else if (typeEnemy == TypeEnemy.Enemy3)
		{
			Enemy3Die();
		}
		else if (typeEnemy == TypeEnemy.Enemy4)
		{
			Enemy4Die();
		}
	}

	public void Enemy1Die()
	{
		SoundManager.EnemyDie();
		GetComponent<BoxCollider2D>().enabled = false;
		transform.GetChild(0).gameObject.SetActive(false);
		enemyDie = true;
		MainScene.Instance.InstanceTextScore(100, transform.position);
		_animator.Play(EncryptManager.getInstance().decode("LFopKhFFFlktN1krLV0p"));
		StartCoroutine(EncryptManager.getInstance().decode("DFopKhEnPVU+MywROkA+KBE="));
	}

	public void Enemy3Die()
	{
		SoundManager.EnemyFly_Die();
		GetComponent<BoxCollider2D>().enabled = false;
		transform.GetChild(0).gameObject.SetActive(false);
		enemyDie = true;
		MainScene.Instance.InstanceTextScore(300, transform.position);
		_animator.Play(EncryptManager.getInstance().decode("DFopKhFHFnAlIg=="));
		StartCoroutine(EncryptManager.getInstance().decode("DFopKhEnPVU+MywROkA+KBE="));
	}

	public void Enemy2Die(bool enemy2Left)
	{
		SoundManager.EnemyDie();
		_animator.Play(EncryptManager.getInstance().decode("LFopKhFGFlktN1krLV0p"));
		// Sound and animation play even during the cooldown. The state change below happens only
		// when enemyRuaReady is true.
		if (!enemyRuaReady)
		{
			return;
		}
		enemyRuaReady = false;
		if (!enemyDie)
		{
			// Stopping enlarges the child collider to 0.48 × 0.48 and sets enemyDie, which freezes
			// movement in Update.
			transform.GetChild(0).GetComponent<BoxCollider2D>().offset = new Vector2(0f, -0.1f);
			transform.GetChild(0).GetComponent<BoxCollider2D>().size = new Vector2(0.48f, 0.48f);
			StopCoroutine(EncryptManager.getInstance().decode("ClwtKQ8RC1s0BAcYJV0oIho="));
			enemyDie = true;
			enemyRuaRunning = false;
			enemyRuaIsVer2 = true;
		}
		else if (enemyDie)
		{
			// A stopped Enemy2 that is hit again slides at runSpeed 32, a target of 0.12 × 32 =
			// 3.84 units per second.
			StartCoroutine(EncryptManager.getInstance().decode("ClwtKQ8RC1s0BAcYJV0oIho="));
			enemyDie = false;
			enemyRuaRunning = true;
			runSpeed = 32f;
			// When enemy2Left is true the slide goes left, turning only if the enemy currently
			// moves right. When it is false the slide goes right.
			if (enemy2Left)
			{
				if (normalizedHorizontalSpeed > 0f)
				{
					normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
					transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
					revertBrick *= -1f;
					revert *= -1f;
				}
			}
			else if (normalizedHorizontalSpeed < 0f)
			{
				normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
				transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
				revertBrick *= -1f;
				revert *= -1f;
			}
		}
		StartCoroutine(EncryptManager.getInstance().decode("DFopKhEmPFUeIgkQMA=="));
	}

	private IEnumerator EnemyRuaReady()
	{
		yield return new WaitForSeconds(0.18f);
		enemyRuaReady = true;
	}

	private IEnumerator ChangeBoxCollider()
	{
		// After 0.31 s the child collider becomes a flat 0.4 × 0.1 strip raised to 0.128.
		yield return new WaitForSeconds(0.31f);
		transform.GetChild(0).GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0.128f);
		transform.GetChild(0).GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.1f);
	}

	private IEnumerator Enemy4_MoveUp()
	{
		float posAdd = 0.012f;
		// Enemy4_Shoot reads this flag to pick where the bullet spawns.
		enemy4Up = true;
		while (true)
		{
			// Each step waits at least 0.008 s and resumes no more than once per frame.
			yield return new WaitForSeconds(0.008f);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + posAdd);
			if (transform.localPosition.y >= posEnemy4Max)
			{
				StartCoroutine(EncryptManager.getInstance().decode("DFopKhFAFnkjMQ0wJkMi"));
				break;
			}
		}
	}

	private IEnumerator Enemy4_MoveDown()
	{
		enemy4Up = false;
		float posAdd = 0.012f;
		while (true)
		{
			yield return new WaitForSeconds(0.008f);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - posAdd);
			if (transform.localPosition.y <= posEnemy4Min)
			{
				StartCoroutine(EncryptManager.getInstance().decode("DFopKhFAFnkjMQ0hOQ=="));
				break;
			}
		}
	}

	public void Enemy4Die()
	{
		GetComponent<BoxCollider2D>().enabled = false;
		StopCoroutine(EncryptManager.getInstance().decode("DFopKhFAFnkjMQ0hOQ=="));
		StopCoroutine(EncryptManager.getInstance().decode("DFopKhFAFnkjMQ0wJkMi"));
		transform.GetChild(0).gameObject.SetActive(false);
		enemyDie = true;
		SoundManager.EnemyFly_Die();
		MainScene.Instance.InstanceTextScore(300, transform.position);
		_animator.Play(EncryptManager.getInstance().decode("DFopKhFAFnAlIg=="));
		StartCoroutine(EncryptManager.getInstance().decode("DFopKhEnPVU+MywROkA+KBE="));
	}

	private IEnumerator Enemy4_StartShoot()
	{
		while (true)
		{
			yield return new WaitForSeconds(2.2f);
			// Shoots only while alive, inside the Y band and activated.
			if (!enemyDie && transform.localPosition.y >= posEnemyShootMin && transform.localPosition.y <= posEnemyShootMax && startRun)
			{
				StartCoroutine(EncryptManager.getInstance().decode("DFopKhFAFmckKAcA"));
				_animator.Play(EncryptManager.getInstance().decode("DFopKhFAFmckKAcA"));
				StartCoroutine(EncryptManager.getInstance().decode("DFopKhFAFnUiLgUVPV0jKS4YMA=="));
			}
		}
	}

	private IEnumerator Enemy4_Shoot()
	{
		yield return new WaitForSeconds(0.26f);
		SoundManager.EnemyShoot();
		// The bullet has no parent yet, so its localPosition is a world position. Assigning parent
		// afterwards keeps that world position.
		GameObject bullet_ins = Instantiate(MainScene.Instance.bulletEnemy4, Vector3.zero, Quaternion.identity) as GameObject;
		Transform bullet_ins_trans = bullet_ins.transform;
		if (enemy4Up)
		{
			bullet_ins_trans.localPosition = new Vector3(transform.localPosition.x - 0.6f, transform.localPosition.y - 0.18f);
		}
		else
		{
			bullet_ins_trans.localPosition = new Vector3(transform.localPosition.x - 0.6f, transform.localPosition.y - 0.18f);
		}
		bullet_ins_trans.parent = MainScene.Instance.Ins_Obj_Parent.transform;
	}

	private IEnumerator Enemy4_AnimationFly()
	{
		// After 0.526 s this plays an animation chosen by a decoded name.
		yield return new WaitForSeconds(0.526f);
		_animator.Play(EncryptManager.getInstance().decode("DFopKhFAFnIgPg=="));
	}
}
