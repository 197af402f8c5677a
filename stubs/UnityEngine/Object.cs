// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour): not Unity itself, only the members that the game's scripts, the example and the
// tests call, following Unity's documented behaviour. Engine.cs runs the frames.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object reads as null, as in Unity.
		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.Destroy(obj, t);
		}

		public static GameObject Instantiate(GameObject original)
		{
			return Engine.Clone(original, null, Quaternion.identity);
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public bool CompareTag(string t)
		{
			return tag == t;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T found)
				{
					return found;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.go = this;
			components.Add(c);
			return c;
		}

		// Finds an active object by name, as Unity's GameObject.Find does.
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
		}

		internal void Kill()
		{
			if (destroyed)
			{
				return;
			}
			destroyed = true;
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.Kill();
			}
			foreach (Component c in components)
			{
				c.destroyed = true;
			}
			Engine.objects.Remove(this);
			transform.parentT?.children.Remove(transform);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;

		public GameObject gameObject
		{
			get { return go; }
		}

		public Transform transform
		{
			get { return go.transform; }
		}

		public override string name
		{
			get { return go.name; }
			set { go.name = value; }
		}

		/// <summary>
		/// Read only here; Unity's Component.tag can also be set.
		/// </summary>
		public string tag
		{
			get { return go.tag; }
		}

		public bool CompareTag(string t)
		{
			return go.tag == t;
		}

		public T GetComponent<T>() where T : Component
		{
			return go.GetComponent<T>();
		}

		internal Component Copy()
		{
			Component c = (Component)MemberwiseClone();
			c.awoken = false;
			if (c is MonoBehaviour b)
			{
				b.started = false;
			}
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	// Local position, z rotation and scale; world values are worked out through the parents.
	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		internal float angle;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		float worldAngle
		{
			get { return parentT is null ? angle : parentT.worldAngle + angle; }
		}

		public Transform parent
		{
			get { return parentT; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Vector3 position
		{
			get { return parentT is null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT is null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(new Vector3(0, 0, worldAngle)); }
			set { angle = value.deg - (parentT is null ? 0 : parentT.worldAngle); }
		}

		public Quaternion localRotation
		{
			get { return Quaternion.Euler(new Vector3(0, 0, angle)); }
			set { angle = value.deg; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { angle = value.z; }
		}

		public Vector3 right
		{
			get { return rotation * new Vector3(1, 0, 0); }
		}

		public Vector3 up
		{
			get { return rotation * new Vector3(0, 1, 0); }
		}

		Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			return parentT is null ? v : parentT.TransformPoint(v);
		}

		Vector3 InverseTransformPoint(Vector3 p)
		{
			if (!(parentT is null))
			{
				p = parentT.InverseTransformPoint(p);
			}
			Vector3 v = Quaternion.Euler(new Vector3(0, 0, -angle)) * (p - localPosition);
			return new Vector3(Divide(v.x, localScale.x), Divide(v.y, localScale.y), Divide(v.z, localScale.z));
		}

		static float Divide(float a, float b)
		{
			return b == 0 ? 0 : a / b;
		}

		// Keeps the world position and rotation, as Unity's SetParent does by default.
		public void SetParent(Transform p)
		{
			Vector3 pos = position;
			float world = worldAngle;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			position = pos;
			angle = world - (p is null ? 0 : p.worldAngle);
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string n)
		{
			// Only a direct child with this exact name matches here; Unity's Transform.Find also
			// follows a path such as "a/b".
			return children.Find(c => c.name == n);
		}

		public void Rotate(Vector3 eulers)
		{
			angle += eulers.z;
		}
	}
}
