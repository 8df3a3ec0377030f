/*
 * Drives 文本控制2 and 最终boss对话 one frame at a time. Each test opens an empty scene and builds the
 * objects their fields point to. It then presses keys or mouse buttons before single Steps and
 * checks the text box, the renderers, the time scale and the active scene.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The dialogue scene (文本控制2) and the final boss talk (最终boss对话).</summary>
public class DialogueTests
{
    /// <summary>
    /// A press lasts for that Step's Update and is cleared at the end of the Step, so each call is
    /// exactly one keystroke.
    /// </summary>
    static void Press(KeyCode key)
    {
        Input.PressKey(key);
        PlayerLoop.Step();
    }

    [Fact]
    public void Dialogue_pages_with_K_and_J_moves_the_highlight_and_loads_the_next_level()
    {
        PlayerLoop.Open("dialogue");
        var dialogue = new GameObject("dialogue").AddComponent<文本控制2>();
        dialogue.textbox = new GameObject("textbox").AddComponent<Text>();
        dialogue.chr1 = new GameObject("chr1");
        dialogue.chr1.AddComponent<Renderer>();
        dialogue.chr2 = new GameObject("chr2");
        var chr2 = dialogue.chr2.AddComponent<Renderer>();
        var chr1 = dialogue.chr1.GetComponent<Renderer>();
        dialogue.jump_lv = "lab2";
        var grey = new Color(0.5f, 0.5f, 0.5f);
        var white = new Color(1, 1, 1);

        // The first J keeps index 0, hides chr2 and greys it; grey is (0.5, 0.5, 0.5) with alpha
        // 1, and Color is compared field by field.
        Press(KeyCode.J);
        Assert.Equal(0, dialogue.index);
        Assert.Equal("姐姐...", dialogue.textbox.text);
        Assert.False(chr2.enabled);
        Assert.Equal(grey, chr2.material.color);

        Press(KeyCode.K);
        Press(KeyCode.K);
        Assert.Equal("你也是灵珠的守护者吗？", dialogue.textbox.text);
        Assert.True(chr2.enabled);
        Assert.Equal(white, chr2.material.color);
        Assert.Equal(grey, chr1.material.color);

        // J goes back a line: chr2 hides again and chr1 turns white.
        Press(KeyCode.J);
        Assert.Equal("可恶，为什么会这样。", dialogue.textbox.text);
        Assert.False(chr2.enabled);
        Assert.Equal(white, chr1.material.color);

        // Five more K presses reach index 6 with the scene unchanged; the next K asks for jump_lv,
        // and the scene switches at the end of that same Step.
        for (int i = 0; i < 5; i++) Press(KeyCode.K);
        Assert.Equal(6, dialogue.index);
        Assert.Equal("dialogue", SceneManager.GetActiveScene().name);
        Press(KeyCode.K);
        Assert.Equal("lab2", SceneManager.GetActiveScene().name);
    }

    static 最终boss对话 Talker(string language)
    {
        // A fresh temp folder for each call keeps one case from reading another case's
        // language.json.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "language.json"), "{ \"language\": \"" + language + "\" }");
        PlayerLoop.Open("final");
        var talker = new GameObject("final boss talk").AddComponent<最终boss对话>();
        talker.sign = new GameObject("sign");
        talker.canvas = new GameObject("canvas");
        talker.textbox = new GameObject("textbox").AddComponent<Text>();
        talker.end_dark = new GameObject("end_dark");
        talker.end_dark.SetActive(false);
        talker.texts_Chinese = new[] { "中1", "中2", "中3" };
        talker.texts_English = new[] { "en1", "en2", "en3" };
        talker.texts_Japanese = new[] { "日1", "日2", "日3" };
        // One Step runs Start before the test looks at anything.
        PlayerLoop.Step();
        return talker;
    }

    /// <summary>
    /// Only the tag matters: the contact is a bare Collider2D on an object tagged "Player".
    /// </summary>
    static Collider2D Player() => new GameObject("player") { tag = "Player" }.AddComponent<Collider2D>();

    [Theory]
    [InlineData("Chinese", "中")]
    [InlineData("English", "en")]
    [InlineData("Japanese", "日")]
    public void Final_boss_talk_pages_the_saved_language_and_ends_in_the_dark(string language, string lines)
    {
        var talker = Talker(language);
        Assert.False(talker.sign.activeSelf);
        Assert.False(talker.canvas.activeSelf);
        // E before any player contact leaves the canvas closed.
        Press(KeyCode.E);
        Assert.False(talker.canvas.activeSelf);

        talker.gameObject.SendMessage("OnTriggerEnter2D", Player());
        Assert.True(talker.sign.activeSelf);
        Press(KeyCode.E);
        // At timeScale 0 a Step skips FixedUpdate, physics and the clock, but Update still runs
        // and reads clicks.
        Assert.Equal(0, Time.timeScale);
        Assert.True(talker.canvas.activeSelf);
        Assert.Equal(lines + "1", talker.textbox.text);

        Input.PressMouseButton(0);
        PlayerLoop.Step();
        Assert.Equal(lines + "2", talker.textbox.text);
        Input.PressMouseButton(0);
        PlayerLoop.Step();
        Assert.Equal(lines + "3", talker.textbox.text);
        Assert.True(talker.canvas.activeSelf);
        // A click past the third line ends the talk; talker == null holds because the engine's
        // Object == treats a destroyed object as null.
        Input.PressMouseButton(0);
        PlayerLoop.Step();
        Assert.Equal(1, Time.timeScale);
        Assert.False(talker.canvas.activeSelf);
        Assert.False(talker.sign.activeSelf);
        Assert.True(talker.end_dark.activeSelf);
        Assert.True(talker == null);
    }

    [Fact]
    public void Leaving_mid_talk_resumes_time_and_starts_the_lines_over()
    {
        var talker = Talker("English");
        var player = Player();
        talker.gameObject.SendMessage("OnTriggerEnter2D", player);
        Press(KeyCode.E);
        Input.PressMouseButton(0);
        PlayerLoop.Step();
        // Leaving mid-talk is checked after one Step: time runs again and the text is back at en1,
        // and E with no player inside opens nothing.
        talker.gameObject.SendMessage("OnTriggerExit2D", player);
        PlayerLoop.Step();
        Assert.Equal(1, Time.timeScale);
        Assert.False(talker.canvas.activeSelf);
        Assert.False(talker.sign.activeSelf);
        Assert.Equal("en1", talker.textbox.text);
        Press(KeyCode.E);
        Assert.False(talker.canvas.activeSelf);
    }
}
