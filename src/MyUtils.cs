using UnityEngine;

public class MyUtils : MonoBehaviour
{
    //Utility for Int
    //used to set int value from the saved key
    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
    //used to retreive  the saved value from key
    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }


    //Utility for string
    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }


    //Utility for bool
    public static void SetBool(string key, bool value)
    {
        
        if (value)
        {
            PlayerPrefs.SetInt(key, 1);
        }
        else
        {
            PlayerPrefs.SetInt(key, 0);
        }
    }
    public static bool GetBool(string key)
    {
        int value = PlayerPrefs.GetInt(key);
        if (value == 1)
        {
           return true;
        }
        else
        {
            return false;
        }
    }
}
