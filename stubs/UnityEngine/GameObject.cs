// Stand-in for the game engine's GameObject: a named holder of components in a transform tree.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, deactivating only stops the tree's coroutines and no OnEnable or OnDisable is
	/// sent; AddComponent calls Awake at once only on an active, non-asset object outside a build
	/// or copy.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool asset;
		internal bool kept;

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.owner = this;
			components.Add(transform);
			PlayerLoop.Register(this);
		}

		public GameObject() : this("New Game Object")
		{
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool isAsset
		{
			get { return asset || (transform.parent != null && transform.parent.gameObject.isAsset); }
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			components.Add(c);
			PlayerLoop.TryAwake(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T t && !c.destroyed)
				{
					return t;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			active = value;
			if (value)
			{
				PlayerLoop.AwakeTree(this);
			}
			else
			{
				PlayerLoop.StopTree(this);
			}
		}

		public bool CompareTag(string other)
		{
			return tag == other;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in PlayerLoop.Live())
			{
				if (go.name == name && go.activeInHierarchy && !go.isAsset)
				{
					return go;
				}
			}
			return null;
		}
	}
}
