/// <summary>
/// Saved player: hp, position (x, y) and unlock, read by save_system.load_player.
/// </summary>
[System.Serializable]
public class player_data
{
    public float HP;
    public float[] position;
    public bool unlock;
}
