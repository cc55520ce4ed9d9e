/*
 * Builds a string of the given length from the lowercase letters a to z, drawing each letter
 * independently.
 */
using System;
using System.Text;

public static class StringUtility
{
    public static string GenerateRandomString(int length)
    {
        var sb = new StringBuilder(length);
        var random = new Random();
        var chars = "abcdefghijklmnopqrstuvwxyz";
        
        // A length of 0 returns an empty string; a negative length makes the StringBuilder
        // constructor throw.
        for(int i = 0; i < length; ++i)
        {
            int index = random.Next(chars.Length);
            char charactor = chars[index];

            sb.Append(charactor);
        }
        
        return sb.ToString();
    }
}
