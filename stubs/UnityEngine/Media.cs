// Stand-in for Unity's rendering and media parts, kept plain: textures hold blank pixels and encode
// real PNG files, materials and renderers only carry names, sound sources only keep their state,
// the Animator plays a controller of bool parameters -> states, WWW reads a local file, and the
// Android bridge prints each Java call as "android: ...".
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		private byte[] _Pixels;

		public Texture2D(int width, int height, TextureFormat format = TextureFormat.ARGB32, bool mipmap = false)
		{
			this.width = width;
			this.height = height;
			_Pixels = new byte[width * height * 4];
		}

		internal static Texture2D FromPng(byte[] png)
		{
			int Int(int at) { return (png[at] << 24) | (png[at + 1] << 16) | (png[at + 2] << 8) | png[at + 3]; }
			return new Texture2D(Int(16), Int(20));
		}

		public void SetPixel(int x, int y, Color c)
		{
			int i = (y * width + x) * 4;
			_Pixels[i] = (byte)(c.r * 255); _Pixels[i + 1] = (byte)(c.g * 255); _Pixels[i + 2] = (byte)(c.b * 255); _Pixels[i + 3] = (byte)(c.a * 255);
		}

		public void Apply() { }

		/// <summary>No renderer here: what is read is blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { Array.Clear(_Pixels, 0, _Pixels.Length); }

		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true)) {
				for (int y = height - 1; y >= 0; y--) {
					z.WriteByte(0);
					z.Write(_Pixels, y * width * 4, width * 4);
				}
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var ihdr = new List<byte>();
			ihdr.AddRange(BigEndian(width));
			ihdr.AddRange(BigEndian(height));
			ihdr.AddRange(new byte[] { 8, 6, 0, 0, 0 });
			Chunk(png, "IHDR", ihdr.ToArray());
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

		private static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = type.Select(c => (byte)c).ToArray();
			s.Write(BigEndian(data.Length), 0, 4);
			s.Write(head, 0, 4);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in head.Concat(data)) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			s.Write(BigEndian((int)~crc), 0, 4);
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public bool enableRandomWrite { get; set; }
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Vector2> _Offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string name, Vector2 offset) { _Offsets[name] = offset; }
	}

	public class MeshRenderer : Component
	{
		public Material material { get; set; } = new Material { name = "Default-Material" };
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		public float volume { get; set; } = 1;
		public void Play() { isPlaying = true; isPaused = false; }
		public void Stop() { isPlaying = false; isPaused = false; }
		public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
		public void UnPause() { if (isPaused) Play(); }
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		private readonly Keyframe[] _Keys;
		public AnimationCurve(params Keyframe[] keys) { _Keys = keys.OrderBy(k => k.time).ToArray(); }

		/// <summary>Linear between keys, flat beyond the ends.</summary>
		public float Evaluate(float time)
		{
			if (_Keys.Length == 0) return 0;
			if (time <= _Keys[0].time) return _Keys[0].value;
			for (int i = 1; i < _Keys.Length; i++) {
				if (time <= _Keys[i].time) {
					Keyframe a = _Keys[i - 1], b = _Keys[i];
					return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			}
			return _Keys[_Keys.Length - 1].value;
		}
	}

	public struct AnimatorStateInfo
	{
		private readonly string _Name;
		public float normalizedTime { get; }
		internal AnimatorStateInfo(string name, float time) { _Name = name; normalizedTime = time; }
		public bool IsName(string name) { return _Name == name; }
	}

	/// <summary>The controller: the first state whose bool parameter is true plays, else the default
	/// state; a state's normalized time starts at 0 when it is entered.</summary>
	public class Animator : Behaviour
	{
		private List<(string Parameter, string State, float Length)> _States = new List<(string, string, float)>();
		private string _DefaultState = "idle";
		private float _DefaultLength = 1;
		private Dictionary<string, bool> _Bools = new Dictionary<string, bool>();
		private string _State;
		private float _Time;

		/// <summary>Host: the default state.</summary>
		public Animator Default(string state, float length) { _DefaultState = _State = state; _DefaultLength = length; return this; }

		/// <summary>Host: a state that plays while the parameter is true.</summary>
		public Animator State(string parameter, string state, float length) { _States.Add((parameter, state, length)); return this; }

		internal override void Cloned()
		{
			_Bools = new Dictionary<string, bool>();
			_State = null;
			_Time = 0;
		}

		public void SetBool(string name, bool value)
		{
			_Bools[name] = value;
			var s = _States.FirstOrDefault(x => _Bools.TryGetValue(x.Parameter, out bool on) && on);
			string next = s.State ?? _DefaultState;
			if (next != (_State ?? _DefaultState)) _Time = 0;
			_State = next;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			string state = _State ?? _DefaultState;
			float length = state == _DefaultState ? _DefaultLength : _States.First(x => x.State == state).Length;
			return new AnimatorStateInfo(state, _Time / length);
		}

		internal void Advance(float dt) { _Time += dt; }
	}

	public class WWW
	{
		public byte[] bytes { get; private set; }
		public WWW(string url) { bytes = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url); }
	}

	public class AndroidJavaObject : IDisposable
	{
		protected readonly string _Class;
		internal AndroidJavaObject(string className, bool quiet) { _Class = className; }
		public AndroidJavaObject(string className, params object[] args) : this(className, true) { Print("new " + className, args); }

		protected static void Print(string call, object[] args)
		{
			Console.WriteLine("android: {0}({1})", call, string.Join(", ", args.Select(a => a is AndroidJavaObject j ? j._Class : a)));
		}

		public T GetStatic<T>(string field) { return (T)(object)new AndroidJavaObject(_Class + "." + field, true); }
		public void Call(string method, params object[] args) { Print(_Class + "." + method, args); }
		public T Call<T>(string method, params object[] args) { Call(method, args); return (T)(object)this; }
		public void CallStatic(string method, params object[] args) { Print(_Class + "." + method, args); }
		public void Dispose() { Console.WriteLine("android: release " + _Class); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { }
	}
}
