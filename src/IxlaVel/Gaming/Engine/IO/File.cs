using System.IO;
using UnityEngine;

namespace IxlaVel.Gaming.Engine.IO
{
	/// <summary>
	/// Text and byte files in the game's data folder, and text files from Resources. A relative
	/// name is taken inside the data folder; an absolute path is used as it is.
	/// </summary>
	public static class File
	{
		/// <summary>
		/// The data folder (Application.persistentDataPath), ending in a path separator.
		/// </summary>
		public static string DataPath()
		{
			string path = Application.persistentDataPath;
			if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				path += Path.DirectorySeparatorChar;
			}
			return path;
		}

		public static bool FileExists(string name)
		{
			return FileExists(string.Empty, name);
		}

		/// <summary>
		/// An empty dir means the data folder, so ("", absolutePath) checks that path.
		/// </summary>
		public static bool FileExists(string dir, string path)
		{
			return System.IO.File.Exists(FullPath(dir, path));
		}

		/// <summary>
		/// The file's text, or an empty string when there is no such file.
		/// </summary>
		public static string ReadFile(string name)
		{
			string path = FullPath(string.Empty, name);
			if (!System.IO.File.Exists(path))
			{
				return string.Empty;
			}
			return System.IO.File.ReadAllText(path);
		}

		/// <summary>
		/// The text of a TextAsset in Resources (path without extension), or an empty string when
		/// there is none.
		/// </summary>
		public static string ReadResourceFile(string resPath)
		{
			TextAsset asset = Resources.Load(resPath, typeof(TextAsset)) as TextAsset;
			if (asset == null)
			{
				return string.Empty;
			}
			return asset.text;
		}

		/// <summary>
		/// Writes text, UTF-8 without a byte order mark: Append adds to the end, any other mode
		/// replaces the file.
		/// </summary>
		public static void WriteFile(string name, string data, FileMode mode)
		{
			string path = FullPath(string.Empty, name);
			if (mode == FileMode.Append)
			{
				System.IO.File.AppendAllText(path, data);
			}
			else
			{
				System.IO.File.WriteAllText(path, data);
			}
		}

		/// <summary>
		/// Writes bytes to dir/name, replacing the file.
		/// </summary>
		public static void WriteFile(string dir, string name, byte[] data)
		{
			System.IO.File.WriteAllBytes(FullPath(dir, name), data);
		}

		static string FullPath(string dir, string name)
		{
			if (string.IsNullOrEmpty(dir))
			{
				dir = DataPath();
			}
			return Path.Combine(dir, name);
		}
	}
}
