// Stand-in for the Unity engine's components and services (renderers, audio, physics bodies and
// colliders, camera, input, time, player prefs, scene loading, UI, event system): not Unity itself.
// Components keep plain state; nothing moves by itself and contacts come from the driver (Engine.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class RectTransform : Transform
	{
	}

	// Keeps the triggers set on it, in order, so a result can be read.
	public class Animator : Behaviour
	{
		public List<string> triggers = new List<string>();

		public void SetTrigger(string name)
		{
			triggers.Add(name);
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	// The speaker's stand-in: a one-shot writes its clip's name and volume to the log.
	public class AudioSource : Behaviour
	{
		public bool mute;

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (!mute)
			{
				Debug.Log("sound: " + clip.name + " " + volumeScale);
			}
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class EdgeCollider2D : Collider2D
	{
	}

	public class CircleCollider2D : Collider2D
	{
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;

		// One 50 Hz physics step of a unit mass, the force in world space.
		public void AddForce(Vector2 force)
		{
			velocity += force * 0.02f;
		}
	}

	public class HingeJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}

	public class Camera : Behaviour
	{
		float aspectSet;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);

		public float aspect
		{
			get { return aspectSet > 0 ? aspectSet : (float)Screen.width / Screen.height; }
			set { aspectSet = value; }
		}

		// The active camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.activeInHierarchy && go.CompareTag("MainCamera"))
					{
						return c;
					}
				}
				return null;
			}
		}

		// An orthographic view 2 x orthographicSize tall and aspect times as wide, centred on the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float height = 2 * orthographicSize;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * height * aspect, c.y + (p.y / Screen.height - 0.5f) * height, c.z + p.z);
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1920;
		public static int height { get; internal set; } = 1080;
	}

	public enum TouchPhase
	{
		Began, Moved, Stationary, Ended, Canceled
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	// Touches as the driver sets them; the mouse calls read the first touch, as Unity emulates them.
	public static class Input
	{
		internal static List<Touch> list = new List<Touch>();
		internal static Vector2 moved;

		public static Touch[] touches
		{
			get { return list.ToArray(); }
		}

		public static bool GetMouseButton(int button)
		{
			return list.Exists(t => t.phase != TouchPhase.Ended);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return list.Exists(t => t.phase == TouchPhase.Ended);
		}

		public static float GetAxis(string axisName)
		{
			return axisName == "Mouse X" ? moved.x * 0.1f : axisName == "Mouse Y" ? moved.y * 0.1f : 0;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
		internal int scene;
		public bool allowSceneActivation = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			Engine.levelToLoad = name;
		}

		public static void Quit()
		{
			Engine.QuitRequested = true;
		}
	}

	// Kept in memory for the process.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	// The player log is standard error; standard output is the example's own.
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			AsyncOperation op = new AsyncOperation { scene = sceneBuildIndex };
			Engine.loads.Add(op);
			return op;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();
		internal bool pointerOverUI;

		public bool IsPointerOverGameObject(int pointerId)
		{
			return pointerOverUI;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Slider : Component
	{
		public float value;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}
}
