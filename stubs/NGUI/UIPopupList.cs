// Stand-in for NGUI (UIPopupList, EventDelegate, Localization): the language popup's list, change callbacks and current language.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private string _value;

    // A new value raises onChange with current set to this list.
    public string value
    {
        get { return _value; }
        set
        {
            if (_value == value)
            {
                return;
            }
            _value = value;
            UIPopupList previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }
}

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback _callback;

    private EventDelegate(Callback callback)
    {
        _callback = callback;
    }

    public static void Add(List<EventDelegate> list, Callback callback)
    {
        if (!list.Exists(d => d._callback == callback))
        {
            list.Add(new EventDelegate(callback));
        }
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
        {
            d._callback();
        }
    }
}

public static class Localization
{
    // Stands in for the languages of the game's localisation file, which this project does not ship.
    public static string[] knownLanguages = { "English", "Japanese" };
    private static string _language = "English";

    // Only a known language is taken.
    public static string language
    {
        get { return _language; }
        set
        {
            if (System.Array.IndexOf(knownLanguages, value) >= 0)
            {
                _language = value;
            }
        }
    }
}
