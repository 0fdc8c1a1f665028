using System;
using UnityEngine;

/// <summary>
/// Typed key-value storage; each Get returns returnDefault when a key is missing.
/// </summary>
public abstract class SaveFile
{
    /// <summary>
    /// Persists pending changes.
    /// </summary>
    public abstract void Save();
    public abstract string GetString(string key, string returnDefault = null);
    public abstract void SetString(string key, string val);
    public abstract int GetInt(string key, int returnDefault = 0);
    public abstract void SetInt(string key, int val);
    public abstract long GetLong(string key, long returnDefault = 0);
    public abstract void SetLong(string key, long val);
    public abstract float GetFloat(string key, float returnDefault = 0);
    public abstract void SetFloat(string key, float val);
    public abstract uint GetUInt(string key, uint returnDefault = 0);
    public abstract void SetUInt(string key, uint val);
    public abstract bool GetBool(string key, bool returnDefault = false);
    public abstract void SetBool(string key, bool val);
    public abstract DateTime GetDateTime(string key, DateTime returnDefault);
    public abstract void SetDateTime(string key, DateTime val);
}
