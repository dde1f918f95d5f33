// IPersist / PlayerPrefsPersist: small saved settings, kept in PlayerPrefs.
using UnityEngine;

public interface IPersist
{
    bool GetBool(string key, bool defaultValue);
    void SetBool(string key, bool value);
}

public class PlayerPrefsPersist : IPersist
{
    public bool GetBool(string key, bool defaultValue)
    {
        // Stored as the int 1 or 0; any nonzero int reads back as true.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
    }

    public void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        // Save writes to disk at once rather than waiting for the application to quit.
        PlayerPrefs.Save();
    }
}
