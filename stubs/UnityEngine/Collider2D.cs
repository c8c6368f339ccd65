// Stand-in for the game engine's Collider2D: an axis-aligned box in world space.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal virtual void GetBounds(out Vector2 min, out Vector2 max)
		{
			min = max = transform.position;
		}
	}
}
