using UnityEngine;

/// <summary>
/// Trigger area that reports once the player has entered it.
/// </summary>
public class trigger_collider_red : MonoBehaviour
{
    public bool triggered;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            triggered = true;
        }
    }
}
