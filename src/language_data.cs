/// <summary>
/// Saved language ("Chinese", "English" or "Japanese"), read by save_system.load_Language.
/// </summary>
[System.Serializable]
public class language_data
{
    public string language;
}
