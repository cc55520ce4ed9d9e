using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Extension methods the scripts call.</summary>
public static class Extensions
{
    public static bool IsNullOrEmpty(this string s)
    {
        return string.IsNullOrEmpty(s);
    }

    /// <summary>The direct children, in order.</summary>
    public static List<GameObject> GetChildren(this GameObject go)
    {
        var children = new List<GameObject>();
        foreach (Transform child in go.transform)
        {
            children.Add(child.gameObject);
        }
        return children;
    }

    /// <summary>Waits the given scaled seconds, then calls action; run it with StartCoroutine.</summary>
    public static IEnumerator DelayMethod(this MonoBehaviour mb, float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
