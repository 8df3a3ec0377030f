/*
 * Plays a one-time light sequence. Once the trigger object's trigger_collider_red reports
 * triggered, a step counter runs in FixedUpdate and switches entries of lights on and off at fixed
 * counts.
 */
using UnityEngine;

public class 灯光控制 : MonoBehaviour
{
    public GameObject[] lights;
    public GameObject trigger;
    private bool is_trigger;
    // Start is called before the first frame update
    void Start()
    {
        // Needs at least six entries in lights; only the first six are hidden and later driven.
        for(int i=0; i<6; i++)
        {
            lights[i].SetActive(false);
        }
    }
    private float timer;
    void FixedUpdate()
    {
        // is_trigger is private and only ever set to true, so once started the counter runs
        // without stopping. Each count value is passed only once.
        if(is_trigger)
        {
            timer++;
        }
        if (timer==10 )

        {
            lights[0].SetActive(true);
        }
        if (timer == 15)
        {
            lights[1].SetActive(true);
        }
        if (timer == 20)
        {
            lights[2].SetActive(true);
        }
        // Lights 2 and 1 go off at steps 25 and 28 and come back together at step 33, making a
        // brief flicker before lights 3 to 5 join.
        if (timer == 25)
        {
            lights[2].SetActive(false);
        }
        if (timer == 28)
        {
            lights[1].SetActive(false);
        }
        if (timer == 33)
        {
            lights[1].SetActive(true);
            lights[2].SetActive(true);
        }
        if (timer == 35)
        {
            lights[3].SetActive(true);
        }
        if (timer == 40)
        {
            lights[4].SetActive(true);
        }
        if (timer == 43)
        {
            lights[5].SetActive(true);
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (trigger.GetComponent<trigger_collider_red>().triggered==true)
        {
            is_trigger = true;
        }
    }
}
