// Stand-in for SocialWorker (SWorker), the native share-sheet plugin. There is no share sheet on
// this machine, so every chooser reports NotAvailable to its callback at once.
using System;
using UnityEngine;

namespace SWorker
{
	public enum SocialWorkerResult { Success, NotAvailable, Error }

	public static class SocialWorker
	{
		public static void CreateChooser(string message, string imagePath, Action<SocialWorkerResult> onResult = null)
		{
			Debug.Log("SocialWorker: no share sheet here");
			onResult?.Invoke(SocialWorkerResult.NotAvailable);
		}
	}
}
