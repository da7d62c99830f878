using System.IO;
using System.Text;

/// <summary>
/// Text files of the local save.
/// </summary>
public static class FileUtil
{
	public static bool FileExists(string path)
	{
		return File.Exists(path);
	}

	public static string ReadText(string path, Encoding encoding)
	{
		return File.ReadAllText(path, encoding);
	}

	/// <summary> Writes the text, creating the folder when needed. </summary>
	public static void WriteText(string path, string text, Encoding encoding)
	{
		string folder = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(folder))
		{
			Directory.CreateDirectory(folder);
		}
		File.WriteAllText(path, text, encoding);
	}
}
