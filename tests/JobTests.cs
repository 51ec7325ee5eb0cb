using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in and the scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/JOBS.md, each started as the example program starts: scene 0 built by
/// the example, frames run by the stand-in, taps and keys given as a user gives them.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Static, and nothing here deletes it, so it outlives each test and the child processes; the
    /// constructor resets both settings on every run for that reason.
    /// </summary>
    static readonly string prefs = Path.Combine(Path.GetTempPath(), "riding-tests.prefs");
    /// <summary>
    /// Per-instance capture; `Printed` counts lines in it, so counts include everything printed
    /// since the constructor ran.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so this start-up runs before every test.
    /// </summary>
    public JobTests()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        // Redirected before `Program.Start` so lines printed during start-up are captured too.
        Console.SetOut(output);
        PlayerPrefs.SetString("MusicOn", "True");
        PlayerPrefs.SetString("SoundOn", "True");
        // Reset because pausing sets the volume to 0 and this static value would otherwise carry
        // into the next test.
        AudioListener.volume = 1;
        Program.Start();
        Run("wait 0.1");
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    // Taps the first button drawn with this style (and content, as in "toggle] sound1"), then runs two frames: the one that sees the tap and the
    // one that draws its result.
    static void Tap(string style)
    {
        // `First` throws when no button matches. The prefix match lets a style carry leading
        // content, so "toggle] sound1" matches "button [toggle] sound1…".
        Rect button = GUI.drawn.First(d => d.what.StartsWith("button [" + style)).where;
        // Centre of the rect; a button at x 100 with width 200 is tapped at x 200.
        Engine.tap = (button.x + button.width / 2, button.y + button.height / 2);
        Run("wait 0.07");
    }

    static void WaitUntil(Func<bool> condition)
    {
        // Capped at 3000 frames so a condition that never holds fails the assert below instead of
        // hanging.
        for (int frame = 0; frame < 3000 && !condition(); frame++)
            Engine.Frame();
        Assert.True(condition());
    }

    static bool Shows(string what) => GUI.drawn.Any(d => d.what.Contains(what));
    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);
    static T Script<T>() where T : Component => (T)Find("Third Person Control").GetComponent(typeof(T));
    static string Plays(string name) => Find(name).animation.playing;
    static bool Sounds(string name) => Find(name).transform.audio.isPlaying;
    /// <summary>
    /// Fixed order camera1, camera2, camera3, so { false, true, false } means only camera2 is
    /// active.
    /// </summary>
    static bool[] Cameras() => new[] { "camera1", "camera2", "camera3" }.Select(c => Find(c).activeSelf).ToArray();
    static Vector3 Rig => Find("Third Person Control").transform.position;
    int Printed(string line) => output.ToString().Split('\n').Count(l => l.Contains(line));

    static void StartRide()
    {
        Tap("play");
        WaitUntil(() => Script<playerauto>().enabled);
    }

    static string Example(params string[] commands)
    {
        // A separate process starts with fresh static state, so anything it knows about settings
        // comes only from the prefs file.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
        // Same variable as the constructor sets, so parent and child share one prefs file.
        start.Environment["PLAYERPREFS_FILE"] = prefs;
        using Process example = Process.Start(start);
        example.StandardInput.Write(string.Join("\n", commands) + "\n");
        // Closing input ends the command list; output is read to the end before `WaitForExit` so a
        // full output pipe cannot block the child.
        example.StandardInput.Close();
        string printed = example.StandardOutput.ReadToEnd();
        example.WaitForExit();
        return printed;
    }

    [Fact]
    public void Settings_are_made_true_or_false_flipped_and_kept_over_a_restart()
    {
        // "maybe" is neither True nor False, and SoundOn is absent from the file.
        File.WriteAllText(prefs, "MusicOn\tmaybe\n");
        Assert.Contains("ad: banner", Example("wait 0.1", "tap 1120 110", "wait 0.1"));
        // After one tap at (1120, 110) the file holds MusicOn False and SoundOn True. The lines
        // are sorted because write order is not asserted.
        Assert.Equal(new[] { "MusicOn\tFalse", "SoundOn\tTrue" }, File.ReadAllLines(prefs).OrderBy(line => line));
        // A second run reads the kept file, so the menu shows music inactive and the second music
        // toggle.
        string again = Example("wait 0.1", "look");
        Assert.Contains("menu music: inactive", again);
        Assert.Contains("button [toggle] music2", again);
    }

    [Fact]
    public void Help_button_shows_the_help_picture_and_close_hides_it()
    {
        Tap("help");
        Assert.True(Shows("picture helpTexture"));
        Assert.False(Shows("[play]"));
        Tap("no");
        Assert.False(Shows("helpTexture"));
        Assert.True(Shows("[play]"));
    }

    [Fact]
    public void Back_key_toggles_the_quit_prompt_no_hides_it_and_yes_quits()
    {
        // Escape shows the prompt, a second Escape hides it, and a third shows it again for the No
        // tap.
        Run("key Escape", "wait 0.04");
        Assert.True(Shows("picture texQuit"));
        Run("key Escape", "wait 0.04");
        Assert.False(Shows("texQuit"));
        Run("key Escape", "wait 0.04");
        Tap("no");
        Assert.False(Shows("texQuit"));
        Assert.False(Engine.quit);
        Run("key Escape", "wait 0.04");
        Tap("quit yes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Play_starts_the_activity_indicator_and_loads_the_riding_level()
    {
        Tap("play");
        Assert.Contains("activity indicator started", output.ToString());
        Assert.Equal(1, Engine.loadedLevel);
    }

    [Fact]
    public void More_games_opens_the_store_page_and_share_hands_on_title_and_link()
    {
        Tap("more games");
        Assert.Contains("open URL: https://play.google.com/store/apps/developer?id=", output.ToString());
        Tap("share");
        Assert.Matches(@"share: \w.* https://play\.google\.com/store/apps/details\?id=", output.ToString());
    }

    [Fact]
    public void Menu_rider_runs_to_the_horse_which_then_mounts_idles_and_rears_in_a_7_second_cycle()
    {
        Vector3 spot = Find("spot by the horse").transform.position;
        // Local function so each call measures the rider's current position.
        float Distance() => (Find("rider").transform.position - spot).magnitude;
        float before = Distance();
        Run("wait 1");
        // About one unit of distance closed per second of walking.
        Assert.InRange(before - Distance(), 0.95f, 1.05f);
        Run("wait 3.7");
        Assert.True(PlayerRun.isReached);
        // Facing is checked as the rotated forward vector, compared as its two-decimal text.
        Assert.Equal("(0.77, 0.00, 0.64)", (Find("rider").transform.rotation * Vector3.forward).ToString());
        Assert.Equal("horseGetOn", Plays("horse"));
        Run("wait 1.5");
        Assert.Equal("horseIdle", Plays("horse"));
        Run("wait 3");
        Assert.Equal("horseTwoLegs", Plays("horse"));
        Run("wait 5");
        Assert.Equal("horseIdle", Plays("horse"));
    }

    [Fact]
    public void Intro_walk_plays_walk_and_its_sound_then_idles_and_hands_over_half_a_second_later()
    {
        Tap("play");
        Run("wait 1");
        Assert.Equal("walk", Plays("rider"));
        Assert.True(Sounds("rider"));
        // Cast to `Behaviour` to read `enabled`, which a plain component lacks.
        WaitUntil(() => !((Behaviour)Find("rider").GetComponent(typeof(playerautostart))).enabled);
        Assert.Equal("idle", Plays("rider"));
        Assert.False(Sounds("rider"));
        // Waits of 0.4 and then 0.2 seconds bracket the handover at half a second.
        Run("wait 0.4");
        Assert.False(Script<getonanimation>().enabled);
        Run("wait 0.2");
        Assert.True(Script<getonanimation>().enabled);
    }

    [Fact]
    public void Mount_places_the_rig_plays_get_on_cuts_cameras_2_3_1_and_hands_over_after_5_seconds()
    {
        Tap("play");
        WaitUntil(() => Script<getonanimation>().enabled);
        Run("wait 0.1");
        // Rig position is compared as text, so it must match to two decimals.
        Assert.Equal("(581.76, 4.48, 275.94)", Rig.ToString());
        Assert.Equal("archerHorseGetOn", Plays("rider"));
        Assert.Equal(new[] { false, true, false }, Cameras());
        // The camera cuts come two seconds apart, and control passes a second after the last cut.
        Run("wait 2");
        Assert.Equal(new[] { false, false, true }, Cameras());
        Run("wait 2");
        Assert.Equal(new[] { true, false, false }, Cameras());
        Assert.False(Script<playerauto>().enabled);
        Run("wait 1");
        Assert.True(Script<playerauto>().enabled);
        Assert.False(Script<getonanimation>().enabled);
    }

    [Fact]
    public void Ride_walks_3_seconds_runs_and_completes_the_mission_at_index_9_with_one_ad()
    {
        StartRide();
        Run("wait 0.5");
        Assert.Equal("horseWalk", Plays("horse2"));
        Assert.True(Sounds("horserunsound"));
        Run("wait 3");
        Assert.Equal("horseRun", Plays("horse2"));
        WaitUntil(() => Shows("picture missionover"));
        // The mission completes with the rig at z about 320.
        Assert.InRange(Rig.z, 319.5f, 320.5f);
        Assert.False(Sounds("horserunsound"));
        Run("wait 1");
        // The extra second shows the interstitial is printed once, not on every frame.
        Assert.Equal(1, Printed("ad: Heyzap interstitial"));
        Tap("restart");
        Assert.Equal(1, Engine.loadedLevel);
        Assert.False(Shows("missionover"));
    }

    [Fact]
    public void Jump_plays_the_jump_and_its_sound_for_0_6_seconds_without_restarting_the_run()
    {
        StartRide();
        Run("wait 4");
        Tap("jump");
        Assert.Equal("jump", Plays("horse2"));
        Assert.True(Sounds("horsejumpsound"));
        Assert.False(Sounds("horserunsound"));
        Run("wait 0.5");
        Assert.Equal("jump", Plays("horse2"));
        Assert.True(Sounds("horsejumpsound"));
        Run("wait 0.1");
        Assert.True(Sounds("horserunsound"));
        Assert.False(Sounds("horsejumpsound"));
        Run("wait 0.5");
        Assert.Equal("horseRun", Plays("horse2"));
    }

    [Fact]
    public void Score_pickups_add_10_each_and_a_pickup_never_counts_twice()
    {
        StartRide();
        // Two pickups on the rig's path at z 285 and 290. Once the rig passes z 292, 2 × 10 gives
        // 20.
        Run("put score 581.76 4.475 285", "put score 581.76 4.475 290");
        WaitUntil(() => Rig.z > 292);
        Assert.True(Shows("label [score] \"SCORE : 20\""));
        // Collected pickups are removed from the scene, so none can be counted again.
        Assert.DoesNotContain(Engine.objects, o => o.name == "score");
        Assert.Equal(20, score.Points);
    }

    [Fact]
    public void Game_over_stops_the_ride_shows_the_panel_after_2_5_seconds_and_restart_starts_fresh()
    {
        StartRide();
        // The score pickup at 285 is reached before the obstacle at 290.
        Run("put score 581.76 4.475 285", "put obstacle 581.76 4.475 290");
        WaitUntil(() => collision.gameover);
        // Position taken one step after game over, then shown unchanged 2.3 seconds later.
        Run("wait 0.04");
        Vector3 stopped = Rig;
        Run("wait 2.3");
        Assert.Equal(stopped, Rig);
        Assert.False(Shows("texGameOver"));
        Assert.False(Shows("[jump]"));
        Assert.False(Shows("[pause]"));
        // 2.3 plus 0.3 seconds brackets the panel's appearance at 2.5 seconds.
        Run("wait 0.3");
        Assert.True(Shows("picture texGameOver"));
        // The game-over panel freezes time; restart must set it back to 1.
        Assert.Equal(0, Time.timeScale);
        Run("wait 1");
        Assert.Equal(1, Printed("ad: Heyzap interstitial"));
        Tap("restart");
        Assert.False(collision.gameover);
        Assert.Equal(0, score.Points);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shows("texGameOver"));
        Assert.True(Shows("[pause]"));
    }

    [Fact]
    public void Pause_shows_one_ad_a_load_freezes_time_and_mutes_and_resume_restart_and_menu_work()
    {
        StartRide();
        // Two banner lines have been printed by the time the ride has started.
        Assert.Equal(2, Printed("ad: banner"));
        Tap("pause");
        Vector3 paused = Rig;
        Run("wait 5");
        Assert.Equal(paused, Rig);
        Assert.Equal("horseWalk", Plays("horse2"));
        // Tuples compare both values in one assert.
        Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
        Assert.False(Shows("[jump]"));
        Tap("resume");
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
        Assert.NotEqual(paused, Rig);
        Tap("pause");
        // The first pause of this load printed no AdMob ad and the second printed one. After the
        // restart's new load, the next pause adds one more.
        Assert.Equal(1, Printed("ad: AdMob interstitial"));
        Tap("restart");
        Assert.False(gameUI1.IsPause);
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
        Tap("pause");
        Assert.Equal(2, Printed("ad: AdMob interstitial"));
        Tap("menu");
        Assert.Equal(0, Engine.loadedLevel);
        // Leaving for the menu brings volume back to 1 even though the game was paused.
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void With_sound_off_the_walk_the_run_and_the_jump_are_silent()
    {
        // Turns sound off on the menu before play, so every sound check below expects silence.
        Tap("toggle] sound1");
        Tap("play");
        Run("wait 4");
        Assert.False(Sounds("rider"));
        WaitUntil(() => Script<playerauto>().enabled);
        Run("wait 4");
        Assert.False(Sounds("horserunsound"));
        Tap("jump");
        Assert.False(Sounds("horsejumpsound"));
        Run("wait 0.7");
        Assert.False(Sounds("horserunsound"));
    }
}
