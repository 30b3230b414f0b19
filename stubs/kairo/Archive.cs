// Stand-in for the in-house framework's record store and jar archive: records are files in one
// folder (RecordStore.Folder, by default "records" beside the program), the archive is a zip read
// with System.IO.Compression. A working replacement.
using System;
using System.IO;
using System.IO.Compression;

namespace kairo.unity.io
{
	public static class RecordStore
	{
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "records");

		/// <summary>The bytes of record <paramref name="id"/>, or null when it was never written.</summary>
		public static byte[] ReadRecord(int id, int index)
		{
			string path = Path.Combine(Folder, id.ToString());
			return File.Exists(path) ? File.ReadAllBytes(path) : null;
		}

		public static void WriteRecord(int id, byte[] data)
		{
			Directory.CreateDirectory(Folder);
			File.WriteAllBytes(Path.Combine(Folder, id.ToString()), data);
		}
	}
}

namespace kairo.unity.util
{
	public class JarInflater
	{
		private ZipArchive zip_;

		public JarInflater(byte[] data)
		{
			zip_ = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read);
		}

		/// <summary>The bytes of one file of the archive, or null when it has none of that name.</summary>
		public byte[] GetEntry(string name)
		{
			ZipArchiveEntry entry = zip_.GetEntry(name);
			if (entry == null) return null;
			using (Stream s = entry.Open())
			using (MemoryStream ms = new MemoryStream())
			{
				s.CopyTo(ms);
				return ms.ToArray();
			}
		}

		public void Close()
		{
			zip_.Dispose();
		}
	}
}
