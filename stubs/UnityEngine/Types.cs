// Stand-in for the Unity engine's values, assets, camera, screen, storage and sound: only what the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public static Vector2 zero = new Vector2(0, 0);

		public Vector2(float _x, float _y) {
			x = _x;
			y = _y;
		}

		public static implicit operator Vector3(Vector2 _vector) {
			return new Vector3(_vector.x, _vector.y, 0);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public static Vector3 zero = new Vector3(0, 0, 0);
		public static Vector3 one = new Vector3(1, 1, 1);

		public Vector3(float _x, float _y, float _z) {
			x = _x;
			y = _y;
			z = _z;
		}

		/// <summary>
		/// Here t is not clamped, so a value above 1 goes past _b; Unity's Vector3.Lerp clamps t to
		/// the range 0 to 1.
		/// </summary>
		public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t) {
			return new Vector3(_a.x + (_b.x - _a.x) * _t, _a.y + (_b.y - _a.y) * _t, _a.z + (_b.z - _a.z) * _t);
		}

		public override string ToString() {
			return string.Format("({0}, {1}, {2})", x, y, z);
		}
	}

	public struct Rect {
		public float width;
		public float height;

		/// <summary>
		/// The position arguments are dropped and only the size is kept, unlike Unity's Rect, which
		/// also stores x and y.
		/// </summary>
		public Rect(float _x, float _y, float _width, float _height) {
			width = _width;
			height = _height;
		}
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class TextAsset : Object {
		public string text;
	}

	public enum TextureFormat {
		RGB24
	}

	public class RenderTexture : Object {
		public static RenderTexture active;

		public RenderTexture(int _width, int _height, int _depth) {
		}
	}

	/// <summary>
	/// The renderer is a stand-in: a texture read from it is blank.
	/// </summary>
	public class Texture2D : Object {
		private int width;
		private int height;

		public Texture2D(int _width, int _height, TextureFormat _format, bool _mipChain) {
			width = _width;
			height = _height;
		}

		public void ReadPixels(Rect _source, int _x, int _y) {
		}

		public void Apply() {
		}

		public byte[] EncodeToPNG() {
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Fastest)) {
				zlib.Write(new byte[(width * 3 + 1) * height]);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			WriteChunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
			WriteChunk(png, "IDAT", pixels.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static byte[] BigEndian(int _value) {
			return new byte[] { (byte)(_value >> 24), (byte)(_value >> 16), (byte)(_value >> 8), (byte)_value };
		}

		private static void WriteChunk(Stream _png, string _type, byte[] _data) {
			byte[] body = _type.Select(x => (byte)x).Concat(_data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) {
				crc ^= b;
				for (int k = 0; k < 8; k++) {
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			_png.Write(BigEndian(_data.Length));
			_png.Write(body);
			_png.Write(BigEndian((int)~crc));
		}
	}

	public static class Screen {
		/// <summary>
		/// The screen size is fixed at 1080 by 1920, where Unity reports the real window or device
		/// size.
		/// </summary>
		public static int width = 1080;
		public static int height = 1920;
	}

	/// <summary>
	/// A plain orthographic camera over the screen, centred on the origin. Render draws nothing.
	/// </summary>
	public class Camera : MonoBehaviour {
		public float orthographicSize = 5;
		public RenderTexture targetTexture;

		public static Camera main {
			// Any Camera in the scene is returned, unlike Unity, which returns the first enabled
			// camera tagged MainCamera.
			get { return FindObjectOfType<Camera>(); }
		}

		public int pixelWidth {
			get { return Screen.width; }
		}

		public int pixelHeight {
			get { return Screen.height; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 _position) {
			float unit = 2 * orthographicSize / pixelHeight;
			return new Vector3((_position.x - pixelWidth / 2f) * unit, (_position.y - pixelHeight / 2f) * unit, _position.z);
		}

		public void Render() {
		}
	}

	public class CanvasGroup : MonoBehaviour {
		public bool blocksRaycasts = true;
	}

	/// <summary>
	/// The sound device's stand-in: it says what it plays.
	/// </summary>
	public class AudioSource : MonoBehaviour {
		public void PlayOneShot(AudioClip _clip) {
			Console.WriteLine("sound: " + _clip.name);
		}
	}

	public static class Debug {
		public static void Log(object _message) {
			Console.Error.WriteLine(_message);
		}

		public static void LogError(object _message) {
			Console.Error.WriteLine("error: " + _message);
		}
	}

	public static class Application {
		/// <summary>
		/// The folder that PERSISTENT_DATA_PATH names, else "save" beside the program.
		/// </summary>
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "save");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// Writes a PNG of the screen's size under persistentDataPath at the end of the frame.
		/// </summary>
		public static void CaptureScreenshot(string _fileName) {
			string path = Path.Combine(persistentDataPath, _fileName);
			Host.endOfFrame.Add(() => File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false).EncodeToPNG()));
		}
	}

	/// <summary>
	/// Kept in a file under persistentDataPath, read again when that folder changes.
	/// </summary>
	public static class PlayerPrefs {
		private static string loadedPath;
		private static Dictionary<string, int> values;

		private static Dictionary<string, int> Values {
			get {
				string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
				if (loadedPath != path) {
					loadedPath = path;
					values = File.Exists(path) ? File.ReadAllLines(path).Select(x => x.Split('=')).ToDictionary(x => x[0], x => int.Parse(x[1])) : new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static bool HasKey(string _key) {
			return Values.ContainsKey(_key);
		}

		public static int GetInt(string _key) {
			int value;
			Values.TryGetValue(_key, out value);
			return value;
		}

		public static void SetInt(string _key, int _value) {
			Values[_key] = _value;
		}

		public static void Save() {
			Dictionary<string, int> saved = Values;
			File.WriteAllLines(loadedPath, saved.Select(x => x.Key + "=" + x.Value));
		}
	}

	/// <summary>
	/// Loads from the Resources folder copied beside the program: the file whose path, less its extension, is the one asked for.
	/// </summary>
	public static class Resources {
		public static T Load<T>(string _path) where T : Object, new() {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(_path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(_path) + ".*").FirstOrDefault() : null;
			if (file == null) {
				return null;
			}
			T asset = new T();
			asset.name = Path.GetFileName(_path);
			if (asset is TextAsset) {
				(asset as TextAsset).text = File.ReadAllText(file);
			}
			return asset;
		}
	}
}
