/*
 * Holds one integer setting saved under its name plus "_setting". UpdateSetting raises
 * onSettingChanged, while Save and Reload do not. Reload falls back to the current value, so a
 * missing key leaves the setting as it is.
 */
using UnityEngine;

public class GameSetting
{
    public event System.Action onSettingChanged;

    public const string settingKey = "_setting";

    public int setting { get; protected set; }
    protected string _name;

    public GameSetting(SaveFile file, string name, int defaultSetting)
    {
        _name = name;
        setting = file.GetInt(_name + settingKey, defaultSetting);
    }

    public void Save(SaveFile file)
    {
        file.SetInt(_name + settingKey, setting);
    }

    public void UpdateSetting(int newSetting)
    {
        setting = newSetting;
        if (onSettingChanged != null)
            onSettingChanged();
    }

    public void Reload(SaveFile file)
    {
        setting = file.GetInt(_name + settingKey, setting);
    }
}
