// Stand-in for the Unity engine (UnityEngine): editor attributes, SystemLanguage, touches, RectTransform, audio and the phone's native calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch,
        English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic,
        Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese,
        Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum TouchPhase
    {
        Began,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    // A UI element's transform; anchoredPosition is taken as the x and y of the local position
    // (anchors at the parent's centre).
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class AudioClip : Object
    {
    }

    // No sound is made: the source only keeps its clip, volume, mute, loop and whether it plays.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool mute;
        [NonSerialized]
        private bool _playing;
        [NonSerialized]
        private bool _paused;

        public bool isPlaying { get { return _playing && !_paused; } }

        public void Play()
        {
            _playing = clip != null;
            _paused = false;
        }

        public void Stop()
        {
            _playing = false;
            _paused = false;
        }

        public void Pause()
        {
            _paused = true;
        }

        public void UnPause()
        {
            _paused = false;
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            EngineLoop.Report("Handheld.Vibrate");
        }
    }

    // As on the phone, the capture is written at the end of the frame, to the file's name under the
    // persistent data folder: a blank 1x1 PNG, reported as it is written.
    public static class ScreenCapture
    {
        private static readonly byte[] Blank = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");
        internal static readonly List<string> Pending = new List<string>();

        public static void CaptureScreenshot(string filename)
        {
            Pending.Add(filename);
        }

        internal static void WritePending()
        {
            foreach (string filename in Pending)
            {
                File.WriteAllBytes(Application.persistentDataPath + filename, Blank);
                EngineLoop.Report("CaptureScreenshot " + filename);
            }
            Pending.Clear();
        }
    }

    // A Java object on the phone: each call is reported as one line and does nothing more.
    public class AndroidJavaObject
    {
        private readonly string _className;

        public AndroidJavaObject(string className, params object[] args)
        {
            _className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            string list = string.Join(", ", args.Select(a => a == null ? "null" : Convert.ToString(a, CultureInfo.InvariantCulture)));
            EngineLoop.Report("AndroidJavaObject " + _className + "." + methodName + "(" + list + ")");
        }
    }
}
