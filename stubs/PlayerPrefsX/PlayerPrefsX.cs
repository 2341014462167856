// Replacement of PlayerPrefsX (the ArrayPrefs2 helper): booleans kept in PlayerPrefs.
using UnityEngine;

public static class PlayerPrefsX
{
    // Stored as the int 1 or 0.
    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
