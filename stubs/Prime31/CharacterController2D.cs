// Stand-in for the Prime31 CharacterController2D plug-in: moves its object's box, stopping at the
// solid boxes of the platform layers, and relays the object's trigger messages.
using System;
using UnityEngine;

namespace Prime31
{
	public class CharacterController2D : MonoBehaviour
	{
		const float skin = 0.02f;
		const float gap = 0.001f;

		public LayerMask platformMask = 0;
		public bool ignoreOneWayPlatformsThisFrame;
		public bool isGrounded;
		public Vector3 velocity;

		public event Action<RaycastHit2D> onControllerCollidedEvent;
		public event Action<Collider2D> onTriggerEnterEvent;
		public event Action<Collider2D> onTriggerExitEvent;

		void OnTriggerEnter2D(Collider2D col)
		{
			onTriggerEnterEvent?.Invoke(col);
		}

		void OnTriggerExit2D(Collider2D col)
		{
			onTriggerExitEvent?.Invoke(col);
		}

		public void move(Vector3 deltaMovement)
		{
			BoxCollider2D box = GetComponent<BoxCollider2D>();
			Vector2 min, max;
			box.GetBounds(out min, out max);
			RaycastHit2D hitX, hitY;
			// Bounds are swept one axis at a time against solid boxes, with no rays or slopes,
			// unlike the plug-in.
			float dx = Sweep(box, min, max, deltaMovement.x, 0, out hitX);
			min.x += dx;
			max.x += dx;
			float dy = Sweep(box, min, max, deltaMovement.y, 1, out hitY);
			isGrounded = hitY && deltaMovement.y < 0f;
			// Cleared but never read: this stub has no one-way platforms, unlike the plug-in.
			ignoreOneWayPlatformsThisFrame = false;
			transform.position = transform.position + new Vector3(dx, dy, 0f);
			if (Time.deltaTime > 0f)
			{
				velocity = new Vector3(dx, dy, 0f) / Time.deltaTime;
			}
			if (hitX)
			{
				onControllerCollidedEvent?.Invoke(hitX);
			}
			if (hitY)
			{
				onControllerCollidedEvent?.Invoke(hitY);
			}
		}

		/// <summary>How far the box may go along one axis before it meets a platform box.</summary>
		float Sweep(BoxCollider2D box, Vector2 min, Vector2 max, float delta, int axis, out RaycastHit2D hit)
		{
			hit = new RaycastHit2D();
			if (delta == 0f)
			{
				return 0f;
			}
			bool positive = delta > 0f;
			foreach (Collider2D col in Physics2D.Colliders())
			{
				if (col == box || col.isTrigger || col.gameObject == gameObject || (platformMask & (1 << col.gameObject.layer)) == 0)
				{
					continue;
				}
				Vector2 omin, omax;
				col.GetBounds(out omin, out omax);
				bool across = axis == 0
					? omin.y < max.y - gap && omax.y > min.y + gap
					: omin.x < max.x - gap && omax.x > min.x + gap;
				if (!across)
				{
					continue;
				}
				float lead = axis == 0 ? (positive ? max.x : min.x) : (positive ? max.y : min.y);
				float face = axis == 0 ? (positive ? omin.x : omax.x) : (positive ? omin.y : omax.y);
				float allowed = face - lead;
				bool ahead = positive ? allowed >= -skin : allowed <= skin;
				if (ahead && (positive ? allowed < delta : allowed > delta))
				{
					delta = allowed;
					float side = positive ? -1f : 1f;
					Vector2 normal = axis == 0 ? new Vector2(side, 0f) : new Vector2(0f, side);
					hit = new RaycastHit2D { collider = col, normal = normal, distance = Math.Abs(allowed) };
				}
			}
			return delta;
		}
	}
}
