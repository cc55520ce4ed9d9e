/*
 * Random draws. DetectFromPercent turns a percentage into a yes/no result using integer ranges
 * scaled by its decimal places. DetermineFromDict picks a key with chance proportional to its
 * weight. The int overloads forward to the float ones.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ProbabilityCalclator
{
    public static bool DetectFromPercent(int percent)
    {
        return DetectFromPercent((float)percent);
    }

    public static bool DetectFromPercent(float percent)
    {
        int digitNum = 0;
        // For 12.5 the text has one decimal, so the ranges are 1000 and 125, and Range(0, 1000)
        // excludes 1000; 30 has no dot, giving 100 and 30.
        if(percent.ToString().IndexOf(".") >= digitNum + 1)
        {
            digitNum = percent.ToString().Split(".")[1].Length;
        }

        int digitPow = (int)Mathf.Pow(10, digitNum);

        int totalNum = 100 * digitPow;
        int value = (int)(digitPow * percent);

        return Random.Range(0, totalNum) < value;
    }

    public static T DetermineFromDict<T>(Dictionary<T, int> targetDict)
    {
        var converted = new Dictionary<T, float>();
        foreach(var pair in targetDict)
        {
            converted.Add(pair.Key, pair.Value);
        }

        return DetermineFromDict(converted);
    }

    public static T DetermineFromDict<T>(Dictionary<T, float> targetDict)
    {
        float value = 0.0f;
        foreach(var pointValue in targetDict.Values)
        {
            value += pointValue;
        }

        // With weights A:1 and B:3, a point of 2.5 becomes 1.5 after A and -1.5 after B, so B
        // wins; a point equal to the sum reaches the fallback.
        float point = Random.Range(0.0f, value);
        foreach(var pair in targetDict)
        {
            point -= pair.Value;

            if(point < 0.0f)
            {
                return pair.Key;
            }
        }

        Debug.LogError("抽選ができませんでした");

        return new List<T>(targetDict.Keys)[0];
    }
}
