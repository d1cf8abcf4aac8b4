/*
 * Runs Init at most once per instance, on the first InitIfNeeded call; later calls return without
 * running it again.
 */
using UnityEngine;

public class MonoBehaviourWithInit : MonoBehaviour
{
    private bool _isInitialized;

    public void InitIfNeeded()
    {
        if (_isInitialized)
            return;

        Init();
        _isInitialized = true;
    }

    protected virtual void Init()
    {
    }

    protected virtual void Awake()
    {
    }
}
