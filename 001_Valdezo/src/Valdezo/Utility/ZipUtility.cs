using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Valdezo.Utility
{
	/// <summary>
	/// Reads the downloaded master data archives: password-protected zip files whose entries
	/// are the packed master tables.
	/// </summary>
	public static class ZipUtility
	{
		/// <summary> The whole file in memory. </summary>
		public static MemoryStream ZipFileForMemoryStream(string path)
		{
			return new MemoryStream(File.ReadAllBytes(path));
		}

		/// <summary>
		/// Every file entry of the archive by name, decrypted with the password. A broken archive
		/// calls onError (when given) and gives the entries read before the fault.
		/// </summary>
		public static Dictionary<string, byte[]> UnzipForBinary(MemoryStream stream, string password, Action onError = null)
		{
			var entries = new Dictionary<string, byte[]>();
			try
			{
				stream.Position = 0;
				using (var zip = new ZipInputStream(stream))
				{
					zip.Password = password;
					ZipEntry entry;
					while ((entry = zip.GetNextEntry()) != null)
					{
						if (!entry.IsFile)
						{
							continue;
						}
						using (var output = new MemoryStream())
						{
							zip.CopyTo(output);
							entries[entry.Name] = output.ToArray();
						}
					}
				}
			}
			catch (Exception e)
			{
				Valdezo.Debug.Log.Warning("UnzipForBinary: " + e.Message);
				if (onError != null)
				{
					onError();
				}
			}
			return entries;
		}
	}
}
