// Stand-in for the Unity engine (namespace UnityEngine), the game's host, which is not rebuilt:
// only the members that src/ calls, and Engine, the frame loop that plays the host's part.
// A transform adds its parent's position and angles; rotation and scale are not passed down, and
// SetActive messages only the object's own behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		internal virtual bool Gone { get { return destroyed; } }

		// As in Unity, a destroyed object tests as false and equals null.
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.Gone; }
		public static bool operator == (Object a, Object b) { return a ? ReferenceEquals (a, b) : !b; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static void DontDestroyOnLoad (Object target) { }

		// At once, where Unity waits for the frame's end: the object tests as false and leaves the frame loop.
		public static void Destroy (Object target)
		{
			target.destroyed = true;
			// Only a GameObject leaves Engine.objects. A destroyed component stays in its object's
			// list and still tests true, since Gone for a component checks only its object. Unity
			// removes the component instead.
			Engine.objects.Remove (target as GameObject);
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			var component = original as Component;
			var source = component ? component.gameObject : original as GameObject;
			var copy = new GameObject (source.name + "(Clone)") { tag = source.tag, active = source.active };
			// Only the object's own components are copied, not its children, and each field keeps
			// the reference it had, so a cloned Renderer shares its Material with the original.
			// Unity clones the whole hierarchy, points references inside it at the copies, and
			// gives a renderer its own material when material is read.
			copy.components = source.components.Select (c => c.Clone (copy)).ToList ();
			// Awake is sent even to an inactive clone, where Unity waits until the object becomes
			// active.
			foreach (var b in copy.components.OfType<MonoBehaviour> ().ToArray ())
				copy.Wake (b);
			return component ? copy.components[source.components.IndexOf (component)] as T : copy as T;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool active = true;
		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			Engine.objects.Add (this);
			AddComponent<Transform> ();
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			active = value;
			foreach (var b in components.OfType<MonoBehaviour> ().ToArray ())
				if (b.enabled)
					b.Message (value ? "OnEnable" : "OnDisable");
		}

		public T AddComponent<T> () where T : Component, new () { return (T)AddComponent (typeof (T)); }

		Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (!components.Any (r.type.IsInstanceOfType))
					AddComponent (r.type);
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour)
				Wake ((MonoBehaviour)c);
			return c;
		}

		internal void Wake (MonoBehaviour b)
		{
			// Awake is sent even when the object is inactive in the hierarchy, whereas Unity
			// defers it until activation.
			b.Message ("Awake");
			if (activeInHierarchy)
				b.Message ("OnEnable");
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () where T : Component { return components.OfType<T> ().ToArray (); }

		public T GetComponentInChildren<T> () where T : Component
		{
			// This searches inactive children too, whereas Unity's GetComponentInChildren skips
			// them unless asked to include them.
			return GetComponent<T> () ?? transform.children.Select (t => t.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);
		}

		// Reaches private methods too; the value is converted to the method's one parameter.
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (var b in components.OfType<MonoBehaviour> ().ToArray ())
				received |= b.Message (methodName, value);
			// Throws here, where Unity only logs an error and goes on.
			if (!received && options == SendMessageOptions.RequireReceiver)
				throw new MissingMethodException (name, methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool Gone { get { return !gameObject; } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () where T : Component { return gameObject.GetComponentInChildren<T> (); }
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage (methodName, value, options);
		}

		public Animation animation { get { return GetComponent<Animation> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }

		internal virtual Component Clone (GameObject to)
		{
			var c = (Component)MemberwiseClone ();
			c.gameObject = to;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled {
			get { return on; }
			set {
				if (on == value)
					return;
				on = value;
				if (this is MonoBehaviour && gameObject.activeInHierarchy)
					((MonoBehaviour)this).Message (value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		static MethodInfo Find (Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue ((type, name), out m))
				return m;
			for (var t = type; m == null && t != typeof (MonoBehaviour); t = t.BaseType)
				m = t.GetMethod (name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			return methods[(type, name)] = m;
		}

		// Calls a message by name, as Unity does, whether public or private; false when there is none.
		internal bool Message (string name, object value = null)
		{
			var m = Find (GetType (), name);
			if (m == null)
				return false;
			var parameters = m.GetParameters ();
			if (parameters.Length > 0 && value is IConvertible)
				value = Convert.ChangeType (value, parameters[0].ParameterType);
			try {
				m.Invoke (m.IsStatic ? null : this, parameters.Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
			return true;
		}

		internal override Component Clone (GameObject to)
		{
			var c = (MonoBehaviour)base.Clone (to);
			c.started = false;
			return c;
		}

		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, 0); }

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Call { target = this, name = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke (string methodName) { Engine.invokes.RemoveAll (c => c.target == this && c.name == methodName); }

		// Runs the coroutine to its first yield now; each yield waits one frame.
		public void StartCoroutine (string methodName)
		{
			var call = new Engine.Call { target = this, name = methodName, routine = (IEnumerator)Find (GetType (), methodName).Invoke (this, null) };
			if (call.routine.MoveNext ())
				Engine.routines.Add (call);
		}

		public void StopCoroutine (string methodName) { Engine.routines.RemoveAll (c => c.target == this && c.name == methodName); }
	}

	/// <summary>
	/// The host's frame loop: each step runs Start, Update, due invokes, coroutines and LateUpdate,
	/// then moves every non-kinematic rigidbody under gravity. Collisions are not detected.
	/// </summary>
	public static class Engine
	{
		internal class Call
		{
			public MonoBehaviour target;
			public string name;
			public float due, rate;
			public IEnumerator routine;
		}

		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Call> invokes = new List<Call> (), routines = new List<Call> ();

		// Destroys every object and forgets time, invokes and saved prefs: a new run.
		public static void Reset ()
		{
			foreach (var o in objects)
				o.destroyed = true;
			objects.Clear ();
			invokes.Clear ();
			routines.Clear ();
			PlayerPrefs.saved.Clear ();
			Time.time = Time.timeSinceLevelLoad = 0;
		}

		public static void Run (float seconds, float frame = 0.02f)
		{
			for (int i = (int)Math.Round (seconds / frame); i > 0; i--)
				Step (frame);
		}

		public static void Step (float frame)
		{
			Time.deltaTime = frame;
			Time.time += frame;
			Time.timeSinceLevelLoad += frame;
			var live = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).ToArray ();
			var behaviours = live.OfType<MonoBehaviour> ().Where (b => b.enabled).ToArray ();
			foreach (var b in behaviours.Where (b => !b.started)) {
				b.started = true;
				b.Message ("Start");
			}
			Each (behaviours, "Update");
			foreach (var c in invokes.ToArray ()) {
				if (c.due > Time.time + 0.0001f || !invokes.Contains (c))
					continue;
				if (c.rate > 0)
					c.due += c.rate;
				else
					invokes.Remove (c);
				c.target.Message (c.name);
			}
			foreach (var c in routines.ToArray ())
				if (c.target.gameObject.activeInHierarchy && routines.Contains (c) && !c.routine.MoveNext ())
					routines.Remove (c);
			Each (behaviours, "LateUpdate");
			foreach (var r in live.OfType<Rigidbody> ().Where (r => !r.isKinematic && r.gameObject.activeInHierarchy)) {
				r.velocity += new Vector3 (0, -9.81f, 0) * frame;
				r.transform.position += r.velocity * frame;
			}
		}

		static void Each (MonoBehaviour[] behaviours, string message)
		{
			foreach (var b in behaviours)
				if (b.enabled && b.gameObject.activeInHierarchy)
					b.Message (message);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition, localScale = new Vector3 (1, 1, 1);
		Vector3 angles;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value)
					value.children.Add (this);
			}
		}

		public Vector3 position {
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}

		// Angles read back from 0 to 360, as Unity gives them.
		public Vector3 localEulerAngles {
			get { return angles; }
			set { angles = new Vector3 (Wrap (value.x), Wrap (value.y), Wrap (value.z)); }
		}

		public Vector3 eulerAngles {
			// The sum is not wrapped, so it can pass 360 or drop below 0, unlike Unity, whose
			// eulerAngles read back from 0 to 360.
			get { return parent ? parent.eulerAngles + angles : angles; }
			set { localEulerAngles = parent ? value - parent.eulerAngles : value; }
		}

		public Vector3 right { get { return Rotate (new Vector3 (1, 0, 0)); } }
		public Vector3 up { get { return Rotate (new Vector3 (0, 1, 0)); } }

		// Turns forward (0, 0, 1) toward the target, with no roll.
		public void LookAt (Transform target)
		{
			var d = target.position - position;
			eulerAngles = new Vector3 (-Degrees (Math.Atan2 (d.y, Math.Sqrt (d.x * d.x + d.z * d.z))), Degrees (Math.Atan2 (d.x, d.z)), 0);
		}

		static float Wrap (float a) { return (a % 360 + 360) % 360; }
		static float Degrees (double radians) { return (float)(radians * 180 / Math.PI); }

		// Unity's order: about z, then x, then y.
		Vector3 Rotate (Vector3 v)
		{
			var e = eulerAngles * (float)(Math.PI / 180);
			float s = (float)Math.Sin (e.z), c = (float)Math.Cos (e.z);
			v = new Vector3 (v.x * c - v.y * s, v.x * s + v.y * c, v.z);
			s = (float)Math.Sin (e.x);
			c = (float)Math.Cos (e.x);
			v = new Vector3 (v.x, v.y * c - v.z * s, v.y * s + v.z * c);
			s = (float)Math.Sin (e.y);
			c = (float)Math.Cos (e.y);
			return new Vector3 (v.x * c + v.z * s, v.y, v.z * c - v.x * s);
		}

		internal override Component Clone (GameObject to)
		{
			var t = (Transform)base.Clone (to);
			t.children = new List<Transform> ();
			t.parentTransform = null;
			return t;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3 (0, 0, 0), up = new Vector3 (0, 1, 0), right = new Vector3 (1, 0, 0),
			left = new Vector3 (-1, 0, 0), back = new Vector3 (0, 0, -1);

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

		public override string ToString () { return string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		// Excludes max, counting down when max is below min: Range (0, -8) gives 0 to -7.
		public static int Range (int min, int max) { return min + Math.Sign (max - min) * random.Next (Math.Abs (max - min)); }

		// Includes both bounds.
		public static float Range (float min, float max) { return (float)(min + (max - min) * (random.Next (int.MaxValue) / (double)(int.MaxValue - 1))); }
	}

	public static class Mathf
	{
		public static float Clamp01 (float value) { return Math.Max (0, Math.Min (1, value)); }
	}

	public static class Time
	{
		public static float deltaTime, time, timeSinceLevelLoad;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		public static readonly Dictionary<string, int> saved = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0)
		{
			int value;
			return saved.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) { saved[key] = value; }
		public static void Save () { }
	}

	public class AudioClip : Object { }
	public class Texture2D : Object { }
	public class Material : Object { public Texture2D mainTexture; }
	public class Renderer : Behaviour { public Material material = new Material (); }
	public class SkinnedMeshRenderer : Renderer { }
	public class Collider : Behaviour { }
	public class TextMesh : Component { public string text; }
	public class GUIText : Behaviour { public string text; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		// The last clip played with PlayOneShot.
		public AudioClip oneShot;
		public bool playOnAwake = true, loop, isPlaying, paused;
		public float volume = 1;

		public void Play () { isPlaying = true; paused = false; }
		public void Pause () { paused = isPlaying; isPlaying = false; }
		public void Stop () { isPlaying = paused = false; }
		public void PlayOneShot (AudioClip clip) { oneShot = clip; }
	}

	public class AnimationState { public float speed = 1; }

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string playing;

		public AnimationState this[string name] {
			get {
				AnimationState state;
				if (!states.TryGetValue (name, out state))
					states[name] = state = new AnimationState ();
				return state;
			}
		}

		/// <summary>
		/// Only records the name, and no clip of that name needs to exist, unlike Unity, which
		/// plays nothing and reports an error for an unknown clip.
		/// </summary>
		public void Play (string animation) { playing = animation; }
		public void Stop (string name) { if (playing == name) playing = null; }
		public bool IsPlaying (string name) { return playing == name; }
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity, angularVelocity;
		public float mass = 1;

		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
		}

		public void AddTorque (Vector3 torque) { angularVelocity += torque / mass * Time.deltaTime; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent (Type type) { this.type = type; }
	}
}
