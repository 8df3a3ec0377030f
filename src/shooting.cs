using UnityEngine;

/// <summary>
/// Ammunition of the gun arm; the player's magazine pickups add to both counts.
/// </summary>
public class shooting : MonoBehaviour
{
    public float total_ammo;
    public float total_ammo2;
}
