/*
 * Creates an Android Java object named by a fixed package prefix plus the given class name. A null
 * or empty name leaves the object unset.
 */
using System;
using UnityEngine;

public class NativePlugin : MonoBehaviour
{
    private const string ANDROIND_CLASS_NAME_FORMAT = "jp.taltavik.LadderCat.{0}";

    protected AndroidJavaObject _androidPlugin;

    public void Init(Func<string, IntPtr> init, string androindClassName = "")
    {
        if (!string.IsNullOrEmpty(androindClassName))
        {
            var className = string.Format(ANDROIND_CLASS_NAME_FORMAT, androindClassName);
            _androidPlugin = new AndroidJavaObject(className);
        }
    }
}
