// Stand-in for the game engine's 2D physics: line casts against boxes, trigger messages, falling bodies.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's 2D physics, colliders are tested only as axis-aligned boxes taken from their
	/// bounds, and nothing is pushed apart on contact.
	/// </summary>
	public static class Physics2D
	{
		const float contact = 0.01f;
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal static void Clear()
		{
			touching.Clear();
		}

		internal static List<Collider2D> Colliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject go in PlayerLoop.Live())
			{
				if (!go.activeInHierarchy || go.isAsset)
				{
					continue;
				}
				foreach (Component c in go.components)
				{
					if (c is Collider2D col && col.enabled && !col.destroyed)
					{
						list.Add(col);
					}
				}
			}
			return list;
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D();
			float bestT = float.MaxValue;
			Vector2 dir = end - start;
			foreach (Collider2D col in Colliders())
			{
				if ((layerMask & (1 << col.gameObject.layer)) == 0)
				{
					continue;
				}
				Vector2 min, max;
				col.GetBounds(out min, out max);
				float t;
				Vector2 normal;
				if (Segment(start, dir, min, max, out t, out normal) && t < bestT)
				{
					bestT = t;
					best = new RaycastHit2D { collider = col, point = start + dir * t, normal = normal, distance = t * Length(dir) };
				}
			}
			return best;
		}

		static float Length(Vector2 v)
		{
			return Mathf.Sqrt(v.x * v.x + v.y * v.y);
		}

		/// <summary>Slab test of a segment against a box; a start inside the box hits at 0.</summary>
		static bool Segment(Vector2 start, Vector2 dir, Vector2 min, Vector2 max, out float t, out Vector2 normal)
		{
			t = 0f;
			normal = new Vector2(-dir.x, -dir.y);
			if (start.x >= min.x && start.x <= max.x && start.y >= min.y && start.y <= max.y)
			{
				return true;
			}
			float enter = 0f, exit = 1f;
			float[] s = { start.x, start.y }, d = { dir.x, dir.y }, lo = { min.x, min.y }, hi = { max.x, max.y };
			int axis = -1;
			for (int i = 0; i < 2; i++)
			{
				if (d[i] == 0f)
				{
					if (s[i] < lo[i] || s[i] > hi[i])
					{
						return false;
					}
					continue;
				}
				float t1 = (lo[i] - s[i]) / d[i], t2 = (hi[i] - s[i]) / d[i];
				if (t1 > t2)
				{
					float tmp = t1;
					t1 = t2;
					t2 = tmp;
				}
				if (t1 > enter)
				{
					enter = t1;
					axis = i;
				}
				exit = t2 < exit ? t2 : exit;
				if (enter > exit)
				{
					return false;
				}
			}
			t = enter;
			normal = axis == 0 ? new Vector2(d[0] > 0f ? -1f : 1f, 0f) : new Vector2(0f, d[1] > 0f ? -1f : 1f);
			return true;
		}

		internal static bool Overlap(Collider2D a, Collider2D b, float margin)
		{
			Vector2 amin, amax, bmin, bmax;
			a.GetBounds(out amin, out amax);
			b.GetBounds(out bmin, out bmax);
			return amin.x < bmax.x + margin && bmin.x < amax.x + margin && amin.y < bmax.y + margin && bmin.y < amax.y + margin;
		}

		/// <summary>Moves the falling bodies, then sends trigger enter and exit messages.</summary>
		internal static void Simulate()
		{
			foreach (GameObject go in PlayerLoop.Live())
			{
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body != null && go.activeInHierarchy && !go.isAsset)
				{
					// Bodies step once per frame by the scaled frame time, not on Unity's fixed
					// physics step.
					body.Simulate(Time.deltaTime);
				}
			}
			List<Collider2D> all = Colliders();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					// Unlike Unity, a trigger pair needs no Rigidbody2D on either object.
					if ((a.isTrigger || b.isTrigger) && !PlayerLoop.IsWithin(a.owner, b.owner) && !PlayerLoop.IsWithin(b.owner, a.owner) && Overlap(a, b, contact))
					{
						now.Add((a, b));
					}
				}
			}
			foreach ((Collider2D a, Collider2D b) in now)
			{
				if (!touching.Contains((a, b)) && !a.destroyed && !b.destroyed)
				{
					PlayerLoop.SendMessage(a.owner, "OnTriggerEnter2D", b);
					PlayerLoop.SendMessage(b.owner, "OnTriggerEnter2D", a);
				}
			}
			foreach ((Collider2D a, Collider2D b) in touching)
			{
				if (!now.Contains((a, b)) && !a.destroyed && !b.destroyed && !a.owner.destroyed && !b.owner.destroyed)
				{
					PlayerLoop.SendMessage(a.owner, "OnTriggerExit2D", b);
					PlayerLoop.SendMessage(b.owner, "OnTriggerExit2D", a);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}
	}
}
