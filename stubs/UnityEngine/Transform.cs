// Stand-in for the game engine's Transform: position and scale in a parent tree, no rotation math.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, rotation never affects position: angle is a plain number to which Rotate adds
	/// only its z part, kept between -360 and 360 by the remainder.
	/// </summary>
	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public float angle;

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(localPosition, parentTransform.lossyScale); }
			set
			{
				if (parentTransform == null)
				{
					localPosition = value;
				}
				else
				{
					Vector3 s = parentTransform.lossyScale;
					Vector3 d = value - parentTransform.position;
					localPosition = new Vector3(d.x / s.x, d.y / s.y, s.z == 0f ? d.z : d.z / s.z);
				}
			}
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = world;
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void Translate(Vector3 translation)
		{
			position = position + translation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			angle = (angle + zAngle) % 360f;
		}
	}
}
