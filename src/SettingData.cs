/*
 * Uses the same scheme as PlayerData for two flags. The constructor loads SettingData.json when it
 * exists and otherwise keeps the State defaults; SaveData rewrites the file.
 */
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The player's settings (music and sound on or off), kept in persistentDataPath/SettingData.json.
/// </summary>
public class SettingData : SingletonBase<SettingData>
{
    private class State
    {
        /// <summary>
        /// Both are on unless a save says otherwise, and a save lacking a field keeps that default.
        /// </summary>
        public bool MusicOn = true;
        public bool SoundOn = true;
    }

    private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true };
    /// <summary>
    /// Initialized here so that a missing file leaves the defaults; a loaded file replaces this
    /// object.
    /// </summary>
    private State data = new State();

    public SettingData()
    {
        if (File.Exists(SavePath))
        {
            data = JsonSerializer.Deserialize<State>(File.ReadAllText(SavePath), jsonOptions);
        }
    }

    private static string SavePath
    {
        get { return Path.Combine(Application.persistentDataPath, "SettingData.json"); }
    }

    public void SaveData()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SavePath, JsonSerializer.Serialize(data, jsonOptions));
    }
}
