// Stand-in for Unity's objects (Object, GameObject, Component, MonoBehaviour, Transform, Camera, Renderer): no rotation, no drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool mDestroyed;
		public virtual string name { get; set; }

		public static Object Instantiate(Object original)
		{
			GameObject copy = null;
			// The original is cast to GameObject, so passing a component throws here. Unity
			// instead clones the component's object and returns the clone's component.
			Engine.Batch(() => copy = Engine.Clone((GameObject)original, null));
			copy.name = original.name + "(Clone)";
			return copy;
		}

		/// <summary>
		/// Only GameObjects are destroyed here. A component becomes null in the list and Kill
		/// ignores it, so the component stays, unlike Unity, which removes it.
		/// </summary>
		public static void Destroy(Object obj) { Engine.mDoomed.Add(obj as GameObject); }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.mDestroyed, bNull = (object)b == null || b.mDestroyed;
			return aNull || bNull ? aNull && bNull : (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object && this == (Object)other; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return mDestroyed ? "null" : name; }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal bool mLive, mActive = true;
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool live)
		{
			this.name = name;
			mLive = live;
			// The Transform is kept apart from mComponents, so GetComponent and GetComponents
			// never return it. In Unity, by contrast, each object's components include its
			// Transform.
			transform = new Transform { mGameObject = this };
			if (live) Engine.Objects.Add(this);
		}

		public bool activeSelf { get { return mActive; } }
		internal bool activeInHierarchy { get { return mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SetActive(bool state) { mActive = state; }

		public static GameObject Find(string name) { return Engine.Objects.Find(g => g.name == name && g.activeInHierarchy); }

		public T AddComponent<T>() where T : Component { return (T)Add(typeof(T)); }

		internal Component Add(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.mGameObject = this;
			mComponents.Add(component);
			if (mLive) Engine.Born(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return (T)mComponents.Find(c => c is T); }

		public T[] GetComponents<T>() where T : Component { return mComponents.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray(); }

		public void SendMessage(string methodName, object value = null)
		{
			object[] args = value == null ? new object[0] : new object[] { value };
			bool received = false;
			foreach (Component component in mComponents.ToArray())
			{
				if (!(component is MonoBehaviour)) continue;
				MethodInfo method = Array.Find(component.GetType().GetMethods(Engine.All), m => m.Name == methodName && Takes(m.GetParameters(), value));
				if (method == null) continue;
				Engine.Invoke(component, method, args);
				received = true;
			}
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		static bool Takes(ParameterInfo[] parameters, object value)
		{
			return value == null ? parameters.Length == 0 : parameters.Length == 1 && parameters[0].ParameterType.IsInstanceOfType(value);
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;
		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }

		public void SendMessage(string methodName, object value = null) { mGameObject.SendMessage(methodName, value); }
	}

	public class MonoBehaviour : Component
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Run(this, routine); }

		public void StopAllCoroutines() { Engine.mRoutines.ForEach(r => r.mDone |= r.mOwner == this); }
	}

	public class Camera : Component { }

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Vector3 position { get { return mParent == null ? localPosition : mParent.position + Vector3.Scale(mParent.lossyScale, localPosition); } }
		internal Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }
		public int childCount { get { return mChildren.Count; } }

		public Transform GetChild(int index) { return mChildren[index]; }

		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 worldPosition = position, worldScale = lossyScale;
				if (mParent != null) mParent.mChildren.Remove(this);
				mParent = value;
				if (value != null) value.mChildren.Add(this);
				Vector3 origin = value == null ? Vector3.zero : value.position, scale = value == null ? new Vector3(1f, 1f, 1f) : value.lossyScale;
				localPosition = Vector3.Divide(worldPosition - origin, scale);
				localScale = Vector3.Divide(worldScale, scale);
			}
		}
	}
}
