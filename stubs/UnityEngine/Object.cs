// A stand-in for the Unity engine: the scene's objects, their components and transforms. Nothing is rendered.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Only the GameObject is copied, not its components.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.layer = original.layer;
			clone.transform.position = position;
			clone.transform.localEulerAngles = rotation.eulerAngles;
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public void StartCoroutine(string methodName, object value) { Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName, value), methodName); }
		public void StopCoroutine(string methodName) { Engine.StopCoroutine(this, methodName); }
		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public int layer;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			// Here Awake runs at once, even on an inactive object; Unity calls it only when the
			// object is active.
			Engine.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
				if (component is T found)
					return found;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			// Inactive objects are searched too, unlike Unity's default, which skips them.
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.children.Count; i++)
				found = transform.children[i].gameObject.GetComponentInChildren<T>();
			return found;
		}

		public static GameObject Find(string name) { return all.Find(g => g.name == name && g.activeInHierarchy); }
	}

	// Positions add up along the parents; rotation and scale don't move the children.
	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		/// <summary>
		/// Here up is a fixed field, unlike Unity, where it follows the rotation.
		/// </summary>
		public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1), up = new Vector3(0, 1, 0);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string name in path.Split('/'))
				found = found?.children.Find(child => child.gameObject.name == name);
			return found;
		}

		/// <summary>
		/// Moves in world space here; Unity's Translate defaults to the object's own axes.
		/// </summary>
		public void Translate(Vector3 translation) { position += translation; }
	}
}
