/*
 * Drives a spawned item that rises briefly and then bounces along the ground. Each time it is
 * grounded its vertical speed is reset to a fixed jump speed. Like the walking item, it reverses
 * when a line check ahead hits groundMaskBrick and is destroyed once it is behind and below the
 * camera's left marker. It has no public method for flipping direction, so it turns only on probe
 * hits.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using System.Collections.Generic;

public class Item_Sao_Controller : MonoBehaviour 
{
	[HideInInspector]
	private float normalizedHorizontalSpeed;
	private CharacterController2D _controller;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;
	private float postCamera_EnemyOutX;
	private float postCamera_EnemyOutY;
	private bool startRun;
	private float posY_StartRun;

	public LayerMask groundMaskBrick;
	public float gravity = -36f;
	public float runSpeed = 8.8f;
	public float groundDamping = 20f;
	public float inAirDamping = 5f;
	private float revertBrick = -0.21f;

	void Awake()
	{
		// The vertical destroy threshold is sampled once at spawn from the camera positions.
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
		// This item rises only 0.2 units before it starts moving, 200 steps of 0.001.
		posY_StartRun = transform.localPosition.y + 0.2f;
		
		// listen to some events for illustration purposes
		_controller = GetComponent<CharacterController2D>();
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		// The target horizontal speed is 0.22 × 8.8 ≈ 1.94 units/s with the default runSpeed.
		normalizedHorizontalSpeed = 0.22f;
		StartCoroutine(EncryptManager.getInstance().decode("DVE/MxobMGMkIgY7PEA="));
		StartCoroutine(EncryptManager.getInstance().decode("B1UhGCUbP1EZNw=="));
	}

	// Use this for initialization
	void start () 
	{
		
	}

	#region Event Listeners

	void onControllerCollider(RaycastHit2D hit)
	{
		if(hit.normal.y == 1)
		{
			return;
		}
	}

	void onTriggerEnterEvent (Collider2D col)
	{}


	void onTriggerExitEvent(Collider2D col)
	{}
	
	void OnTriggerEnter2D(Collider2D col)
	{}
	#endregion
	// Update is called once per frame
	void Update () 
	{
		if (startRun)
		{
			ItemStartRun ();
		}
		// The probe sits 0.21 units ahead and spans from 0.21 below to 0.211 above the item; any
		// hit flips speed, scale and probe side together.
		RaycastHit2D hit = Physics2D.Linecast(new Vector3(transform.position.x - revertBrick ,transform.position.y - 0.21f), new Vector3(transform.position.x - revertBrick ,transform.position.y + 0.211f), groundMaskBrick);
		Debug.DrawLine(new Vector3(transform.position.x - revertBrick ,transform.position.y - 0.21f), new Vector3(transform.position.x - revertBrick ,transform.position.y + 0.211f), Color.blue);
		if (hit.collider != null)
		{
			normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
			transform.localScale = new Vector3(-transform.localScale.x,transform.localScale.y,transform.localScale.z);
			revertBrick *= -1;
		}
	}

	IEnumerator DestroyWhenOut()
	{
		while (true) 
		{
			yield return new WaitForSeconds(3.6f);
			postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 3.98f;
			// This is evaluated every 3.6 s. The item is removed only when it is at least 3.98
			// left of the left camera marker and not above the stored height.
			if(postCamera_EnemyOutX >= transform.localPosition.x ){
				if(postCamera_EnemyOutY >= transform.localPosition.y)
				{
					Destroy(gameObject);
					break;
				}
			}
		}
	}


	void ItemStartRun()
	{
		if (_controller.isGrounded)
		{
			// On each landing the vertical speed becomes sqrt(1.2 × 36) ≈ 6.57 units/s, so with
			// gravity -36 every bounce peaks about 0.6 units high (v²/2g = 43.2/72).
			_velocity.y = Mathf.Sqrt(1.2f * -gravity);
		}
		
		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
		// This eases x velocity toward the target; groundDamping applies on landing frames and
		// inAirDamping during the bounce.
		_velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
		_velocity.y += gravity * Time.deltaTime;
		
		_controller.move(_velocity * Time.deltaTime);
		
		// grab our current _velocity to use as a base for all calculations
		_velocity = _controller.velocity;
	}

	IEnumerator Nam_MoveUp()
	{
		float posAdd = 0.001f;
		
		while (true) 
		{
			yield return new WaitForSeconds(0.005f);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + posAdd, 0);
			
			if(transform.localPosition.y >= posY_StartRun)
			{
				startRun = true;
				break;
			}
		}
	}
}
