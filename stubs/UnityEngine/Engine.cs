// Stand-in for Unity's player loop, input and asset registry: the host and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Coroutine
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal int mFrame;
		internal float mUntil;
		internal bool mDone;
	}

	public static class Engine
	{
		internal const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static int mFrame;
		static bool mInFrame;
		internal static List<Component> mStarts = new List<Component>(), mBatch;
		internal static List<Coroutine> mRoutines = new List<Coroutine>();
		internal static List<GameObject> mDoomed = new List<GameObject>();
		internal static Dictionary<string, float> mInput = new Dictionary<string, float>(), mLast = new Dictionary<string, float>();
		static Dictionary<string, Object> mPrefabs = new Dictionary<string, Object>();
		static Dictionary<string, Action> mScenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static bool HasQuit;

		public static void Frame()
		{
			mInFrame = true;
			foreach (Component c in mStarts.ToArray())
			{
				if (!c.gameObject.activeInHierarchy) continue;
				mStarts.Remove(c);
				IEnumerator routine = Call(c, "Start") as IEnumerator;
				if (routine != null) Run((MonoBehaviour)c, routine);
			}
			foreach (GameObject go in Objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.mComponents.ToArray()) if (c is MonoBehaviour) Call(c, "Update");
			foreach (Coroutine r in mRoutines.ToArray())
				if (!r.mDone && r.mFrame < mFrame && Time.time >= r.mUntil) Resume(r);
			mRoutines.RemoveAll(r => r.mDone);
			while (mDoomed.Count > 0)
			{
				GameObject go = mDoomed[0];
				mDoomed.RemoveAt(0);
				Kill(go);
			}
			mLast = new Dictionary<string, float>(mInput);
			++mFrame;
			mInFrame = false;
		}

		public static void SetInput(string name, float value) { mInput[name] = value; }

		public static GameObject Prefab(string path, params Type[] components)
		{
			GameObject prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false);
			foreach (Type type in components) prefab.Add(type);
			mPrefabs[path] = prefab;
			return prefab;
		}

		public static void Scene(string name, Action build) { mScenes[name] = build; }

		public static void Reset()
		{
			foreach (GameObject go in Objects.ToArray()) Kill(go);
			mStarts.Clear(); mRoutines.Clear(); mDoomed.Clear(); mInput.Clear(); mLast.Clear(); mPrefabs.Clear(); mScenes.Clear();
			mFrame = 0;
			HasQuit = false;
			Application.loadedLevelName = null;
		}

		internal static Object Load(string path) { Object prefab; mPrefabs.TryGetValue(path, out prefab); return prefab; }

		internal static void LoadScene(string name) { Batch(mScenes[name]); }

		internal static void Batch(Action make)
		{
			List<Component> outer = mBatch, batch = mBatch = new List<Component>();
			try { make(); } finally { mBatch = outer; }
			foreach (Component c in batch) Call(c, "Awake");
		}

		internal static void Born(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			mStarts.Add(c);
			// Awake runs here even on an inactive object, while Unity defers it until the object
			// is first activated.
			if (mBatch != null) mBatch.Add(c); else Call(c, "Awake");
		}

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject go = new GameObject(original.name) { mActive = original.mActive };
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			foreach (Component c in original.mComponents)
			{
				Component copy = go.Add(c.GetType());
				// Only public fields are copied, as references. Unity also copies serialized
				// private fields and remaps references that point inside the cloned hierarchy.
				foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) field.SetValue(copy, field.GetValue(c));
			}
			foreach (Transform child in original.transform.mChildren) Clone(child.gameObject, go.transform);
			return go;
		}

		static void Kill(GameObject go)
		{
			if (go == null) return;
			go.mDestroyed = true;
			foreach (Transform child in go.transform.mChildren.ToArray()) Kill(child.gameObject);
			if (go.transform.mParent != null) go.transform.mParent.mChildren.Remove(go.transform);
			Objects.Remove(go);
			foreach (Component c in go.mComponents)
			{
				c.mDestroyed = true;
				mStarts.Remove(c);
				Call(c, "OnDestroy");
				mRoutines.ForEach(r => r.mDone |= r.mOwner == c);
			}
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine r = new Coroutine { mOwner = owner, mRoutine = routine };
			mRoutines.Add(r);
			Resume(r);
			return r;
		}

		static void Resume(Coroutine r)
		{
			try { r.mDone = !r.mRoutine.MoveNext(); }
			catch (Exception e) { r.mDone = true; Debug.Log(e); }
			// Only WaitForSeconds is understood here. Any other yield, including a nested
			// Coroutine, waits one frame, while Unity waits for a yielded Coroutine to finish.
			WaitForSeconds wait = r.mDone ? null : r.mRoutine.Current as WaitForSeconds;
			// Yielded between frames (a host's or a test's call), it resumes in the coming frame.
			r.mFrame = mInFrame ? mFrame : mFrame - 1;
			r.mUntil = wait == null ? 0f : Time.time + wait.mSeconds;
		}

		internal static object Call(Component target, string name)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(name, All | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null) return Invoke(target, method, new object[0]);
			}
			return null;
		}

		internal static object Invoke(Component target, MethodInfo method, object[] args)
		{
			try { return method.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); return null; }
		}
	}
}
