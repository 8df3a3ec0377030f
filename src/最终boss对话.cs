/*
 * Runs a trigger-zone conversation. An object tagged Player entering the zone shows a sign.
 * Pressing E pauses time and opens the canvas, and each left click advances index through the line
 * array for the language that Start loaded from save_system. After the last line it resumes time,
 * hides the UI, activates end_dark and destroys its own object. Leaving the zone closes the
 * conversation and returns to the first line.
 */
using UnityEngine;
using UnityEngine.UI;

public class 最终boss对话 : MonoBehaviour
{
    public GameObject sign;
    public Text textbox;
    public GameObject canvas;
    public string[] texts_Chinese =  new string[0] { };
    public string[] texts_English = new string[0] { };
    public string[] texts_Japanese = new string[0] { };
    /// <summary>
    /// Only the values "Chinese", "English" and "Japanese" select a line array. With any other
    /// value the textbox is left as it is.
    /// </summary>
    public string language = "";
    public GameObject end_dark;
    public int index;
    private bool is_talking = false;
    private bool can_talk = false;
    // Start is called before the first frame update
    void Start()
    {
        sign.SetActive(false);
        canvas.SetActive(false);
        language_data data = save_system.load_Language();
        language = data.language;

    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.E) && can_talk==true && is_talking ==false)
        {
            Time.timeScale = 0f;
            canvas.SetActive(true);
            is_talking = true;
        }
        if(is_talking ==true)
        {
            // Mouse input is read per frame and is not affected by timeScale, so clicks still
            // advance while time is paused at 0.
            if(Input.GetMouseButtonDown(0))
            {
                index++;
            }
        }
        
      

        //检测语言
        if(language == "Chinese")
        {
            // Index equal to Length means one past the last line. Resetting index to 0 before the
            // read below keeps that read inside the array, because Destroy removes the object only
            // at the end of the frame.
            if (index == texts_Chinese.Length)
            {
                can_talk = false;
                Time.timeScale = 1f;
                sign.SetActive(false);
                is_talking = false;
                canvas.SetActive(false);
                index = 0;
                end_dark.SetActive(true);
                Destroy(this.gameObject);
            }
            // Runs on every frame, talking or not, so the textbox always holds the current line
            // even while the canvas is hidden.
            textbox.text = texts_Chinese[index];
            
        }
        if (language == "English")
        {
            if (index == texts_English.Length)
            {
                can_talk = false;
                Time.timeScale = 1f;
                sign.SetActive(false);
                is_talking = false;
                canvas.SetActive(false);
                index = 0;
                end_dark.SetActive(true);
                Destroy(this.gameObject);
            }
            textbox.text = texts_English[index];
            
        }
        if (language == "Japanese")
        {
            if (index == texts_Japanese.Length)
            {
                can_talk = false;
                Time.timeScale = 1f;
                sign.SetActive(false);
                is_talking = false;
                canvas.SetActive(false);
                index = 0;
                end_dark.SetActive(true);
                Destroy(this.gameObject);
            }
            textbox.text = texts_Japanese[index];
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag =="Player")
        {
            can_talk = true;
            sign.SetActive(true);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            can_talk = false;
            // Resumes time only if it was paused, so leaving the zone without talking leaves the
            // time scale as it was.
            if(Time.timeScale==0)
            {
                Time.timeScale = 1f;
            }
            sign.SetActive(false);
            is_talking = false;
            canvas.SetActive(false);
                index = 0;
        }
    }

}
