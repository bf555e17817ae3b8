/*
 * Each test replaces Host.Levels with the level under test plus the game at index 1, loads it over
 * two frames, then drives it with keys, buttons, joysticks and touches. Results are read through
 * Program.Find and the scripts' static members. Host's lists and the clock are static and never
 * reset: loading destroys every object, but Time.time keeps counting, so timings are measured in
 * frames from the level's start.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The jobs, run through the example's levels a frame at a time. The scripts keep static state,
/// so the tests of this one class run one after another, each from a freshly loaded level.
/// </summary>
public class JobTests
{
    public JobTests()
    {
        // Only the controller test adds a joystick, and without this clear it would stay for every
        // later test.
        Host.Joysticks.Clear();
        // The language is static, so each test starts in English whatever the previous test chose.
        LanguageManager.ChangeLanguge(Language.ENGLISCH);
    }

    static void Play(Action level)
    {
        Host.Levels.Clear();
        Host.Levels.Add(level);
        // Index 1 is always the game, so LoadLevel(1) and the loading screen's levelToLoad of 1
        // both lead there.
        Host.Levels.Add(Program.Game);
        Application.LoadLevel(0);
        Host.Frame(0f);
        Host.Frame(0.1f);
    }

    static T Get<T>(string name) where T : Component
    {
        // Find throws when no object has the name, and GetComponent gives null when the object
        // lacks the component.
        return Program.Find(name).GetComponent<T>();
    }

    [Fact]
    public void ChangeLangugeShowsThatLanguageAfterLoadsTooAndIgnoresTest()
    {
        Play(Program.Game);
        Assert.Equal("Mail!", Get<Text>("Title").text);
        Assert.Equal("FlagEN", Get<Image>("Flag").sprite.name);

        LanguageManager.ChangeLanguge(Language.GERMAN);
        // TEST is ignored, so the texts below still show German.
        LanguageManager.ChangeLanguge(Language.TEST);
        Assert.Equal("Post!", Get<Text>("Title").text);
        Assert.Equal("FlagDE", Get<Image>("Flag").sprite.name);

        Application.LoadLevel(1);
        // The load rebuilds the game with new objects at the end of this frame, and they still
        // show German.
        Host.Frame(0.1f);
        Assert.Equal("Post!", Get<Text>("Title").text);
    }

    [Fact]
    public void XboxControllerSelectsTheAlternativeAndToggleFlipsIt()
    {
        Play(Program.LoadingScreen);
        Assert.Equal("Press space", Get<Text>("PressSpace").text);

        Host.Joysticks.Add("Xbox One Controller");
        // The level is loaded again after the joystick is added, and the detector's lowercase
        // check matches "Xbox One Controller".
        Play(Program.LoadingScreen);
        Assert.Equal("Press A", Get<Text>("PressSpace").text);
        Get<LanguageController>("PressSpace").ToggleAlternative();
        Assert.Equal("Press space", Get<Text>("PressSpace").text);
    }

    [Fact]
    public void SpaceFadesAndLoadsTheLevelOnlyOnceTheTextShows()
    {
        Play(Program.LoadingScreen);
        // This is 2.1 s after the frame that ran Start, before the 3 s set as
        // timeUntilSpaceIsVisible, so the button press below changes nothing.
        Host.Frame(2f);
        Host.PressButton("ButtonDown");
        Host.Frame(0.1f);
        Assert.False(Get<Text>("PressSpace").enabled);
        Assert.False(Get<Animator>("WhiteFade").GetBool("startWhiteFadeOut"));

        Host.Frame(1f);
        // By now 3.2 s have passed since Start, so the text shows and Space counts.
        Host.Frame(0.1f);
        Assert.True(Get<Text>("PressSpace").enabled);
        Host.PressKey(KeyCode.Space);
        Host.Frame(0.1f);
        Assert.True(Get<Animator>("WhiteFade").GetBool("startWhiteFadeOut"));
        // The fade has started, but the level does not change yet.
        Assert.Equal(0, Application.loadedLevel);

        Host.Frame(1f);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void OnlyThePlayerPicksUpMail()
    {
        Play(Program.Game);
        GameObject mail = Program.Find("Mail1");
        Vector2 velocity = mail.GetComponent<Rigidbody2D>().velocity;
        // The start velocity is random but never zero, and each axis is within 30.
        Assert.NotEqual(new Vector2(), velocity);
        Assert.InRange(velocity.x, -30f, 30f);
        Assert.InRange(velocity.y, -30f, 30f);
        Assert.True(mail.GetComponent<Animator>().GetBool("mailstart"));

        // The Swapper is not tagged Player, so the mail stays uncollected.
        Host.Touch(Program.Find("Swapper"), mail);
        Host.Frame(0.1f);
        Assert.Equal(0, MailController.MailCount);
        Assert.Contains(mail, Host.Objects);

        Host.Touch(Program.Find("Player"), mail);
        Host.Frame(0.1f);
        Assert.Equal(1, MailController.MailCount);
        Assert.DoesNotContain(mail, Host.Objects);
        // PlayClipAtPoint plays the collect clip on a new object named "One shot audio".
        Assert.Equal("MailCollect", Get<AudioSource>("One shot audio").clip.name);
        Assert.True(Get<AudioSource>("One shot audio").isPlaying);
    }

    [Fact]
    public void PostBoxScoresTwoHundredAMailAndNothingWithoutMail()
    {
        Play(Program.Game);
        GameObject player = Program.Find("Player");
        Animator postBox = Get<Animator>("PostBox");
        Host.Touch(player, postBox.gameObject);
        Assert.Equal(0, ScoreController.score);
        Assert.False(Get<AudioSource>("PostBox").isPlaying);
        Assert.False(postBox.GetBool("playerHasMail"));

        // Touch needs no frame, so the count and the post box's flag change at once.
        Host.Touch(player, Program.Find("Mail1"));
        Host.Touch(player, Program.Find("Mail2"));
        Assert.True(postBox.GetBool("playerHasMail"));
        Assert.Equal(2, MailController.MailCount);

        Host.Touch(player, postBox.gameObject);
        // Two mails at 200 each give 400.
        Assert.Equal(400, ScoreController.score);
        Assert.True(Get<AudioSource>("PostBox").isPlaying);
        Assert.True(postBox.GetBool("PostBoxEntry"));
        Assert.False(postBox.GetBool("playerHasMail"));
        Assert.Equal(0, MailController.MailCount);
    }

    [Fact]
    public void ScoreUpdateCountsUpTheMultipliedScoreInTheMultiplicatorsColour()
    {
        Play(Program.Game);
        ScoreController.multiplicator = 2;
        ScoreController.ScoreUpdate(200);
        Host.Frame(0.1f);
        // 200 times a multiplicator of 2 gives 400 on both texts, with the outline in the second
        // of the five colours.
        Assert.Equal("400", Get<Text>("Score").text);
        Assert.Equal("400", Get<Text>("CountUp").text);
        Assert.True(Get<Animator>("CountUp").GetBool("startCountUp"));
        Assert.Equal(new Color(0f, 1f, 0f), Get<Outline>("CountUp").effectColor);

        ScoreController.multiplicator = 3;
        ScoreController.ScoreUpdate(100);
        // This is checked without a frame, so ScoreUpdate sets the count-up text itself: 3 times
        // 100 gives 300.
        Assert.Equal("300", Get<Text>("CountUp").text);
        Assert.Equal(Color.black, Get<Outline>("CountUp").effectColor);
    }

    [Fact]
    public void GetAndResetScoreReturnsTheResultAndLevelLoadsResetToo()
    {
        Play(Program.Game);
        ScoreController.multiplicator = 4;
        ScoreController.ScoreUpdate(250);
        ScoreController.goodCount = 2;
        ScoreController.greatCount = 1;
        // Before the good and great counts, the score is 4 times 250, which is 1000.
        Assert.Equal(1800, ScoreController.GetAndResetScore().FinalScore());
        Assert.Equal(0, ScoreController.score + ScoreController.goodCount + ScoreController.greatCount);
        Assert.Equal(1, ScoreController.multiplicator);

        ScoreController.ScoreUpdate(200);
        // A score and a collected mail are left behind so the load below has something to reset.
        Host.Touch(Program.Find("Player"), Program.Find("Mail1"));
        Application.LoadLevel(1);
        Host.Frame(0.1f);
        Assert.Equal(0, ScoreController.score);
        Assert.Equal(0, MailController.MailCount);
    }

    [Fact]
    public void ShowNextSpriteWrapsToTheFirst()
    {
        Play(Program.Game);
        string shown = string.Empty;
        for (int i = 0; i < 4; i++)
        {
            Get<SpriteSwapper>("Swapper").ShowNextSprite();
            shown += Get<Image>("Swapper").sprite.name + " ";
        }
        // The first call already shows Stamp2, and after Stamp3 the display wraps back to Stamp1.
        Assert.Equal("Stamp2 Stamp3 Stamp1 Stamp2 ", shown);
    }

    [Fact]
    public void ASecondSingletonIsDestroyedAndTheFirstStays()
    {
        Play(Program.Game);
        LanguageManager languageManager = LanguageManager.Instance;
        ScoreCountUpController countUp = ScoreCountUpController.Instance;
        StringWriter log = new StringWriter();
        // Debug.LogError writes to this writer for the rest of the test run, since it is never
        // restored.
        Console.SetError(log);
        GameObject second = new GameObject("Second");
        // Outside a level build, Awake runs at once, so the duplicate is caught here and the
        // object is destroyed at the end of the next frame.
        second.AddComponent<LanguageManager>();
        second.AddComponent<ScoreCountUpController>();
        Host.Frame(0.1f);
        Assert.Contains("Duplicate instance of Second", log.ToString());
        Assert.Same(languageManager, LanguageManager.Instance);
        Assert.Same(countUp, ScoreCountUpController.Instance);
        Assert.DoesNotContain(second, Host.Objects);

        GameObject.Destroy(countUp.gameObject);
        Host.Frame(0.1f);
        // Destroying the kept instance clears Instance once the destruction takes effect at the
        // end of the frame.
        Assert.Null(ScoreCountUpController.Instance);
    }
}
