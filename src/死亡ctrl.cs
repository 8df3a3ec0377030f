/*
 * Counts physics steps after it is spawned, and at step 160 loads the scene paired with its death
 * string. 玩家控制 sets death on the clone right after instantiating it when hp reaches zero. A string
 * that matches no entry leaves the current scene running. The counter passes 160 only once, so the
 * check never repeats.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class 死亡ctrl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public string death;
    /// <summary>
    /// Counts FixedUpdate calls, so 160 steps at a 0.02 s fixed timestep is 3.2 s of scaled time.
    /// </summary>
    private float timer;
    void FixedUpdate()
    {
        timer++;
        // Comparing floats exactly works here because the counter climbs by exactly 1 from 0.
        if (timer == 160f)
        {
            if (death == "倒吊")
            {
                SceneManager.LoadScene("巨人CG");
            }

                
            


            // The checks are separate ifs, not else-ifs. The strings are all distinct, so at most
            // one load is requested.
            if (death ==  "枪")
            {
                SceneManager.LoadScene("枪CG");
            }
                


            

            if (death == "咬")
            {
                SceneManager.LoadScene("爆炸CG");
            }
                


            

            if (death == "蘑菇")
            {
                SceneManager.LoadScene("死亡CG");
            }

            if (death == "蘑菇boss")
            {
                SceneManager.LoadScene("蘑菇cg");
            }

            if (death == "蜘蛛怪物")
            {
                SceneManager.LoadScene("蜘蛛cg");
            }
                


            

            if (death == "大嘴怪")
            {
                SceneManager.LoadScene("斩首cg");
            }
                

            

            if (death == "眼球陷阱")
            {
                SceneManager.LoadScene("眼球陷阱cg");
            }

            if (death == "boss2")
            {
                SceneManager.LoadScene("boss2cg");
            }
            if (death == "dog monster")
            {
                SceneManager.LoadScene("dog monster cg");
            }
            if (death == "zombie")
            {
                SceneManager.LoadScene("zombie cg");
            }
            if (death == "boss3")
            {
                SceneManager.LoadScene("boss3CG");
            }
            if (death == "red ball")
            {
                SceneManager.LoadScene("redballCG");
            }
            if (death == "dog monster2")
            {
                SceneManager.LoadScene("headless cg");
            }
            if (death == "final boss")
            {
                SceneManager.LoadScene("final boss cg");
            }
        }
    }

}
