/*
 * Drives a 2D player character from the keyboard. Update reads key presses, sets the action flags
 * (is_jump, is_atk, is_flash, is_block) and picks an animation. FixedUpdate applies hand-made
 * gravity, horizontal movement and facing, and counts physics steps for each action. Each action
 * ends when its counter reaches a fixed limit: FixedUpdate clears attack, dash and block, while
 * Update ends the jump. Because limits are counted in steps, not seconds, their real duration
 * depends on the fixed timestep.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class 新血姬player : MonoBehaviour
{
    public Vector2 scale;
    private Rigidbody2D rb;
    private float HP = 3;
    private float speed = 4;
    private float direction;
    public Animator animator;
    public string current_state;
    private string player_idle = "player idle";
    private string player_run = "player run";
    private string player_atk = "player atk";
    private string player_jump = "player jump";
    private string player_flash = "player flash";
    private string player_jump_atk = "player jump atk";
    private string player_block = "player block";
    private bool is_grounded = true;
    public GameObject cloth1;
    public GameObject cloth2;
    private bool is_atk;
    private bool is_flash;
    /// <summary>
    /// Starts above the 30 threshold so the first dash is available at once. After a dash it
    /// restarts from 0 and must climb past 30 again, which takes 31 counted steps.
    /// </summary>
    private float flash_cdr = 31;
    private bool is_invincible;
    public bool is_dead;
    private bool is_cdr;
    private bool is_jump;
    private bool is_block;
    private float jump_timer = 0;
    /// <summary>
    /// Amount subtracted from vertical speed per second, applied each physics step. An attack
    /// halves it to 25 from attack step 20 until step 38.
    /// </summary>
    private float gravity = 50;


    // Start is called before the first frame update
    void Start()
    {
        scale = transform.localScale;
        rb =gameObject.GetComponent<Rigidbody2D>();
        cloth1.SetActive(true);
        cloth2.SetActive(true);

    }
    /// <summary>
    /// Calls Play only when the requested state differs from the recorded one, then records the new
    /// name for the next comparison.
    /// </summary>
    private void ChangeAnimationState(string new_state)
    {
        if (current_state == new_state) { return; }
        animator.Play(new_state);
        current_state = new_state;
    }

    // Update is called once per frame
    void Update()
    {
      
        // With HP at 3 both cloth objects stay on; at 2 cloth1 is hidden; at 1 or below both are
        // hidden. Nothing here turns them back on.
        if(HP <= 2)
        {
            cloth1.SetActive(false);
        }
        if(HP <= 1f)
        {
            cloth2.SetActive(false) ;
        }
        if(is_dead == false)
        {
            // As for the jump's end below, the player is on the ground when vertical speed is zero.
            is_grounded = rb.velocity.y == 0;
            // direction is the absolute horizontal input, so run plays for either direction.
            // Facing is handled separately by flipping scale in FixedUpdate.
            if (direction > 0 && is_jump==false && is_atk==false && is_grounded && is_flash==false &&is_block==false)
            {
                ChangeAnimationState (player_run);
            }
            if (direction == 0 && is_jump==false && is_atk==false && is_flash==false && is_grounded && is_block==false)
            {
                ChangeAnimationState (player_idle);
            }
            if (direction == 0 && is_jump == false && is_atk == false && is_flash == false && is_grounded ==false&& is_block==false)
            {
                ChangeAnimationState (player_jump);
            }
            // The extra condition jump_timer > 15 keeps the zero vertical speed before the step-10
            // launch from ending the jump at once.
            if(rb.velocity.y == 0 && jump_timer > 15f)
            {
                is_jump = false;
                jump_timer = 0;
            }
            // Only marks the jump. The upward velocity is applied later, when jump_timer reaches
            // 10 in FixedUpdate.
            if (Input.GetKeyDown(KeyCode.K) && !is_atk && !is_flash && !is_jump)
            {
                is_jump = true;
                ChangeAnimationState(player_jump);

            }



            // An attack may start during a jump or a dash; the jump state selects the airborne
            // attack animation.
            if (Input.GetKeyDown(KeyCode.J) && !is_atk)  
            {
                is_atk = true;
                atk_cdr = 0;
                if(is_jump==false)
                {
                    ChangeAnimationState(player_atk);
                }
                else if(is_jump==true)
                {
                    ChangeAnimationState(player_jump_atk);
                }
            }
            
           
            // A dash needs the cooldown counter above 30. Setting is_cdr to false here pauses the
            // counter until FixedUpdate sees is_flash.
            if (Input.GetKeyDown(KeyCode.L) && !is_atk && !is_flash && flash_cdr>30)
            {
                is_flash = true;
               
                is_cdr = false;
                flash_cdr = 0;
                ChangeAnimationState(player_flash);
            }
            if (Input.GetKeyDown(KeyCode.U) && !is_atk && !is_flash && !is_jump && !is_block)
            {
                is_block = true;
                ChangeAnimationState(player_block);
            }
        }
        
        
       
    }
    private float atk_timer = 0;
    private float flash_timer = 0;
    private float block_timer = 0.0f;
    private float atk_cdr = 0;
    void FixedUpdate()
    {
        // Runs before the is_dead check, so the body keeps falling after death. For example, at a
        // 0.02 s step it loses 50 × 0.02 = 1 unit/s of vertical speed per step.
        rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y - gravity*Time.fixedDeltaTime);
        if(is_dead == false)
        {
            float forward = 0f;
            atk_cdr++;
            forward = Input.GetAxisRaw("Horizontal");
            direction = Mathf.Abs(forward);

            Vector3 _scale = transform.localScale;
            // Input steers the body when no attack is running (timer 0), from attack step 26 on,
            // or while jumping. Dashes and blocks also lock steering.
            if(atk_timer == 0 || atk_timer>=26 ||is_jump==true)
            {
                if(is_flash==false&&is_block==false)
                {
                    // Speed does not depend on the frame rate through this factor. For example, 4
                    // × 1 × 0.02 × 80 = 6.4 units/s at a 0.02 s step.
                    rb.velocity = new Vector2(speed * forward * Time.fixedDeltaTime * 80, rb.velocity.y);
                    // Zero input leaves _scale untouched, so the character keeps its last facing.
                    if (forward < 0)
                    {
                        _scale.x = -scale.x;

                    }


                    if (forward > 0)
                    {
                        _scale.x = scale.x;
                    }
                }
                
            }
            if(is_jump==true)
            {
                jump_timer++;
            }
            

                // Replaces the whole velocity, so any horizontal speed is dropped for the step
                // that launches the jump.
                if (jump_timer == 10)
            {
                rb.velocity = Vector2.up * 20f;
            }
            if (is_block == true)
            {
                block_timer++;
            }
            // A block lasts exactly 25 counted steps; the timer then wraps to 0 for the next
            // block.
            if(block_timer == 25)
            {
                is_block = false;
            }
            if(block_timer >= 25)
            {
                block_timer = 0;
            }
            transform.localScale = _scale;
            if (is_atk)
            {
               is_invincible = true;
                atk_timer++;
                // On the ground, steering is locked during the attack, so horizontal speed shrinks
                // to 0.3 of its value each step. For example, 6.4 → 1.92 → 0.58.
                if(is_flash==false&&is_jump==false)
                {
                    if (atk_timer < 25)
                    {
                        rb.velocity = new Vector2(0.3f * rb.velocity.x, rb.velocity.y);
                    }
                }
                
               

            }
            if(atk_timer == 20)
            {
                gravity = 25;
            }
            
            // The attack, and its invincibility, ends at step 38; the timer then wraps so a new
            // attack starts clean.
            if (atk_timer == 38)
            {
                is_invincible = false;
                is_atk = false;
                gravity = 50;
            }
            if(atk_timer>=38)
            {
                atk_timer = 0;
            }
            if(is_flash == true)
            {
                is_cdr = true;
                flash_timer++;
                is_invincible = true;
            }
            if(is_cdr == true)
            {
                flash_cdr++;
            }
            // Dash steps 8 to 17 (ten steps) each add 15 × scale.x in the facing direction and cut
            // vertical speed to a tenth. Steering is locked while is_flash is set, so these pushes
            // add up.
            if (flash_timer>=8 && flash_timer <= 17)
            {
                rb.velocity = new Vector2(rb.velocity.x + 15 * _scale.x, rb.velocity.y*0.1f) ;
            }
            // The dash ends at step 18; the timer then wraps so a new dash starts clean.
            if(flash_timer == 18)
            {
                is_flash = false;
                is_invincible = false;
            }
            if(flash_timer>=18)
            {
                flash_timer = 0;
            }
        }
        
    }
}
