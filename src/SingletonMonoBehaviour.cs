/*
 * Instance finds the scene object of type T on first use, runs its one-time Init and caches it. It
 * logs an error and returns null when no such object exists. Awake compares itself with Instance
 * and logs any duplicate.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviourWithInit where T : MonoBehaviourWithInit
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));

                if (_instance == null)
                {
                    Debug.LogError(typeof(T) + " is nothing");
                }
                else
                {
                    _instance.InitIfNeeded();
                }
            }

            return _instance;
        }
    }

    protected sealed override void Awake()
    {
        if (this == Instance)
        {
            return;
        }
        Debug.LogError(typeof(T) + " is duplicated");
    }
}
