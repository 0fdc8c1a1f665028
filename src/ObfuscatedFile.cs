using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// SaveFile holding values under hashed keys, with ints XORed against stored masks and every value
/// checked against a stored hash.
/// </summary>
public class ObfuscatedFile : SaveFile
{
    // Struct for bit-level union on a long
    [StructLayout(LayoutKind.Explicit)]
    private struct IntLongUnion
    {
        /// <summary>
        /// On little-endian platforms i0 holds the low 32 bits and i1 the high 32 bits.
        /// </summary>
        [FieldOffset(0)] public long l;
        [FieldOffset(0)] public int i0;
        [FieldOffset(4)] public int i1;
    }

    // Struct for bit-level union on an int and float (supporting obfuscated float storage)
    [StructLayout(LayoutKind.Explicit)]
    private struct IntUnion
    {
        [FieldOffset(0)] public int i;
        [FieldOffset(0)] public float f;
        [FieldOffset(0)] public uint u;
    }
    
    // Version number
    public int versionNumber;

    // Objects to store the data in as we load it and as we go to save it. We want to store these serparately so we can be careful
    // about not saving stuff that turned out to be corrupted, and to be able to look up values that we have already loaded without
    // having to read the file again.
    protected string _filePath;
    /// <summary>
    /// Saves are written to this file first and then moved over the real one.
    /// </summary>
    protected string _tempPath;
    protected bool _dirty;
    /// <summary>
    /// The _loaded dictionaries cache plain values as read or set; the other three mirror the
    /// file's contents.
    /// </summary>
    protected Dictionary<string, int> _loadedInts;
    protected Dictionary<string, long> _loadedLongs;
    protected Dictionary<string, string> _loadedStrings;
    protected Dictionary<string, int> _intValues;
    protected Dictionary<string, string> _stringValues;
    protected Dictionary<string, string> _hashValues;

    public ObfuscatedFile(string name)
    {
        _loadedInts = new Dictionary<string, int>();
        _loadedLongs = new Dictionary<string, long>();
        _loadedStrings = new Dictionary<string, string>();

        // Get file path
        _filePath = Application.persistentDataPath + "/" + GRHash.GetHash(name) + ".txt";
        _tempPath = Application.persistentDataPath + "/" + GRHash.GetHash(name + "_temp") + ".txt";

        // See if file exists
        var fileInfo = new FileInfo(_filePath);
        // With no file every dictionary starts empty and all Gets return their defaults.
        if (fileInfo.Exists == false)
        {
            // File doesn't exist yet, stuff our dicts
            _intValues = new Dictionary<string, int>();
            _stringValues = new Dictionary<string, string>();
            _hashValues = new Dictionary<string, string>();
            return;
        }

        // Load data
        using (BinaryReader fStream = new BinaryReader(new FileStream(_filePath, FileMode.Open, FileAccess.Read)))
        {
            // Read data
            fStream.ReadInt32();    // Just reads an int
            fStream.ReadInt64();    // Just reads a long
            int intCount = fStream.ReadInt32();
            _intValues = new Dictionary<string, int>(intCount);
            for (int i = 0; i < intCount; ++i)
            {
                // Dictionary.Add throws if the file holds a duplicate key.
                _intValues.Add(fStream.ReadString(), fStream.ReadInt32());
            }
            int stringCount = fStream.ReadInt32();
            _stringValues = new Dictionary<string, string>(stringCount);
            for (int i = 0; i < stringCount; ++i)
            {
                _stringValues.Add(fStream.ReadString(), fStream.ReadString());
            }
            int hashCount = fStream.ReadInt32();
            _hashValues = new Dictionary<string, string>(hashCount);
            for (int i = 0; i < hashCount; ++i)
            {
                _hashValues.Add(fStream.ReadString(), fStream.ReadString());
            }
            fStream.Close();
        }
    }

    // Save the file
    public override void Save()
    {
        // If data hasn't changed we don't need to do anything
        if (_dirty == false)
        {
            return;
        }
        // Open a stream to write to
        using (BinaryWriter fStream = new BinaryWriter(new FileStream(_tempPath, FileMode.Create, FileAccess.Write)))
        {
            // Write out our header info
            fStream.Write(versionNumber);
            // Writes the save time as ticks, in the header slot the constructor skips.
            fStream.Write(DateTime.UtcNow.Ticks);

            // Write out our int data
            fStream.Write(_intValues.Count);
            foreach (KeyValuePair<string, int> pair in _intValues)
            {
                fStream.Write(pair.Key);
                fStream.Write(pair.Value);
            }

            // Write out our string data
            fStream.Write(_stringValues.Count);
            foreach (KeyValuePair<string, string> pair in _stringValues)
            {
                fStream.Write(pair.Key);
                fStream.Write(pair.Value);
            }

            // And the hashes
            fStream.Write(_hashValues.Count);
            foreach (KeyValuePair<string, string> pair in _hashValues)
            {
                fStream.Write(pair.Key);
                fStream.Write(pair.Value);
            }

            // Close our stream
            fStream.Close();
        }
        var tempInfo = new FileInfo(_tempPath);
        if (tempInfo.Exists == true)
        {
            // Move our temp save over it in one step, so a save file is always there
            tempInfo.MoveTo(_filePath, true);
        }
        // Cleared once written, so a write that throws is tried again at the next Save.
        _dirty = false;
    }

    public override string GetString(string key, string returnDefault = null)
    {
        if (_loadedStrings.ContainsKey(key) == true)
        {
            return _loadedStrings[key];
        }
        string loadedValue = GetStringValue(key, returnDefault);
        // A value equal to the default skips the hash check, since the caller gets the same result
        // either way.
        if (loadedValue != returnDefault)
        {
            // Let's see if this key was saved with an up-to-date hash
            if (CheckHashValue(key, loadedValue) == false)
            {
                // Loaded value didn't match hash, revert back to default
                loadedValue = returnDefault;
            }
        }
        // The result is cached, so the hash is checked only on the first read of each key.
        _loadedStrings.Add(key, loadedValue);
        return loadedValue;
    }

    public override void SetString(string key, string val)
    {
        bool exists = _loadedStrings.ContainsKey(key);
        if (exists == true)
        {
            // Equal values return early and do not mark the file dirty.
            if (_loadedStrings[key] == val)
            {
                // No change, return
                return;
            }
        }

        // Set value
        SetStringValue(key, val);
        // Set hash
        SetHashValue(key, val);
        if (exists == true)
        {
            _loadedStrings[key] = val;
        }
        else
        {
            _loadedStrings.Add(key, val);
        }
    }

    /// <summary>
    /// Hash failure falls back to the default, so edited values revert instead of loading.
    /// </summary>
    public override int GetInt(string key, int returnDefault = 0)
    {
        if (_loadedInts.ContainsKey(key) == true)
        {
            return _loadedInts[key];
        }
        int loadedValue = GetIntValue(key, returnDefault);
        if (loadedValue != returnDefault)
        {
            // Let's see if this key was saved with an up-to-date hash
            if (CheckHashValue(key, loadedValue.ToString()) == false)
            {
                // Loaded value didn't match hash, revert back to default
                loadedValue = returnDefault;
            }
        }
        _loadedInts.Add(key, loadedValue);
        return loadedValue;
    }

    public override void SetInt(string key, int val)
    {
        bool exists = _loadedInts.ContainsKey(key);
        if (exists == true)
        {
            if (_loadedInts[key] == val)
            {
                // No change, return
                return;
            }
        }

        // Set value
        SetIntValue(key, val);
        // Set hash
        SetHashValue(key, val.ToString());
        if (exists == true)
        {
            _loadedInts[key] = val;
        } else
        {
            _loadedInts.Add(key, val);
        }
    }

    public override long GetLong(string key, long returnDefault = 0)
    {
        if (_loadedLongs.ContainsKey(key) == true)
        {
            return _loadedLongs[key];
        }

        // Use the bitwise union struct to split a long into two ints
        IntLongUnion un;
        un = new IntLongUnion();
        un.l = returnDefault;
        // Each half falls back to the matching half of the default, so a missing half keeps that
        // part of the default.
        un.i0 = GetIntValue(key + "_i0", un.i0);
        un.i1 = GetIntValue(key + "_i1", un.i1);

        long loadedValue = un.l;
        if (loadedValue != returnDefault)
        {
            // Let's see if this key was saved with an up-to-date hash
            if (CheckHashValue(key, loadedValue.ToString()) == false)
            {
                // Loaded value didn't match hash, revert back to default
                loadedValue = returnDefault;
            }
        }
        _loadedLongs.Add(key, loadedValue);
        return loadedValue;
    }

    public override void SetLong(string key, long val)
    {
        bool exists = _loadedLongs.ContainsKey(key);
        if (exists == true)
        {
            if (_loadedLongs[key] == val)
            {
                // No change, return
                return;
            }
        }

        // Use the bitwise union struct to split a long into two ints
        IntLongUnion un;
        un = new IntLongUnion();
        un.l = val;
        SetIntValue(key + "_i0", un.i0);    // Set the split-up ints
        SetIntValue(key + "_i1", un.i1);
        SetHashValue(key, val.ToString());  // Set the hash
        if (exists == true)
        {
            _loadedLongs[key] = val;
        }
        else
        {
            _loadedLongs.Add(key, val);
        }
    }

    public override float GetFloat(string key, float returnDefault = 0)
    {
        // Use the bitwise union struct to convert
        IntUnion un;
        un = new IntUnion();
        un.f = returnDefault;
        un.i = GetInt(key, un.i);
        return un.f;
    }

    public override void SetFloat(string key, float val)
    {
        // Use the bitwise union struct to convert
        IntUnion un;
        un = new IntUnion();
        un.f = val;
        SetInt(key, un.i);
    }

    public override uint GetUInt(string key, uint returnDefault = 0)
    {
        // Use the bitwise union struct to convert
        IntUnion un;
        un = new IntUnion();
        un.u = returnDefault;
        un.i = GetInt(key, un.i);
        return un.u;
    }

    public override void SetUInt(string key, uint val)
    {
        // Use the bitwise union struct to convert
        IntUnion un;
        un = new IntUnion();
        un.u = val;
        SetInt(key, un.i);
    }

    public override bool GetBool(string key, bool returnDefault = false)
    {
        // Only a stored 1 reads as true.
        return GetInt(key, returnDefault?1:0) == 1;
    }

    public override void SetBool(string key, bool val)
    {
        SetInt(key, val?1:0);
    }

    public override DateTime GetDateTime(string key, DateTime returnDefault)
    {
        long tickNum = GetLong(key, 0);
        // A stored tick count of zero is treated as missing.
        if (tickNum == 0)
        {
            return returnDefault;
        }
        return new DateTime(tickNum);
    }

    public override void SetDateTime(string key, DateTime val)
    {
        SetLong(key, val.Ticks);
    }

    // Retrieve an int using the current save storage scheme
    protected int GetIntValue(string key, int returnDefault)
    {
        // We use the encoded key since it doesn't matter which is storing the data, just that it's not showing the actual value
        string encodedKey = GRHash.GetHash(key);
        if (_intValues.ContainsKey(encodedKey) == false)
        {
            return returnDefault;
        }

        // We also use the memory scrambling suite which requires us to have two values 
        string encodedMaskKey = GRHash.GetHash(key + "_zK");
        if (_intValues.ContainsKey(encodedMaskKey) == false)
        {
            return returnDefault;
        }

        int val = _intValues[encodedKey];
        int mask = _intValues[encodedMaskKey];

        return val ^ mask;
    }

    // Set an int using the current save storage scheme
    protected void SetIntValue(string key, int val)
    {
        string encodedKey = GRHash.GetHash(key);
        string encodedMaskKey = GRHash.GetHash(key + "_zK");

        // A new mask on every write, so the same value is stored differently each save.
        int mask = UnityEngine.Random.Range(0, 99999999);
        int encodedVal = val ^ mask;

        if (_intValues.ContainsKey(encodedKey) == true)
        {
            _intValues[encodedKey] = encodedVal;
        }
        else
        {
            _intValues.Add(encodedKey, encodedVal);
        }
        if (_intValues.ContainsKey(encodedMaskKey) == true)
        {
            _intValues[encodedMaskKey] = mask;
        }
        else
        {
            _intValues.Add(encodedMaskKey, mask);
        }
        // Hash writes do not set _dirty themselves; every caller also writes a value, which does.
        _dirty = true;
    }

    // Retrieve a string using the current save storage scheme
    protected string GetStringValue(string key, string returnDefault)
    {
        // We use the encoded key since it doesn't matter which is storing the data, just that it's not showing the actual value
        string encodedKey = GRHash.GetHash(key);
        if (_stringValues.ContainsKey(encodedKey) == false)
        {
            return returnDefault;
        }
        return _stringValues[encodedKey];
    }

    // Set a string using the current save storage scheme
    protected void SetStringValue(string key, string val)
    {
        string encodedKey = GRHash.GetHash(key);
        if (_stringValues.ContainsKey(encodedKey) == true)
        {
            _stringValues[encodedKey] = val;
        }
        else
        {
            _stringValues.Add(encodedKey, val);
        }
        _dirty = true;
    }

    // Set a hash for a value
    // We can compare the hash against the save value as we load it to be certain it hasn't been changed
    protected void SetHashValue(string key, string val)
    {
        // Convert key into something more secure
        string encodedKey = GRHash.GetHash(key + "_deez");
        if (_hashValues.ContainsKey(encodedKey) == true)
        {
            _hashValues[encodedKey] = GRHash.GetHash(val + "_hashington");
        }
        else
        {
            _hashValues.Add(encodedKey, GRHash.GetHash(val + "_hashington"));
        }
    }

    // Using the current hash, check if a loaded value is valid
    protected bool CheckHashValue(string key, string val)
    {
        string encodedKey = GRHash.GetHash(key + "_deez");
        if (_hashValues.ContainsKey(encodedKey) == false)
        {
            // A value with no stored hash fails the check.
            return false;
        }
        // Encode and compare against the hash stored in the file
        if (GRHash.GetHash(val + "_hashington") != _hashValues[encodedKey])
        {
            return false;
        }
        return true;
    }
}
