/*
 * A MonoBehaviour whose constructor and Start are empty, so attaching it adds no behaviour.
 */
using UnityEngine;
using DG.Tweening;

namespace SA.Analytics.Google
{
    public class GoogleAnalyst_GALBETIA : MonoBehaviour
    {
        public GoogleAnalyst_GALBETIA()
        {
        }

        void Start()
        {
        }
    }
}
