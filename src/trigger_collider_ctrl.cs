using UnityEngine;

/// <summary>
/// Trigger area that reports contact while the player is inside it.
/// </summary>
public class trigger_collider_ctrl : MonoBehaviour
{
    public bool is_collide;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            is_collide = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            is_collide = false;
        }
    }
}
