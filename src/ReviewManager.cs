/*
 * Handles a review request by opening the Android market details page for the id held in
 * SnsFunc._androidID.
 */
using UnityEngine;

public class ReviewManager : SingletonMonoBehaviour<ReviewManager>
{
    private bool _canReviewInApp;

    public bool CanReviewInApp => _canReviewInApp;

    protected override void Init()
    {
        base.Init();
    }

    public void RequestReview()
    {
        Application.OpenURL("market://details?id=" + SnsFunc._androidID);
    }
}
