// A plain stand-in for the Unity engine, which can't be had here: only the members that the game's scripts call, keeping state only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private static readonly List<Object> existing = new List<Object>();

		public string name { get; set; }

		public Object()
		{
			// Every object made stays here for good, across tests, so FindObjectsOfType returns
			// them all; Unity's returns only loaded, active objects.
			existing.Add(this);
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			// Copies only name and position and ignores rotation; Unity's Instantiate clones
			// components and children.
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			return copy;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return existing.OfType<T>().ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Unity also requires the GameObject to be active.
		/// </summary>
		public bool isActiveAndEnabled => enabled;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();

		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName)
		{
			foreach (Component component in components.ToList())
			{
				// A component without the method is skipped silently; Unity by default logs an
				// error when nothing receives the message.
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				method?.Invoke(component, null);
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; }
	}

	public class SpriteRenderer : Component
	{
		public Color color { get; set; }
	}

	public class AudioClip : Object
	{
	}

	// A device stand-in: keeps the player's state and plays no sound.
	public class AudioSource : Behaviour
	{
		private bool paused;

		public float volume { get; set; } = 1f;
		public bool mute { get; set; }
		public AudioClip clip { get; set; }
		public int timeSamples { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			paused = false;
		}

		public void Pause()
		{
			paused = isPlaying;
			isPlaying = false;
		}

		public void UnPause()
		{
			isPlaying = isPlaying || paused;
			paused = false;
		}

		public void Stop()
		{
			isPlaying = false;
			paused = false;
			timeSamples = 0;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; }

		public TextAsset(string text)
		{
			this.text = text;
		}

		public override string ToString()
		{
			return text;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public static Vector3 zero => new Vector3(0f, 0f, 0f);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	public static class Random
	{
		private static readonly System.Random generator = new System.Random();

		public static float Range(float minInclusive, float maxInclusive)
		{
			// NextDouble never reaches 1, so max is never returned; Unity's float Range includes
			// max.
			return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Application
	{
		private static string dataPath = Path.Combine(Path.GetTempPath(), "persistentDataPath");

		// Set by a test to a folder of its own.
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}
	}

	public static class Time
	{
		// Set by the host each frame.
		public static float deltaTime { get; set; }
	}

	public enum KeyCode
	{
		M,
		JoystickButton8,
	}

	public static class Input
	{
		// The keys that the host says went down in this frame.
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// Ignored here; Unity adds the named component when the script is added.
		/// </summary>
		public RequireComponent(Type requiredComponent)
		{
		}
	}
}
