/*
 * Base component whose Init runs at most once, on the first InitIfNeeded call.
 */
using UnityEngine;

public class MonoBehaviourWithInit : MonoBehaviour
{
    private bool _isInitialized;

    public void InitIfNeeded()
    {
        if (_isInitialized)
        {
            return;
        }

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
