// Stand-in for UnityEngine's Object, GameObject, Component, Transform, Behaviour and MonoBehaviour
// (Unity 4.x), not the engine: plain objects with the members the scripts call. Transforms have no
// hierarchy, so position and localPosition are one value. PlayerLoop runs their messages.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_bDestroyed;

		// A destroyed or missing object tests false, as in Unity.
		public static implicit operator bool(Object obj)
		{
			return (object)obj != null && !obj.m_bDestroyed;
		}

		// Copies the object's GameObject with its components; returns the copy of what was given.
		public static Object Instantiate(Object original)
		{
			Component component = original as Component;
			GameObject source = (component != null) ? component.gameObject : (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.transform.position = source.transform.position;
			copy.transform.localScale = source.transform.localScale;
			copy.SetActive(source.activeSelf);
			foreach (Component c in source.m_Components)
			{
				if (!(c is Transform))
					copy.Attach(c.CloneFor(copy));
			}
			return (component != null) ? (Object)copy.GetComponent(component.GetType()) : copy;
		}

		public static void Destroy(Object obj)
		{
			// Given a component, this destroys its whole GameObject at once; Unity's Destroy
			// removes just that component, and only after the current frame.
			GameObject go = (obj is Component) ? ((Component)obj).gameObject : (GameObject)obj;
			go.SetActive(false);
			go.m_bDestroyed = true;
			PlayerLoop.Unregister(go);
		}
	}

	public sealed class GameObject : Object
	{
		public string name;
		internal List<Component> m_Components = new List<Component>();
		private bool m_bActive = true;

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			PlayerLoop.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)m_Components[0]; } }
		public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
		public AudioSource audio { get { return GetComponent(typeof(AudioSource)) as AudioSource; } }
		public bool activeSelf { get { return m_bActive; } }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public Component AddComponent(Type type)
		{
			return Attach((Component)Activator.CreateInstance(type));
		}

		internal Component Attach(Component component)
		{
			component.m_GameObject = this;
			m_Components.Add(component);
			PlayerLoop.Added(component);
			return component;
		}

		public void SetActive(bool value)
		{
			if (value == m_bActive)
				return;
			m_bActive = value;
			PlayerLoop.ActiveChanged(this);
		}

		// Calls the named one-argument method on every component that has it, as Unity does.
		public void SendMessage(string methodName, object value)
		{
			// This stub skips a name that no component has, silently; Unity's SendMessage requires
			// a receiver by default and logs an error.
			foreach (Component c in m_Components.ToArray())
				PlayerLoop.Call(c, methodName, value);
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public Renderer renderer { get { return m_GameObject.renderer; } }
		public AudioSource audio { get { return m_GameObject.audio; } }

		public Component GetComponent(Type type)
		{
			return m_GameObject.GetComponent(type);
		}

		public void SendMessage(string methodName, object value)
		{
			m_GameObject.SendMessage(methodName, value);
		}

		internal virtual Component CloneFor(GameObject go)
		{
			return (Component)MemberwiseClone();
		}
	}

	public sealed class Transform : Component
	{
		private Vector3 m_vPosition;

		public Vector3 position { get { return m_vPosition; } set { m_vPosition = value; } }
		public Vector3 localPosition { get { return m_vPosition; } set { m_vPosition = value; } }
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class Behaviour : Component
	{
		private bool m_bEnabled = true;

		public bool enabled
		{
			get { return m_bEnabled; }
			set
			{
				if (value == m_bEnabled)
					return;
				m_bEnabled = value;
				PlayerLoop.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_bAwake;
		internal bool m_bStarted;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		// Runs the routine at once up to its first yield, then each frame as its yield allows.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			PlayerLoop.AddCoroutine(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine)
		{
			return StartCoroutine(routine);
		}

		public void StopAllCoroutines()
		{
			PlayerLoop.StopCoroutines(this);
		}

		internal override Component CloneFor(GameObject go)
		{
			MonoBehaviour copy = (MonoBehaviour)base.CloneFor(go);
			copy.m_bAwake = false;
			copy.m_bStarted = false;
			return copy;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal bool m_bDone;
		private IEnumerator m_Routine;
		private object m_Wait;
		private float m_fResumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Routine = routine;
		}

		internal void Step()
		{
			if (m_bDone)
				return;
			if (!m_Routine.MoveNext())
			{
				m_bDone = true;
				return;
			}
			m_Wait = m_Routine.Current;
			if (m_Wait is WaitForSeconds)
				m_fResumeTime = Time.time + ((WaitForSeconds)m_Wait).m_fSeconds;
		}

		// null and WaitForEndOfFrame resume on the next frame; a request resumes once it is done.
		internal bool Ready()
		{
			if (m_Wait is WaitForSeconds)
				return Time.time >= m_fResumeTime;
			if (m_Wait is WWW)
				((WWW)m_Wait).Wait();
			if (m_Wait is Coroutine)
				return ((Coroutine)m_Wait).m_bDone;
			// WaitForEndOfFrame lands here too; Unity resumes it at the end of the frame it was
			// yielded in, not on the next one.
			return true;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_fSeconds;

		public WaitForSeconds(float seconds)
		{
			m_fSeconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
