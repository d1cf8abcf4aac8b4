// Stand-in for Stan's Assets Android Native result types (SA.Android.GMS.Common): a result is
// succeeded when it carries no error; the sign-in and saved-games results add what they return.
using System.Collections.Generic;
using SA.Android.GMS.Games;

namespace SA.Android.GMS.Common
{
	public class SA_Error
	{
		public int Code { get; }
		public string Message { get; }
		public string FullMessage { get { return Code + ": " + Message; } }

		public SA_Error(int code, string message) { Code = code; Message = message; }
	}

	public class SA_Result
	{
		/// <summary>Null when the call succeeded.</summary>
		public SA_Error Error { get; }
		public bool IsSucceeded { get { return Error == null; } }

		public SA_Result() { }
		public SA_Result(SA_Error error) { Error = error; }
	}

	public class AN_LinkedObjectResult<T> : SA_Result
	{
		public T Data { get; }

		public AN_LinkedObjectResult(T data) { Data = data; }
		public AN_LinkedObjectResult(SA_Error error) : base(error) { }
	}

	public class AN_GoogleSignInResult : SA_Result
	{
		public AN_GoogleSignInResult() { }
		public AN_GoogleSignInResult(SA_Error error) : base(error) { }
	}

	public class AN_SnapshotDataResult : AN_LinkedObjectResult<AN_Snapshot>
	{
		public AN_SnapshotDataResult(AN_Snapshot snapshot) : base(snapshot) { }
		public AN_SnapshotDataResult(SA_Error error) : base(error) { }
	}

	public class AN_SnapshotMetadataResult : SA_Result
	{
		public AN_SnapshotMetadata Metadata { get; }

		public AN_SnapshotMetadataResult(AN_SnapshotMetadata metadata) { Metadata = metadata; }
	}

	public class AN_SnapshotsMetadataResult : SA_Result
	{
		public List<AN_SnapshotMetadata> Snapshots { get; }

		public AN_SnapshotsMetadataResult(List<AN_SnapshotMetadata> snapshots) { Snapshots = snapshots; }
	}

	public class AN_SnapshotUIResult : SA_Result
	{
		public AN_SnapshotUIResult(SA_Error error) : base(error) { }
	}
}
