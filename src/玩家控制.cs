/*
 * Controls a side-view player that walks, jumps and faces the mouse. While the right button is
 * held it stands in a knife stance, and a left click there launches a fast dash toward the cursor.
 * Start takes hp, position and unlock from fixed values in listed scenes, or from
 * save_system.load_player otherwise. Update reads input and picks animations. FixedUpdate applies
 * downward force, movement, facing and the hit and dash timers, and spawns a 死亡ctrl carrying 死法
 * once hp reaches zero. Trigger and collision handlers deal damage by tag and start an 80-step hit
 * cooldown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class 玩家控制 : MonoBehaviour
{
    public Rigidbody2D rb;
    /// <summary>
    /// Overwritten with the active scene name on every frame.
    /// </summary>
    public string level;
    float speed = 3;
    public float hp = 5;
    public Vector2 scale;
    public Camera cam;
    public GameObject upperbody1;
    public GameObject upperbody2;
    public GameObject knife_light;
    public GameObject charge_from;
    public GameObject gun_arm;
    public AudioClip cut;
    public AudioClip pick_up;
    public AudioClip moan;
    public GameObject blood;
    public GameObject blood_pos;
    /// <summary>
    /// Set by the damage handlers and copied into the spawned 死亡ctrl. It must match one of that
    /// class's strings for a death scene to load.
    /// </summary>
    public string 死法;
    /// <summary>
    /// Counts physics steps while is_hit is set. At 80 (1.6 s at a 0.02 s step) the player can be
    /// hit again.
    /// </summary>
    private float invincible_timer;
    private bool is_hit;
    public GameObject death;
    public GameObject death2;
    public bool unlock;
    private bool is_knife;
    private float move_hori;
    private Vector2 mousePos;
    public  Animator animator;
    public string current_state;
    private string player_idle = "idle_anim";
    private string player_run = "walk_anim";
    private string player_run2 = "walk_back_anim";
    private string player_jump = "jump_anim";
    private string player_knife = "拔刀_anim";
    private bool is_jump;
    private CircleCollider2D collider;
    private bool is_stopped;
    public float charge_timer;
    private bool is_charged;

    // Start is called before the first frame update
    void Start()
    {
        collider=GetComponent<CircleCollider2D>();
        scale = transform.localScale;
        upperbody2.SetActive(false);
        knife_light.SetActive(false);
        // The "room" scene resets hp, position and unlock. The listed scenes reset only hp and
        // position and keep unlock. Every other scene restores all three from the save.
        if (SceneManager.GetActiveScene().name == "room")
        {
            hp = 5;
            transform.position = new Vector2(-45, 0.8f);
            unlock = false;
          
        }
        else if (SceneManager.GetActiveScene().name == "异界1" || SceneManager.GetActiveScene().name == "异界正常化" || SceneManager.GetActiveScene().name == "lab2" ||
            SceneManager.GetActiveScene().name == "lab5" || SceneManager.GetActiveScene().name == "lab7" || SceneManager.GetActiveScene().name == "void1" ||
            SceneManager.GetActiveScene().name == "final")
        {
             hp = 5;
             transform.position = new Vector2(-5, 0.5f);
        }
        else
        {
            player_data save_data = save_system.load_player();
            hp = save_data.HP;
            // The saved position array holds x at index 0 and y at index 1.
            transform.position = new Vector2(save_data.position[0], save_data.position[1]);

            unlock = save_data.unlock;
        }
        

    }
    private void ChangeAnimationState(string new_state)
    {
        if (current_state == new_state) { return; }
        animator.Play(new_state);
        current_state = new_state;
    }


    void Update()
    {
        level = SceneManager.GetActiveScene().name;
        if(Input.GetMouseButtonDown(1)&& is_jump == false)
        {
            ChangeAnimationState(player_knife);
        }
        if (Input.GetMouseButton(1) && is_hit==false )
        {
            is_knife = true;
            // Clears horizontal speed once per stance entry. is_stopped keeps this from firing
            // every frame, which would cancel the dash velocity set below.
            if(is_stopped==false&&is_jump == false)
            {
                rb.velocity = new Vector2(0, rb.velocity.y);
                is_stopped = true;
            }
            
            upperbody1.SetActive(false);
            upperbody2.SetActive(true);
            // is_charged blocks another dash until charge_timer reaches 130 in FixedUpdate.
            if(Input.GetMouseButtonDown(0)&&is_charged ==false)
            {
                gameObject.GetComponent<AudioSource>().PlayOneShot(cut);
                // mousePos still holds the value from the previous frame at this point, because it
                // is refreshed further down in Update.
                Vector2 lookDir = new Vector2(mousePos.x - charge_from.transform.position.x, mousePos.y - charge_from.transform.position.y);
                // Normalizing makes the dash speed 100 whatever the cursor distance. FixedUpdate
                // zeroes it at charge step 6.
                rb.velocity = lookDir.normalized * 100;
                is_charged = true;
            }
        }
        else
        {
            is_knife = false;
            is_stopped = false;
            upperbody1.SetActive(true);
            upperbody2.SetActive(false);
        }
        // Any nonzero vertical speed counts as airborne, including the dash velocity.
        if(rb.velocity.y!= 0)
        {
            is_jump = true;
            ChangeAnimationState(player_jump);
        }
        if(rb.velocity.y==0 &&is_knife == false)
        {
            is_jump = false;
            






            // && binds tighter than ||, so this reads as (moving, facing right, moving left) or
            // (facing left, moving right): moving against the facing plays the backward walk.
            if (move_hori != 0 && transform.localScale.x > 0 && move_hori < 0 || transform.localScale.x < 0 && move_hori > 0)
            {
                ChangeAnimationState(player_run2);
            }

            // Only a zero input reaches the idle branch, so the backward-walk state set just above
            // is not overwritten on the same frame.
            if (move_hori != 0 && transform.localScale.x < 0 && move_hori < 0 || transform.localScale.x > 0 && move_hori > 0)
            {
                ChangeAnimationState(player_run);
            }
            else if (move_hori == 0)
            {
                ChangeAnimationState(player_idle);
            }
        }
        if(rb.velocity.y == 0 && is_knife==true)
        {
            ChangeAnimationState(player_knife);
        }

        
        // Horizontal input is frozen in the stance; FixedUpdate also stops setting horizontal
        // speed then.
        if(is_knife == false)
        {
            move_hori = Input.GetAxisRaw("Horizontal");
        }
        
        
        // World-space cursor position, read by FixedUpdate for facing and by the next frame's
        // dash.
        mousePos = cam.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetKeyDown(KeyCode.Space)||Input.GetKeyDown(KeyCode.W))
        {
            // Requires timeScale exactly 1, so jumps are ignored while a conversation holds time
            // at 0.
            if (is_jump == false && is_knife == false&&Time.timeScale==1)
            {
                // A one-off Force-mode push, so the launch speed depends on mass and timestep. For
                // example, mass 1 at 0.02 s gives 800 × 0.02 = 16 units/s.
                rb.AddForce(transform.up * 800);
                ChangeAnimationState(player_jump);
                is_jump = true;
            }
            
        }
        // A key press lasts one frame, so P is read here in Update; it does nothing while time is paused.
        if(Input.GetKeyDown(KeyCode.P)&&Time.timeScale==1)
        {
            // Reloads the current scene by name, which runs Start again with that scene's rules.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "弹夹")
        {
            // Adds ammo to the shooting component on gun_arm: 14 to total_ammo and 2 to
            // total_ammo2.
            gun_arm.GetComponent<shooting>().total_ammo += 14f;
            gun_arm.GetComponent<shooting>().total_ammo2 += 2f;
            gameObject.GetComponent<AudioSource>().PlayOneShot(pick_up);
        }
        if (collision.gameObject.tag == "血包")
        {
            // Heals 1 only when hp is below 5.
            if(hp<5)
            hp++;
            gameObject.GetComponent<AudioSource>().PlayOneShot(pick_up);
        }
    }
  

    void FixedUpdate()
    {
        if(is_hit==true)
        {
            invincible_timer++;
           
        }
        if(invincible_timer==80)

        {
            is_hit = false;
            invincible_timer = 0;
        }
        if(is_charged==true)
        {
            charge_timer++;
        }
        // A dash shows knife_light at step 1, stops the body at step 6, and frees the next dash at
        // step 130.
        if(charge_timer==1)
        {
            knife_light.SetActive(true);
        }
        if(charge_timer==6)
        {
            rb.velocity = new Vector2(0, 0);
            knife_light.SetActive(false);
        }
        if(charge_timer==130)
        {
            is_charged = false;
            charge_timer= 0;
        }
        // Adds extra downward force: 30 normally, 20 in the knife stance, so aiming slows the
        // fall.
        if (is_knife == false)
            {
                
                rb.AddForce(transform.up *-30) ;
            }
        else if(is_knife == true)
        {
            
            rb.AddForce(transform.up * -20);
        }
        
        


        if (is_knife == false)
        {
            // For example, 3 × 1 × 0.02 × 80 = 4.8 units/s at a 0.02 s step.
            rb.velocity = new Vector2(speed * move_hori * Time.fixedDeltaTime * 80, rb.velocity.y);
        }
        Vector3 _scale = transform.localScale;
        // Facing follows the mouse, not the movement. When x values are equal, the last facing is
        // kept.
        if (transform.position.x > mousePos.x)
        {
            _scale.x = -scale.x;
        }

        if (transform.position.x < mousePos.x)
        {
            _scale.x = scale.x;
        }
        transform.localScale= _scale;
        // Deactivating the object stops further FixedUpdate calls, so only one death object is
        // spawned. 蜘蛛怪物 and 大嘴怪 use the death2 prefab.
        if (hp<=0)
        {
            if (死法 == "蜘蛛怪物" || 死法 == "大嘴怪")
            {
                GameObject death_clone = Instantiate(death2, transform.position, Quaternion.identity);
                死亡ctrl scriptcontrol = death_clone.GetComponent<死亡ctrl>();
                scriptcontrol.death = 死法;
                gameObject.SetActive(false);
            }
            else
            {
                GameObject death_clone = Instantiate(death, transform.position, Quaternion.identity);
                死亡ctrl scriptcontrol = death_clone.GetComponent<死亡ctrl>();
                scriptcontrol.death = 死法;

                
                gameObject.SetActive(false);
            }

        }
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        // The first matching tag sets is_hit, and every branch checks it, so one trigger entry
        // causes at most one hit.
        if (collision.gameObject.tag== "monster1"&&is_hit == false)
        {
            死法 = "咬";
            gameObject.GetComponent<AudioSource>().PlayOneShot(moan);
            hp--;
            is_hit = true;
            Instantiate(blood, blood_pos.transform.position, Quaternion.identity);
        }
        if (collision.gameObject.tag == "monster2"&&is_hit==false)
        {
            死法 = "倒吊";
            // 倒吊 costs 2 hp; 蜘蛛怪物 below costs 1.5, so hp can become fractional.
            hp-=2;
            gameObject.GetComponent<AudioSource>().PlayOneShot(moan);
            is_hit = true;
            Instantiate(blood, blood_pos.transform.position, Quaternion.identity);
        }
        if (collision.gameObject.tag == "monster1weapon" && is_hit == false)
        {
            死法 = "枪";
            gameObject.GetComponent<AudioSource>().PlayOneShot(moan);
            hp--;
            is_hit = true;
            Instantiate(blood, blood_pos.transform.position, Quaternion.identity);
        }
        if (collision.gameObject.tag == "蘑菇怪物" && is_hit == false)
        {
            死法 = "蘑菇";
            gameObject.GetComponent<AudioSource>().PlayOneShot(moan);
            hp--;
            
            is_hit = true;
            Instantiate(blood, blood_pos.transform.position, Quaternion.identity);
        }
        if (collision.gameObject.tag == "蘑菇boss" && is_hit == false)
        {
            死法 = "蘑菇boss";
            gameObject.GetComponent<AudioSource>().PlayOneShot(moan);
            hp--;

            is_hit = true;
            Instantiate(blood, blood_pos.transform.position, Quaternion.identity);
        }
        if (collision.gameObject.tag == "蜘蛛怪物" && is_hit == false)
        {
            死法 = "蜘蛛怪物";
            gameObject.GetComponent<AudioSource>().PlayOneShot(moan);
            hp-=1.5f;
            is_hit = true;
            Instantiate(blood, blood_pos.transform.position, Quaternion.identity);
        }
        if (collision.gameObject.tag == "大嘴怪" && is_hit == false)
        {
            死法 = "大嘴怪";
            gameObject.GetComponent<AudioSource>().PlayOneShot(moan);
            hp--;

            is_hit = true;
            Instantiate(blood, blood_pos.transform.position, Quaternion.identity);
        }
        if (collision.gameObject.tag == "boss2" && is_hit == false)
        {
            死法 = "boss2";
            gameObject.GetComponent<AudioSource>().PlayOneShot(moan);
            hp--;

            is_hit = true;
            Instantiate(blood, blood_pos.transform.position, Quaternion.identity);
        }
        if (collision.gameObject.tag == "dog monster" && is_hit == false)
        {
            死法 = "dog monster";
            gameObject.GetComponent<AudioSource>().PlayOneShot(moan);
            hp--;

            is_hit = true;
            Instantiate(blood, blood_pos.transform.position, Quaternion.identity);
        }
        if (collision.gameObject.tag == "zombie" && is_hit == false)
        {
            死法 = "zombie";
            gameObject.GetComponent<AudioSource>().PlayOneShot(moan);
            hp--;

            is_hit = true;
            Instantiate(blood, blood_pos.transform.position, Quaternion.identity);
        }
        if (collision.gameObject.tag == "boss3" && is_hit == false)
        {
            死法 = "boss3";
            gameObject.GetComponent<AudioSource>().PlayOneShot(moan);
            hp--;

            is_hit = true;
            Instantiate(blood, blood_pos.transform.position, Quaternion.identity);
        }
        if (collision.gameObject.tag == "red ball" && is_hit == false)
        {
            死法 = "red ball";
            gameObject.GetComponent<AudioSource>().PlayOneShot(moan);
            hp--;

            is_hit = true;
            Instantiate(blood, blood_pos.transform.position, Quaternion.identity);
        }
        if (collision.gameObject.tag == "dog monster2" && is_hit == false)
        {
            死法 = "dog monster2";
            gameObject.GetComponent<AudioSource>().PlayOneShot(moan);
            hp--;

            is_hit = true;
            Instantiate(blood, blood_pos.transform.position, Quaternion.identity);
        }
        if (collision.gameObject.tag == "final boss" && is_hit == false)
        {
            死法 = "final boss";
            gameObject.GetComponent<AudioSource>().PlayOneShot(moan);
            hp--;

            is_hit = true;
            Instantiate(blood, blood_pos.transform.position, Quaternion.identity);
        }

    }

    /// <summary>
    /// Uses Stay, so keeping contact deals another hit each time the 80-step cooldown clears.
    /// </summary>
    void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "眼球陷阱" && is_hit==false)
        {
            死法 = "眼球陷阱";
            gameObject.GetComponent<AudioSource>().PlayOneShot(moan);
            hp--;
            is_hit = true;
            Instantiate(blood, blood_pos.transform.position, Quaternion.identity);
        }
    }
}
