// Stand-in for Stan's Assets Android Native saved games (SA.Android.GMS.Games). A snapshot is a file
// in Application.persistentDataPath + "/snapshots/" (<name>.snapshot) and its metadata sits beside
// it (<name>.meta.json). Results are given at once, inside the call. There is no picker UI here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using SA.Android.GMS.Common;
using UnityEngine;

namespace SA.Android.GMS.Games
{
	public static class AN_Games
	{
		public static AN_SnapshotsClient GetSnapshotsClient() { return new AN_SnapshotsClient(); }
	}

	public class AN_SnapshotMetadata
	{
		public string Title { get; internal set; }
		public string Description { get; internal set; }
		public long PlayedTime { get; internal set; }
		public long ProgressValue { get; internal set; }

		internal AN_SnapshotMetadata Copy() { return (AN_SnapshotMetadata)MemberwiseClone(); }
	}

	public class AN_Snapshot
	{
		readonly string dataPath;
		readonly AN_SnapshotMetadata metadata;

		internal AN_Snapshot(string dataPath, AN_SnapshotMetadata metadata) { this.dataPath = dataPath; this.metadata = metadata; }

		public AN_SnapshotMetadata GetMetadata() { return metadata; }
		public byte[] ReadFully() { return File.ReadAllBytes(dataPath); }

		public bool WriteBytes(byte[] content)
		{
			try { File.WriteAllBytes(dataPath, content); return true; }
			catch (IOException) { return false; }
			catch (UnauthorizedAccessException) { return false; }
		}
	}

	public class AN_SnapshotMetadataChange
	{
		internal string description;
		internal long? playedTimeMillis;
		internal long? progressValue;

		public class Builder
		{
			readonly AN_SnapshotMetadataChange change = new AN_SnapshotMetadataChange();

			public Builder SetDescription(string description) { change.description = description; return this; }
			public Builder SetPlayedTimeMillis(long playedTimeMillis) { change.playedTimeMillis = playedTimeMillis; return this; }
			public Builder SetProgressValue(long progressValue) { change.progressValue = progressValue; return this; }
			/// <summary>Placeholder textures have no pixels, so no cover image is kept.</summary>
			public Builder SetCoverImage(Texture2D image) { return this; }
			public AN_SnapshotMetadataChange Build() { return change; }
		}
	}

	public class AN_SnapshotsClient
	{
		public enum ResolutionPolicy { LAST_MODIFIED }

		internal AN_SnapshotsClient() { }

		// The stored form of the metadata.
		sealed class MetaFile
		{
			public string Title;
			public string Description;
			public long PlayedTime;
			public long ProgressValue;
		}
		static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

		static string Folder
		{
			get { string dir = Application.persistentDataPath + "/snapshots/"; Directory.CreateDirectory(dir); return dir; }
		}
		static string FileStem(string name)
		{
			char[] bad = Path.GetInvalidFileNameChars();
			return new string(name.Select(c => bad.Contains(c) ? '_' : c).ToArray());
		}
		static string DataPath(string name) { return Folder + FileStem(name) + ".snapshot"; }
		static string MetaPath(string name) { return Folder + FileStem(name) + ".meta.json"; }

		static AN_SnapshotMetadata ReadMeta(string metaPath, string title)
		{
			var meta = new AN_SnapshotMetadata { Title = title };
			if (!File.Exists(metaPath)) return meta;
			MetaFile f = JsonSerializer.Deserialize<MetaFile>(File.ReadAllText(metaPath), json);
			meta.Title = f.Title ?? title;
			meta.Description = f.Description;
			meta.PlayedTime = f.PlayedTime;
			meta.ProgressValue = f.ProgressValue;
			return meta;
		}

		/// <summary>Opens the snapshot file; with createIfMissing an empty one is made, otherwise a missing one fails.</summary>
		public void Open(string name, bool createIfMissing, ResolutionPolicy policy, Action<AN_SnapshotDataResult> callback)
		{
			AN_SnapshotDataResult result;
			try
			{
				string dataPath = DataPath(name);
				if (!File.Exists(dataPath) && createIfMissing) File.WriteAllBytes(dataPath, new byte[0]);
				if (File.Exists(dataPath)) result = new AN_SnapshotDataResult(new AN_Snapshot(dataPath, ReadMeta(MetaPath(name), name)));
				else result = new AN_SnapshotDataResult(new SA_Error(1, "Snapshot not found: " + name));
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException)
			{
				result = new AN_SnapshotDataResult(new SA_Error(2, e.Message));
			}
			callback?.Invoke(result);
		}

		/// <summary>The contents are already in the file; this writes the changed metadata beside it.</summary>
		public void CommitAndClose(AN_Snapshot snapshot, AN_SnapshotMetadataChange change, Action<AN_SnapshotMetadataResult> callback)
		{
			AN_SnapshotMetadata meta = snapshot.GetMetadata().Copy();
			if (change.description != null) meta.Description = change.description;
			if (change.playedTimeMillis.HasValue) meta.PlayedTime = change.playedTimeMillis.Value;
			if (change.progressValue.HasValue) meta.ProgressValue = change.progressValue.Value;
			var f = new MetaFile { Title = meta.Title, Description = meta.Description, PlayedTime = meta.PlayedTime, ProgressValue = meta.ProgressValue };
			File.WriteAllText(MetaPath(meta.Title), JsonSerializer.Serialize(f, json));
			callback?.Invoke(new AN_SnapshotMetadataResult(meta));
		}

		/// <summary>The metadata of every snapshot in the folder, in name order.</summary>
		public void Load(Action<AN_SnapshotsMetadataResult> callback)
		{
			var list = new List<AN_SnapshotMetadata>();
			foreach (string dataPath in Directory.GetFiles(Folder, "*.snapshot").OrderBy(p => p, StringComparer.Ordinal))
			{
				string stem = Path.GetFileNameWithoutExtension(dataPath);
				list.Add(ReadMeta(Folder + stem + ".meta.json", stem));
			}
			callback?.Invoke(new AN_SnapshotsMetadataResult(list));
		}

		/// <summary>No picker UI on this machine: the request ends as if the player closed it.</summary>
		public void ShowSelectSnapshotIntent(string title, Action<AN_SnapshotUIResult> callback)
		{
			callback?.Invoke(new AN_SnapshotUIResult(new SA_Error(3, "No snapshot picker on this machine")));
		}
	}
}
