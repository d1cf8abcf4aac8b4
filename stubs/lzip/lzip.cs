// Working replacement for the lzip (Zip/GZip) native plugin, on System.IO.Compression: buffers are
// compressed as GZip, and a folder is zipped into a zip file that stays within a size limit.
#pragma warning disable CS8981 // the callers name the class in lower case
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

public static class lzip
{
	// Levels 0-9 as the plugin takes them.
	static CompressionLevel Level(int level)
	{
		if (level <= 0) return CompressionLevel.NoCompression;
		if (level <= 3) return CompressionLevel.Fastest;
		if (level <= 6) return CompressionLevel.Optimal;
		return CompressionLevel.SmallestSize;
	}

	public static byte[] compressBuffer(byte[] buffer, int level)
	{
		using (var output = new MemoryStream())
		{
			using (var gz = new GZipStream(output, Level(level), true)) gz.Write(buffer, 0, buffer.Length);
			return output.ToArray();
		}
	}

	/// <summary>Throws InvalidDataException when the bytes are not GZip data.</summary>
	public static byte[] decompressBuffer(byte[] buffer)
	{
		using (var input = new MemoryStream(buffer))
		using (var gz = new GZipStream(input, CompressionMode.Decompress))
		using (var output = new MemoryStream())
		{
			gz.CopyTo(output);
			return output.ToArray();
		}
	}

	/// <summary>
	/// Zips the files under sourceDir (sub-folders too, in path order) into zipArchive, leaving out
	/// files whose extension is in excludeExtensions, the archive itself, and any file that would make
	/// the archive larger than sizeLimit bytes (0 or less: no limit). With includeRoot the entry names
	/// start with the folder's own name. Returns how many files went in, or -1 when the folder is
	/// missing or the archive cannot be written.
	/// </summary>
	public static int compressDir_SizeLimit(string sourceDir, int level, string zipArchive, bool includeRoot, int sizeLimit, string[] excludeExtensions)
	{
		if (!Directory.Exists(sourceDir)) return -1;
		string root = Path.GetFullPath(sourceDir).TrimEnd(Path.DirectorySeparatorChar);
		string zipFull = Path.GetFullPath(zipArchive);
		string prefix = includeRoot ? Path.GetFileName(root) + "/" : string.Empty;
		var excluded = new HashSet<string>((excludeExtensions ?? new string[0]).Select(e => e.ToLowerInvariant()));
		const int endRecord = 22; // the end-of-central-directory record of an archive without comment

		var chosen = new List<(string path, string entry, byte[] data)>();
		long total = endRecord;
		foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
		{
			if (Path.GetFullPath(file) == zipFull || excluded.Contains(Path.GetExtension(file).ToLowerInvariant())) continue;
			byte[] data;
			try { data = File.ReadAllBytes(file); }
			catch (IOException) { continue; }
			catch (UnauthorizedAccessException) { continue; }
			string entry = prefix + Path.GetRelativePath(root, file).Replace(Path.DirectorySeparatorChar, '/');
			// An entry costs the same in any archive: its local header, data and central record.
			long cost = ZipBytes(new[] { (file, entry, data) }, level).Length - endRecord;
			if (sizeLimit > 0 && total + cost > sizeLimit) continue;
			chosen.Add((file, entry, data));
			total += cost;
		}

		try
		{
			string dir = Path.GetDirectoryName(zipFull);
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllBytes(zipFull, ZipBytes(chosen, level));
		}
		catch (IOException) { return -1; }
		catch (UnauthorizedAccessException) { return -1; }
		return chosen.Count;
	}

	static byte[] ZipBytes(IEnumerable<(string path, string entry, byte[] data)> files, int level)
	{
		using (var output = new MemoryStream())
		{
			using (var zip = new ZipArchive(output, ZipArchiveMode.Create, true))
			{
				foreach (var f in files)
				{
					ZipArchiveEntry e = zip.CreateEntry(f.entry, Level(level));
					e.LastWriteTime = File.GetLastWriteTime(f.path);
					using (Stream s = e.Open()) s.Write(f.data, 0, f.data.Length);
				}
			}
			return output.ToArray();
		}
	}
}
