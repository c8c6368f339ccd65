// Stand-in for the game engine's BoxCollider2D: size and offset scaled by the object's world scale.
namespace UnityEngine
{
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
		public Vector2 offset;

		internal override void GetBounds(out Vector2 min, out Vector2 max)
		{
			Vector3 scale = transform.lossyScale;
			float sx = scale.x < 0f ? -scale.x : scale.x;
			float sy = scale.y < 0f ? -scale.y : scale.y;
			Vector3 center = transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y);
			min = new Vector2(center.x - size.x * sx / 2f, center.y - size.y * sy / 2f);
			max = new Vector2(center.x + size.x * sx / 2f, center.y + size.y * sy / 2f);
		}
	}
}
