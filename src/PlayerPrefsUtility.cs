/*
 * Typed wrappers over Unity's PlayerPrefs. Each Save overload writes one value under a key. The
 * matching Load overload reads it back, or returns the caller's default when the key is absent.
 * Decimal, DateTime, bool, List and Dictionary values are stored as strings, so a key must be read
 * with the same type that saved it. Lists and dictionaries pass through the private Serialize and
 * Deserialize helpers, which turn them into Base64-encoded DataContract XML.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;

public static class PlayerPrefsUtility
{
    // Methods

    /// <summary>整数型のセーブを行うメソッド</summary>
    public static void Save(string key, int value)
    {
        UnityEngine.PlayerPrefs.SetInt(key, value);
    }

    /// <summary>浮動小数型のセーブを行うメソッド</summary>
    public static void Save(string key, float value)
    {
        UnityEngine.PlayerPrefs.SetFloat(key, value);
    }

    /// <summary>文字列型のセーブを行うメソッド</summary>
    public static void Save(string key, string value)
    {
        UnityEngine.PlayerPrefs.SetString(key, value);
    }

    /// <summary>高精度型数値のセーブを行うメソッド</summary>
    public static void Save(string key, decimal value)
    {
        // Stored as text in the invariant culture's number format, which Load reads back.
        UnityEngine.PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>日時型のセーブを行うメソッド</summary>
    public static void Save(string key, DateTime value)
    {
        // ToBinary packs the ticks and the DateTimeKind into one long, written as decimal text so
        // Load restores both the instant and the kind.
        UnityEngine.PlayerPrefs.SetString(key, value.ToBinary().ToString());
    }

    /// <summary>bool型の保存を行うメソッド</summary>
    public static void Save(string key, bool value)
    {
        // Load treats any non-empty string as true, so true stores the key's own text and false
        // stores an empty string; either way the key exists afterwards.
        if(value == true)
        {
            UnityEngine.PlayerPrefs.SetString(key, key);
        }
        else
        {
            UnityEngine.PlayerPrefs.SetString(key, string.Empty);
        }
    }

    /// <summary>List型のセーブを行うメソッド</summary>
    public static void SaveList<Value>(string key, List<Value> value)
    {
        UnityEngine.PlayerPrefs.SetString(key, Serialize(value));
    }

    /// <summary>Dictionary型のセーブを行うメソッド</summary>
    public static void SaveDict<Key, Value>(string key, Dictionary<Key, Value> value)
    {
        UnityEngine.PlayerPrefs.SetString(key, Serialize(value));
    }

    /// <summary>整数型のロードを行うメソッド</summary>
    public static int Load(string key, int defaultValue)
    {
        // The default applies only when the key is missing, not when the stored value has a
        // different type.
        if (!UnityEngine.PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }

        return UnityEngine.PlayerPrefs.GetInt(key);
    }

    /// <summary>浮動小数型のロードを行うメソッド</summary>
    public static float Load(string key, float defaultValue)
    {
        if (!UnityEngine.PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }

        return UnityEngine.PlayerPrefs.GetFloat(key);
    }

    /// <summary>文字列型のロードを行うメソッド</summary>
    public static string Load(string key, string defaultValue)
    {
        if (!UnityEngine.PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }

        return UnityEngine.PlayerPrefs.GetString(key);
    }

    /// <summary>高精度型数値のロードを行うメソッド</summary>
    public static decimal Load(string key, decimal defaultValue)
    {
        if (!UnityEngine.PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }

        return decimal.Parse(UnityEngine.PlayerPrefs.GetString(key), CultureInfo.InvariantCulture);
    }

    /// <summary>日時型のロードを行うメソッド</summary>
    public static DateTime Load(string key, DateTime defaultValue)
    {
        if (!UnityEngine.PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }

        // Convert.ToInt64 parses the decimal text written by Save, and FromBinary rebuilds the
        // ticks and the kind from it.
        return DateTime.FromBinary(Convert.ToInt64(UnityEngine.PlayerPrefs.GetString(key)));
    }

    /// <summary>bool型の値をロードを行うメソッド</summary>
    public static bool Load(string key, bool defaultValue)
    {
        if (!UnityEngine.PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }

        return !UnityEngine.PlayerPrefs.GetString(key).IsNullOrEmpty();
    }

    /// <summary>List型のロードを行うメソッド</summary>
    public static List<Value> LoadList<Value>(string key)
    {
        // A missing key yields a new empty list rather than null; LoadDict below does the same for
        // dictionaries.
        if (!UnityEngine.PlayerPrefs.HasKey(key))
        {
            return new List<Value>();
        }

        return Deserialize<List<Value>>(UnityEngine.PlayerPrefs.GetString(key));
    }

    /// <summary>Dictionary型のロードを行うメソッド</summary>
    public static Dictionary<Key, Value> LoadDict<Key, Value>(string key)
    {
        if (!UnityEngine.PlayerPrefs.HasKey(key))
        {
            return new Dictionary<Key, Value>();
        }

        return Deserialize<Dictionary<Key, Value>>(UnityEngine.PlayerPrefs.GetString(key));
    }

    /// <summary>シリアライズを行うメソッド</summary>
    static string Serialize<ObjectType>(ObjectType obj)
    {
        // The serializer is built for the declared generic type, so Deserialize must be called
        // with that same type to read the data back.
        var serializer = new DataContractSerializer(typeof(ObjectType));
        var ms = new MemoryStream();

        // シリアライズする
        serializer.WriteObject(ms, obj);

        // Base64 turns the XML bytes into text that SetString can store.
        return Convert.ToBase64String(ms.ToArray());
    }

    /// <summary>デシリアライズを行うメソッド</summary>
    static ObjectType Deserialize<ObjectType>(string str)
    {
        var serializer = new DataContractSerializer(typeof(ObjectType));
        // Reverses the Base64 step of Serialize; a string that isn't valid Base64 makes
        // FromBase64String throw a FormatException.
        var ms = new MemoryStream(Convert.FromBase64String(str));

        // デシリアライズする
        return (ObjectType)serializer.ReadObject(ms);
    }
}
