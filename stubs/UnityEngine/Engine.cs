// Stand-in for UnityEngine's Renderer, AudioSource, Camera, Time, Screen, Application,
// RuntimePlatform, HideInInspector and Debug (Unity 4.x), not the engine: nothing is drawn or
// played. What a player would notice (a sound, a URL, a level load) is written to Debug's log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public Bounds bounds;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;

		public void Play()
		{
			Debug.Log("sound " + gameObject.name + " at volume " + volume.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}

	// An orthographic camera looking along z: orthographicSize world units from the middle of the
	// screen to its top.
	public class Camera : Behaviour
	{
		public float nearClipPlane = 0.3f;
		public float orthographicSize = 5;

		private float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (position.x - Screen.width / 2f) * UnitsPerPixel, eye.y + (position.y - Screen.height / 2f) * UnitsPerPixel, eye.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3((position.x - eye.x) / UnitsPerPixel + Screen.width / 2f, (position.y - eye.y) / UnitsPerPixel + Screen.height / 2f, position.z - eye.z);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum RuntimePlatform
	{
		Android,
		WindowsWebPlayer,
		OSXWebPlayer,
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;

		public static void OpenURL(string url)
		{
			Debug.Log("url opened " + url);
		}

		public static void LoadLevel(string name)
		{
			Debug.Log("level loaded " + name);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspectorAttribute : Attribute
	{
	}

	public static class Debug
	{
		// Every line logged since the host last emptied it.
		public static readonly List<string> Lines = new List<string>();

		public static void Log(object message)
		{
			Lines.Add(string.Empty + message);
		}
	}
}
