// Working replacement for Easy Save 2: saves tagged values into real files under
// Application.persistentDataPath. Only the members the game calls are here.
//
// Identifiers: "file" is a whole file holding one value; "file?tag=name" is the entry "name"
// inside "file". A relative file is taken under Application.persistentDataPath (folders such as
// "irana/" or "bb/" are created as needed); an absolute one is used as is.
//
// File format: UTF-8 JSON
//   { "format": "ES2-replacement/1",
//     "entries": { "coin": { "type": "int", "value": 5 },
//                  "ids":  { "type": "int[]", "value": [1, 2, 3] } } }
// A value saved without a tag is kept as the entry with the empty tag "". Types are written as
// "int", "float", "double", "bool", "string", "long" (and the other plain numbers), "T[]",
// "List<T>" and "Dictionary<K,V>". A load asks for exactly the type that was saved: asking for
// another type (an int saved, an int[] asked for) throws, as does a missing file or tag and a file
// that cannot be parsed. SaveRaw/LoadRaw read and write the whole file's bytes untouched.
//
// Damaged files: Exists("file?tag=x") answers true for a file it cannot parse (the tag may be in
// there; the load that follows throws). Saving or deleting a tag in such a file throws, because
// the other tags cannot be kept; saving without a tag, SaveRaw and ES2Writer write the file anew
// and so replace a damaged file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

public class ES2Settings
{
}

public static class ES2
{
	public static bool Exists(string identifier)
	{
		var id = ES2Store.Parse(identifier);
		lock (ES2Store.Sync)
		{
			if (!File.Exists(id.Path)) return false;
			if (id.Tag == null) return true;
			Dictionary<string, ES2Store.Entry> entries;
			try { entries = ES2Store.ReadEntries(id.Path); }
			catch (InvalidDataException) { return true; }
			return entries.ContainsKey(id.Tag);
		}
	}

	public static void Delete(string identifier)
	{
		var id = ES2Store.Parse(identifier);
		lock (ES2Store.Sync)
		{
			if (!File.Exists(id.Path)) return;
			if (id.Tag == null)
			{
				File.Delete(id.Path);
				return;
			}
			var entries = ES2Store.ReadEntries(id.Path);
			if (entries.Remove(id.Tag)) ES2Store.WriteEntries(id.Path, entries);
		}
	}

	public static T Load<T>(string identifier) { return (T)ES2Store.Load(identifier, typeof(T)); }
	public static T[] LoadArray<T>(string identifier) { return (T[])ES2Store.Load(identifier, typeof(T[])); }
	public static List<T> LoadList<T>(string identifier) { return (List<T>)ES2Store.Load(identifier, typeof(List<T>)); }
	public static Dictionary<TKey, TValue> LoadDictionary<TKey, TValue>(string identifier)
	{
		return (Dictionary<TKey, TValue>)ES2Store.Load(identifier, typeof(Dictionary<TKey, TValue>));
	}

	public static void Save<T>(T value, string identifier) { ES2Store.Save(identifier, value, typeof(T)); }
	public static void Save<T>(T[] value, string identifier) { ES2Store.Save(identifier, value, typeof(T[])); }
	public static void Save<T>(List<T> value, string identifier) { ES2Store.Save(identifier, value, typeof(List<T>)); }
	public static void Save<TKey, TValue>(Dictionary<TKey, TValue> value, string identifier)
	{
		ES2Store.Save(identifier, value, typeof(Dictionary<TKey, TValue>));
	}

	/// <summary>The whole file's bytes, whatever it holds. A missing file throws.</summary>
	public static byte[] LoadRaw(string identifier)
	{
		var id = ES2Store.Parse(identifier);
		lock (ES2Store.Sync) { return File.ReadAllBytes(id.Path); }
	}

	/// <summary>Replaces the whole file with these bytes.</summary>
	public static void SaveRaw(byte[] bytes, string identifier)
	{
		if (bytes == null) throw new ArgumentNullException(nameof(bytes));
		var id = ES2Store.Parse(identifier);
		lock (ES2Store.Sync)
		{
			ES2Store.EnsureFolder(id.Path);
			File.WriteAllBytes(id.Path, bytes);
		}
	}
}

/// <summary>
/// Collects tagged values for one file and writes them all at once on Save(). The file is
/// written anew: tags already in it that were not written are dropped. Disposing without
/// Save() writes nothing.
/// </summary>
public class ES2Writer : IDisposable
{
	private readonly string path;
	private readonly Dictionary<string, ES2Store.Entry> entries = new Dictionary<string, ES2Store.Entry>();

	private ES2Writer(string path) { this.path = path; }

	public static ES2Writer Create(string identifier)
	{
		return new ES2Writer(ES2Store.Parse(identifier).Path);
	}

	public void Write<T>(T value, string tag) { Add(tag, value, typeof(T)); }
	public void Write<T>(T[] value, string tag) { Add(tag, value, typeof(T[])); }
	public void Write<TKey, TValue>(Dictionary<TKey, TValue> value, string tag)
	{
		Add(tag, value, typeof(Dictionary<TKey, TValue>));
	}

	public void Save()
	{
		lock (ES2Store.Sync) { ES2Store.WriteEntries(path, entries); }
	}

	public void Dispose()
	{
	}

	private void Add(string tag, object value, Type declared)
	{
		entries[tag ?? ""] = ES2Store.MakeEntry(value, declared);
	}
}

/// <summary>Paths, the JSON file format and the type names (not part of the ES2 API).</summary>
internal static class ES2Store
{
	internal static readonly object Sync = new object();

	private const string FormatName = "ES2-replacement/1";
	private const string TagMark = "?tag=";

	private static readonly JsonSerializerOptions Json = new JsonSerializerOptions
	{
		NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
	};

	private static readonly Dictionary<Type, string> Plain = new Dictionary<Type, string>
	{
		{ typeof(bool), "bool" }, { typeof(byte), "byte" }, { typeof(sbyte), "sbyte" },
		{ typeof(short), "short" }, { typeof(ushort), "ushort" }, { typeof(int), "int" },
		{ typeof(uint), "uint" }, { typeof(long), "long" }, { typeof(ulong), "ulong" },
		{ typeof(float), "float" }, { typeof(double), "double" }, { typeof(char), "char" },
		{ typeof(string), "string" },
	};

	internal struct Id
	{
		public string Path;
		public string Tag; // null: the whole file
	}

	internal struct Entry
	{
		public string Type;
		public JsonElement Value;
	}

	internal static Id Parse(string identifier)
	{
		if (string.IsNullOrEmpty(identifier)) throw new ArgumentException("ES2: empty identifier");
		string file = identifier;
		string tag = null;
		int at = identifier.IndexOf(TagMark, StringComparison.Ordinal);
		if (at >= 0)
		{
			file = identifier.Substring(0, at);
			tag = identifier.Substring(at + TagMark.Length);
		}
		if (file.Length == 0) throw new ArgumentException("ES2: no file name in \"" + identifier + "\"");
		string path = System.IO.Path.IsPathRooted(file)
			? file
			: System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, file);
		return new Id { Path = path, Tag = tag };
	}

	internal static void EnsureFolder(string path)
	{
		string dir = System.IO.Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
	}

	internal static string TypeName(Type t)
	{
		string name;
		if (Plain.TryGetValue(t, out name)) return name;
		if (t.IsArray && t.GetArrayRank() == 1) return TypeName(t.GetElementType()) + "[]";
		if (t.IsGenericType)
		{
			Type def = t.GetGenericTypeDefinition();
			Type[] args = t.GetGenericArguments();
			if (def == typeof(List<>)) return "List<" + TypeName(args[0]) + ">";
			if (def == typeof(Dictionary<,>) && Plain.ContainsKey(args[0]))
				return "Dictionary<" + TypeName(args[0]) + "," + TypeName(args[1]) + ">";
		}
		throw new NotSupportedException("ES2: cannot save or load values of type " + t);
	}

	internal static Entry MakeEntry(object value, Type declared)
	{
		Type t = value != null ? value.GetType() : declared;
		string name = TypeName(t);
		return new Entry { Type = name, Value = JsonSerializer.SerializeToElement(value, t, Json) };
	}

	internal static void Save(string identifier, object value, Type declared)
	{
		Id id = Parse(identifier);
		Entry entry = MakeEntry(value, declared);
		lock (Sync)
		{
			Dictionary<string, Entry> entries;
			if (id.Tag != null && File.Exists(id.Path)) entries = ReadEntries(id.Path);
			else entries = new Dictionary<string, Entry>();
			entries[id.Tag ?? ""] = entry;
			WriteEntries(id.Path, entries);
		}
	}

	internal static object Load(string identifier, Type wanted)
	{
		Id id = Parse(identifier);
		string wantedName = TypeName(wanted);
		Entry entry;
		lock (Sync)
		{
			if (!File.Exists(id.Path))
				throw new FileNotFoundException("ES2: no file for \"" + identifier + "\"", id.Path);
			var entries = ReadEntries(id.Path);
			if (!entries.TryGetValue(id.Tag ?? "", out entry))
				throw new KeyNotFoundException(id.Tag == null
					? "ES2: \"" + identifier + "\" holds tagged values, not a single value"
					: "ES2: no tag \"" + id.Tag + "\" in \"" + identifier + "\"");
		}
		if (entry.Type != wantedName)
			throw new InvalidCastException("ES2: \"" + identifier + "\" holds " + entry.Type + ", not " + wantedName);
		try
		{
			return entry.Value.Deserialize(wanted, Json);
		}
		catch (JsonException e)
		{
			throw new InvalidDataException("ES2: damaged value in \"" + identifier + "\"", e);
		}
	}

	/// <summary>Reads a file of this format; anything else throws InvalidDataException.</summary>
	internal static Dictionary<string, Entry> ReadEntries(string path)
	{
		byte[] bytes = File.ReadAllBytes(path);
		var result = new Dictionary<string, Entry>();
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(bytes))
			{
				JsonElement root = doc.RootElement;
				JsonElement format, entries;
				if (root.ValueKind != JsonValueKind.Object
					|| !root.TryGetProperty("format", out format) || format.ValueKind != JsonValueKind.String
					|| format.GetString() != FormatName
					|| !root.TryGetProperty("entries", out entries) || entries.ValueKind != JsonValueKind.Object)
					throw new InvalidDataException("ES2: \"" + path + "\" is not a save file");
				foreach (JsonProperty p in entries.EnumerateObject())
				{
					JsonElement type, value;
					if (p.Value.ValueKind != JsonValueKind.Object
						|| !p.Value.TryGetProperty("type", out type) || type.ValueKind != JsonValueKind.String
						|| !p.Value.TryGetProperty("value", out value))
						throw new InvalidDataException("ES2: damaged entry \"" + p.Name + "\" in \"" + path + "\"");
					result[p.Name] = new Entry { Type = type.GetString(), Value = value.Clone() };
				}
			}
		}
		catch (JsonException e)
		{
			throw new InvalidDataException("ES2: \"" + path + "\" is damaged", e);
		}
		catch (ArgumentException e) // e.g. bytes that are not UTF-8
		{
			throw new InvalidDataException("ES2: \"" + path + "\" is damaged", e);
		}
		return result;
	}

	internal static void WriteEntries(string path, Dictionary<string, Entry> entries)
	{
		EnsureFolder(path);
		using (var stream = new MemoryStream())
		{
			using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
			{
				w.WriteStartObject();
				w.WriteString("format", FormatName);
				w.WriteStartObject("entries");
				foreach (var kv in entries)
				{
					w.WriteStartObject(kv.Key);
					w.WriteString("type", kv.Value.Type);
					w.WritePropertyName("value");
					kv.Value.Value.WriteTo(w);
					w.WriteEndObject();
				}
				w.WriteEndObject();
				w.WriteEndObject();
			}
			File.WriteAllBytes(path, stream.ToArray());
		}
	}
}
