// Stand-in for the player loop that Unity runs, not the engine: the scene's objects, their messages
// (Awake, OnEnable, Start, Update, OnDisable, called by name as Unity does) and their coroutines.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		private static List<GameObject> s_Objects = new List<GameObject>();
		private static List<Coroutine> s_Coroutines = new List<Coroutine>();
		private static bool s_bLoaded;

		public static IList<GameObject> Objects { get { return s_Objects; } }

		// True while a coroutine still runs.
		public static bool Busy { get { return s_Coroutines.Exists(c => !c.m_bDone); } }

		// Empties the scene and sets the clock back, for a new scene.
		public static void Reset()
		{
			s_Objects.Clear();
			s_Coroutines.Clear();
			s_bLoaded = false;
			Time.time = 0;
			Time.deltaTime = 0;
		}

		// Wakes every active object of the scene in the order it was made: Awake, then OnEnable.
		public static void Load()
		{
			s_bLoaded = true;
			for (int i = 0; i < s_Objects.Count; i++)
			{
				if (s_Objects[i].activeSelf)
				{
					foreach (Component c in s_Objects[i].m_Components.ToArray())
					{
						if (c is MonoBehaviour && !((MonoBehaviour)c).m_bAwake)
							Wake((MonoBehaviour)c);
					}
				}
			}
		}

		// One frame: Start where it is due, then Update, then the coroutines whose wait is over.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour mb in Running())
			{
				if (!mb.m_bStarted)
				{
					mb.m_bStarted = true;
					Call(mb, "Start", null);
				}
			}
			foreach (MonoBehaviour mb in Running())
			{
				if (mb.m_bStarted)
					Call(mb, "Update", null);
			}
			foreach (Coroutine coroutine in s_Coroutines.ToArray())
			{
				if (!coroutine.m_bDone && coroutine.Ready())
					coroutine.Step();
			}
			s_Coroutines.RemoveAll(c => c.m_bDone);
		}

		// The awake and enabled behaviours of the active objects, each checked when it is reached.
		private static IEnumerable<MonoBehaviour> Running()
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.m_bAwake && mb.enabled && go.activeSelf)
						yield return mb;
				}
			}
		}

		internal static void Register(GameObject go)
		{
			s_Objects.Add(go);
		}

		internal static void Unregister(GameObject go)
		{
			s_Objects.Remove(go);
		}

		internal static void Added(Component component)
		{
			if (s_bLoaded && component.gameObject.activeSelf)
				Wake(component as MonoBehaviour);
		}

		internal static void ActiveChanged(GameObject go)
		{
			if (!s_bLoaded)
				return;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null)
					continue;
				if (go.activeSelf)
					Wake(mb);
				else
				{
					// A deactivated object's coroutines stop for good, as in Unity.
					StopCoroutines(mb);
					if (mb.m_bAwake && mb.enabled)
						Call(mb, "OnDisable", null);
				}
			}
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			MonoBehaviour mb = behaviour as MonoBehaviour;
			if (s_bLoaded && mb != null && mb.m_bAwake && mb.gameObject.activeSelf)
				Call(mb, mb.enabled ? "OnEnable" : "OnDisable", null);
		}

		internal static void AddCoroutine(Coroutine coroutine)
		{
			s_Coroutines.Add(coroutine);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine coroutine in s_Coroutines)
			{
				if (coroutine.m_Owner == owner)
					coroutine.m_bDone = true;
			}
		}

		private static void Wake(MonoBehaviour mb)
		{
			if (mb == null)
				return;
			if (!mb.m_bAwake)
			{
				mb.m_bAwake = true;
				Call(mb, "Awake", null);
			}
			if (mb.enabled && mb.gameObject.activeSelf)
				Call(mb, "OnEnable", null);
		}

		// Calls a message by name, with no argument or one, if the object has it.
		internal static void Call(Component target, string methodName, object value)
		{
			Type[] types = (value == null) ? Type.EmptyTypes : new Type[] { value.GetType() };
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
			if (method != null)
				method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, (value == null) ? null : new object[] { value }, null);
		}
	}
}
