/*
 * Aims at the player and fires while its turret object's trigger_collider_ctrl reports is_collide.
 * Every 50th physics step it spawns a bullet with an impulse along firepoint's up axis.
 */
using UnityEngine;

public class 炮台控制 : MonoBehaviour
{
    public GameObject player;
    public GameObject turret;
    public GameObject bullet_pre;
    public Transform firepoint;
    public AudioClip gun;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    float angle;
    // Update is called once per frame
    void Update()
    {
        
    }
    float bullet_force = 8;
    float timer;
    void FixedUpdate()
    {
        // Counts even while the player is out of range, so the first shot after entry can come in
        // fewer than 50 steps.
        timer++;
        if (turret.GetComponent<trigger_collider_ctrl>().is_collide==true)
        {
            Vector2 lookdir = player.transform.position - transform.position;
            // Atan2 measures from the +x axis; subtracting 90° points the object's up axis
            // instead. For example, a player straight above gives 90 − 90 = 0.
            angle = (Mathf.Atan2(lookdir.y, lookdir.x)) * Mathf.Rad2Deg - 90f;
            transform.rotation = Quaternion.Euler(Vector3.forward * angle);
            if(timer %50 == 0)
            {
                shoot();
            }
        }
    }

    

    private  void shoot()
    {
        
        GameObject bullet_clone = Instantiate(bullet_pre, firepoint.position, firepoint.rotation);
        bullet_clone.GetComponent<Rigidbody2D>().AddForce(firepoint.up * bullet_force, ForceMode2D.Impulse);
        gameObject.GetComponent<AudioSource>().PlayOneShot(gun);
        // Each clone is removed 2 seconds after it is fired, whether or not it hit anything.
        Destroy(bullet_clone, 2f);
    }
}
