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
        return JsonSerializer.Deserialize<player_data>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "player.json")), options);
    }

    public static language_data load_Language()
    {
        return JsonSerializer.Deserialize<language_data>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "language.json")), options);
    }
}
