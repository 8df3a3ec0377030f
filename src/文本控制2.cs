/*
 * Shows one entry of a fixed eight-line text array in a UI Text and steps through it: K moves
 * forward, J moves back, and reaching index 7 loads the scene named by jump_lv. On every frame the
 * current index also sets which of two character objects is highlighted, by greying one object's
 * material and showing the other at full color.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class 文本控制2 : MonoBehaviour
{
    public Text textbox;
    private string[] texts = {"姐姐...","可恶，为什么会这样。","你也是灵珠的守护者吗？","就是你杀了姐姐吗？","没错，\n有了灵珠的力量，天下就是我的了。","其他领主手上的珠子也只是时间问题。","休想，把灵珠还来！", "休想，把灵珠还来！"};
    public GameObject chr1;
    public GameObject chr2;
    public string jump_lv;
    /// <summary>
    /// Public, so a value set in the Inspector is the starting line; Start indexes the array with
    /// it directly, so it must lie in 0–7.
    /// </summary>
    public int index;
    // Start is called before the first frame update
    void Start()
    {
        textbox.text = texts[index];
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.K)&&index<8)
        {
            index++;
            textbox.text = texts[index];
        // Index 7 is the last step: it displays the entry and requests the scene change in the
        // same key press.
        if (index == 7)
        {
            SceneManager.LoadScene(jump_lv);
        }
        }
        if (Input.GetKeyDown(KeyCode.J) && index > 0)
        {
            index--;
            textbox.text = texts[index];
        }
        // On steps 0, 1, 3, 6 and 7, chr1 is bright and chr2 is greyed. On steps 0 and 1, chr2 is
        // also hidden.
        if (index == 0 || index == 1 || index == 3 || index == 6 || index == 7)
        {
            chr2.GetComponent<Renderer>().material.color = new Color(0.5f, 0.5f, 0.5f);
            chr1.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
        }
        if (index == 0 || index == 1)
        {
            chr2.GetComponent<Renderer>().enabled = false;

        }
        // Steps 2, 4 and 5 reverse the highlight. They are also the only steps that make chr2
        // visible again.
        if(index == 2 || index == 4 || index == 5)
        {
            chr2.GetComponent<Renderer>().enabled = true;
            chr2.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
            chr1.GetComponent<Renderer>().material.color = new Color(0.5f, 0.5f, 0.5f);
        }
    }
}
