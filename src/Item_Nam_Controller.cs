/*
 * Moves a spawned item that first rises out of its spawn point and then walks on the ground
 * through a CharacterController2D. Nam_MoveUp raises it until it sets startRun, and from then on
 * Update drives walking. Every frame a short vertical line check ahead of the item reverses it on
 * any hit in groundMaskBrick. While it is inside a trigger with a decoded tag, it registers itself
 * on that object's Brick_Item_Controller. A periodic check destroys it once it is behind and below
 * the camera's left marker.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using System.Collections.Generic;

public class Item_Nam_Controller : MonoBehaviour 
{
	[HideInInspector]
	public float normalizedHorizontalSpeed;
	private CharacterController2D _controller;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;
	private float postCamera_EnemyOutX;
	private float postCamera_EnemyOutY;
	private bool startRun;
	private bool readyTriggerHead;
	private float posY_StartRun;

	public LayerMask groundMaskBrick;
	public float gravity = -25f;
	public float runSpeed = 6f;
	public float groundDamping = 20f;
	public float inAirDamping = 5f;
	private float revertBrick = -0.21f;

	void Awake()
	{
		// The vertical destroy threshold is read once here, from camera positions at spawn; only
		// the horizontal threshold is recomputed later.
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
		// Walking starts once the item has risen 0.56 units above where it spawned.
		posY_StartRun = transform.localPosition.y + 0.56f;
		
		// listen to some events for illustration purposes
		_controller = GetComponent<CharacterController2D>();
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		// The item starts toward positive x at 0.12 of runSpeed, a target of 0.72 units/s with the
		// default runSpeed of 6.
		normalizedHorizontalSpeed = 0.12f;
		StartCoroutine(EncryptManager.getInstance().decode("DVE/MxobMGMkIgY7PEA="));
		StartCoroutine(EncryptManager.getInstance().decode("B1UhGCUbP1EZNw=="));
		StartCoroutine(EncryptManager.getInstance().decode("G1EtIxEgO10rIA0GAVEtIw=="));
	}

	// Use this for initialization
	void start () {
		
	}

	#region Event Listeners
	
	void onControllerCollider( RaycastHit2D hit )
	{
		if(hit.normal.y == 1)
		{
			return;
		}
	}

	void onTriggerEnterEvent( Collider2D col )
	{}
	
	
	void onTriggerExitEvent( Collider2D col )
	{}
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.CompareTag(EncryptManager.getInstance().decode("C0YlJAM=")))
		{
			col.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick = gameObject;
		}
	}

	public void Change_normalizedHorizontalSpeed()
	{
		if(startRun)
		{
			// Flipping is ignored until walking has begun. The sprite scale and the probe offset
			// flip together so that the wall check stays on the facing side.
			normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
			transform.localScale = new Vector3(-transform.localScale.x,transform.localScale.y,transform.localScale.z);
			revertBrick *= -1;
		}
	}

	void OnTriggerExit2D(Collider2D col)
	{
		if(col.CompareTag(EncryptManager.getInstance().decode("C0YlJAM=")))
		{
			// The link is cleared only if it still points to this item, so leaving does not erase
			// another item that registered on the same brick.
			if(col.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick == gameObject)
			{
				col.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick = null;
			}
		}
	}
	#endregion
	// Update is called once per frame
	void Update () 
	{
		if (startRun)
		{
			ItemStartRun ();
		}
		// The probe is a vertical segment from 0.21 below to 0.211 above, placed 0.21 units ahead:
		// with revertBrick at -0.21, x - revertBrick is x + 0.21. This runs even before walking
		// starts.
		RaycastHit2D hit = Physics2D.Linecast(new Vector3(transform.position.x - revertBrick ,transform.position.y - 0.21f), new Vector3(transform.position.x - revertBrick ,transform.position.y + 0.211f), groundMaskBrick);
		Debug.DrawLine(new Vector3(transform.position.x - revertBrick ,transform.position.y - 0.21f), new Vector3(transform.position.x - revertBrick ,transform.position.y + 0.211f), Color.blue);
		if (hit.collider != null)
		{
			normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
			transform.localScale = new Vector3(-transform.localScale.x,transform.localScale.y,transform.localScale.z);
			revertBrick *= -1;
		}
	}


	IEnumerator ReadyTriggerHead()
	{
		// This sets readyTriggerHead after 1.16 s.
		yield return new WaitForSeconds (0.58f * 2);
		readyTriggerHead = true;
	}



	IEnumerator DestroyWhenOut()
	{
		while (true) 
		{
			yield return new WaitForSeconds(3.6f);
			// This is checked every 3.6 s. The item is destroyed only when it is at least 3.98
			// units left of the left camera marker and no higher than the stored vertical
			// threshold.
			postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 3.98f;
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
			// Clearing vertical velocity while grounded keeps gravity from building up across
			// frames spent on the ground.
			_velocity.y = 0;
		}

		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
		// Lerp eases x velocity toward the target; with groundDamping 20 at 60 fps, each frame
		// covers about a third of the remaining gap.
		_velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
		_velocity.y += gravity * Time.deltaTime;
		
		_controller.move(_velocity * Time.deltaTime);
		
		// grab our current _velocity to use as a base for all calculations
		_velocity = _controller.velocity;
	}

	IEnumerator Nam_MoveUp()
	{
		// At 0.001 per step, the 0.56 climb takes 560 steps of at least 0.005 s each, so at least
		// 2.8 s.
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
