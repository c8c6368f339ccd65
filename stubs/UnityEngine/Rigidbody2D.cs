// Stand-in for the game engine's Rigidbody2D: a non-kinematic body falls and moves by its velocity.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public float gravityScale = 1f;
		public Vector2 velocity;
		public float angularVelocity;
		Vector2 force;
		float torque;

		public void AddForce(Vector2 f)
		{
			force = force + f;
		}

		public void AddTorque(float t)
		{
			torque += t;
		}

		internal void Simulate(float dt)
		{
			if (isKinematic)
			{
				return;
			}
			velocity = velocity + force * dt + new Vector2(0f, -9.81f * gravityScale * dt);
			angularVelocity += torque * dt;
			force = Vector2.zero;
			torque = 0f;
			transform.position = transform.position + (Vector3)(velocity * dt);
			transform.Rotate(0f, 0f, angularVelocity * dt);
		}
	}
}
