/*
 * Reads player.json or language.json from Application.persistentDataPath with System.Text.Json.
 * IncludeFields lets it fill the public fields of player_data and language_data, and key names
 * must match case-sensitively, so the key is "HP".
 */
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Reads the saved player and language, JSON files in Application.persistentDataPath.
/// </summary>
public static class save_system
{
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    public static player_data load_player()
    {
        return load<player_data>("player.json");
    }

    public static language_data load_Language()
    {
        return load<language_data>("language.json");
    }

    private static T load<T>(string file)
    {
        // A missing file makes File.ReadAllText throw, and nothing here catches it.
        return JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(Application.persistentDataPath, file)), options);
    }
}
