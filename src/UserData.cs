/*
 * A save record with one shared instance: Load reads userdata.json from
 * Application.persistentDataPath as JSON, or starts with defaults (level 1, TurntablePower 1) when
 * no file exists, and Save overwrites that file with the public fields.
 */
using System.IO;
using UnityEngine;

public class UserData
{
    public static UserData instance;

    public float gold;
    public int goldIndex;
    public float _TotalDamage;
    public int _TotalDamageIndex;
    public int level = 1;
    public int prestigeCount;
    public int m_DashboardRewardIndex;
    public bool IsPlayTurntableADS;
    public int TurntablePower = 1;
    public float TurntableDelay;

    private static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "userdata.json"); }
    }

    public int GetPrestigeCount()
    {
        return prestigeCount;
    }

    public static UserData Load()
    {
        return File.Exists(FilePath) ? JsonUtility.FromJson<UserData>(File.ReadAllText(FilePath)) : new UserData();
    }

    public void Save()
    {
        File.WriteAllText(FilePath, JsonUtility.ToJson(this));
    }
}
