// Stand-in for the game engine's Component: a part of one GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject
		{
			get
			{
				if (destroyed)
				{
					// Unity throws MissingReferenceException here rather than
					// InvalidOperationException.
					throw new InvalidOperationException("The " + GetType().Name + " has been destroyed but you are still trying to access it.");
				}
				return owner;
			}
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public bool CompareTag(string other)
		{
			return gameObject.CompareTag(other);
		}
	}
}
