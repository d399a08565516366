using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// PlayerPrefs with a check: each value is stored plainly under its key, and under key + "_check"
/// an MD5 of its type, the private key, a salt from keys and the value. A value whose check is
/// missing or does not match reads as missing, so edited or foreign values give the default.
/// SetPrivatKey and keys must be set before the first read or write.
/// </summary>
public static class EncryptedPlayerPrefs
{
    const string CHECK_SUFFIX = "_check";
    const string TYPE_INT = "int";
    const string TYPE_FLOAT = "float";
    const string TYPE_STRING = "string";

    static string _privateKey = "";

    /// <summary>
    /// Salts; the one used for a key is picked by a hash of the key string.
    /// </summary>
    public static string[] keys = new string[0];

    public static string SetPrivatKey
    {
        set { _privateKey = value; }
    }

    /// <summary>
    /// True when the key holds a value of any type whose check matches.
    /// </summary>
    public static bool HasKey(string key)
    {
        if (!PlayerPrefs.HasKey(key) || !PlayerPrefs.HasKey(key + CHECK_SUFFIX))
            return false;

        return IsValid(key, TYPE_INT, FormatInt(PlayerPrefs.GetInt(key)))
            || IsValid(key, TYPE_FLOAT, FormatFloat(PlayerPrefs.GetFloat(key)))
            || IsValid(key, TYPE_STRING, PlayerPrefs.GetString(key));
    }

    public static int GetInt(string key)
    {
        return GetInt(key, 0);
    }

    public static int GetInt(string key, int defaultValue)
    {
        if (!PlayerPrefs.HasKey(key))
            return defaultValue;

        int value = PlayerPrefs.GetInt(key);
        return IsValid(key, TYPE_INT, FormatInt(value)) ? value : defaultValue;
    }

    public static float GetFloat(string key)
    {
        if (!PlayerPrefs.HasKey(key))
            return 0f;

        float value = PlayerPrefs.GetFloat(key);
        return IsValid(key, TYPE_FLOAT, FormatFloat(value)) ? value : 0f;
    }

    public static string GetString(string key)
    {
        if (!PlayerPrefs.HasKey(key))
            return "";

        string value = PlayerPrefs.GetString(key);
        return IsValid(key, TYPE_STRING, value) ? value : "";
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.SetString(key + CHECK_SUFFIX, MakeCheck(key, TYPE_INT, FormatInt(value)));
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
        PlayerPrefs.SetString(key + CHECK_SUFFIX, MakeCheck(key, TYPE_FLOAT, FormatFloat(value)));
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.SetString(key + CHECK_SUFFIX, MakeCheck(key, TYPE_STRING, value));
    }

    static bool IsValid(string key, string type, string value)
    {
        if (!PlayerPrefs.HasKey(key + CHECK_SUFFIX))
            return false;

        return PlayerPrefs.GetString(key + CHECK_SUFFIX) == MakeCheck(key, type, value);
    }

    static string MakeCheck(string key, string type, string value)
    {
        string text = type + _privateKey + GetSalt(key) + value;

        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
            StringBuilder result = new StringBuilder(hash.Length * 2);
            for (int i = 0; i < hash.Length; i++)
                result.Append(hash[i].ToString("x2"));
            return result.ToString();
        }
    }

    /// <summary>
    /// string.GetHashCode differs between runs, so the index comes from a hash of our own. No
    /// UnityEngine.Random here: saving must not move the game's random sequence.
    /// </summary>
    static string GetSalt(string key)
    {
        if (keys == null || keys.Length == 0)
            return "";

        uint hash = 17;
        for (int i = 0; i < key.Length; i++)
            hash = unchecked(hash * 31 + key[i]);

        return keys[hash % (uint)keys.Length];
    }

    static string FormatInt(int value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    static string FormatFloat(float value)
    {
        return value.ToString("R", CultureInfo.InvariantCulture);
    }
}
