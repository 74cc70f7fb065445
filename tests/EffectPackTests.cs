using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using HarmonyLib;
using TestEffectPack;
using TheForest.Commons.Enums;
using TheForest.Items.Inventory;
using TheForest.Utils;
using WarpWorld.CrowdControl;
using Xunit;

// The mod's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EffectPackTests
{
    readonly StringWriter output = new StringWriter();
    readonly Host host;

    /// <summary>
    /// The mod keeps its state in statics, so each test clears what an earlier test's timed effects
    /// could have left set and starts with an empty action queue. Stub output goes to the captured
    /// writer, where Count reads it.
    /// </summary>
    public EffectPackTests()
    {
        Base.invin = Base.stam = Base.gravity = Base.crouchSprint = Base.fov = false;
        Base.fovUpdateCount = Base.hitCount = 0;
        CrowdControl.ActionQueue = new Queue<Action>();
        Cheats.DebugConsole = false;
        GameSetup.Difficulty = DifficultyModes.Normal;
        PlayerPreferences.Fov = 65f;
        PlayerPreferences.UseCrouchToggle = false;
        Console.SetOut(output);
        host = new Host();
    }

    /// <summary>A frame to hand the mod the objects, the request, and a frame to run its actions.</summary>
    EffectResult? Trigger(string id)
    {
        host.Frame(0.01f);
        var result = host.Trigger(id, "viewer");
        host.Frame(0.01f);
        return result;
    }

    void Frames(int count)
    {
        for (int i = 0; i < count; i++) host.Frame(0.01f);
    }

    /// <summary>Runs a timed effect past its end, and the frame that runs what its stop queued.</summary>
    void RunOut()
    {
        host.Frame(60f);
        host.Frame(0.01f);
    }

    /// <summary>
    /// Whole lines must match exactly, so "setstat Fullness 10" does not count a "setstat Fullness
    /// 100" line.
    /// </summary>
    int Count(string line) => output.ToString().Split(Environment.NewLine).Count(l => l == line);

    static void Hold(Host host, int item, int amount = 1, int maxAmount = 1) =>
        host.Inventory._possessedItems.Add(new InventoryItem { _itemId = item, _amount = amount, MaxAmount = maxAmount });

    [Fact]
    public void StartPatchesOnceWakesTheConsoleAndTheFirstFrameHandsOverThePlayer()
    {
        // Creating the host starts the mod, which turns the debug console on. It is turned off
        // here to check that loading a level turns it on again.
        Assert.True(Cheats.DebugConsole);
        Cheats.DebugConsole = false;
        host.DebugConsole.HandleConsoleInput("asleep");
        host.DebugConsole.OnLevelWasLoaded();
        host.DebugConsole.HandleConsoleInput("loaded");
        Assert.Equal(0, Count("console: asleep"));
        Assert.Equal(1, Count("console: loaded"));

        Assert.Equal(EffectResult.Success, Trigger("lowhealth"));
        Assert.Equal(1f, host.Stats.Health);
        // A second start must not patch again: one prefix on PlayerPreferences.Update.
        new Host();
        Assert.Single(Harmony.GetPatchInfo(AccessTools.Method(typeof(PlayerPreferences), "Update")).Prefixes);
    }

    public static TheoryData<string, Action<Host>, string[]> CommandEffects => new TheoryData<string, Action<Host>, string[]>
    {
        { "giveslingshot", null, new[] { "inventory: weapon stashed", "console: additem 281", "console: additem 282", "console: additem 82" } },
        { "giveteeth", h => Hold(h, 60, 1, 5), new[] { "console: additem 60" } },
        { "givetennisracket", null, new[] { "inventory: weapon stashed", "console: additem 184" } },
        { "giveupgradedspear", null, new[] { "inventory: weapon stashed", "console: additem 177" } },
        { "giveweakspear", null, new[] { "inventory: weapon stashed", "console: additem 56" } },
        { "givecash", h => Hold(h, 38, 1, 5), new[] { "console: additem 38" } },
        { "givechainsaw", null, new[] { "inventory: weapon stashed", "console: additem 261", "console: additem 262" } },
        { "giveclimbingaxe", null, new[] { "inventory: weapon stashed", "console: additem 138" } },
        { "lightrain", null, new[] { "console: forcerain light", "console: forcerain 2" } },
        { "mediumrain", null, new[] { "console: forcerain medium", "console: forcerain 3" } },
        { "heavyrain", null, new[] { "console: forcerain heavy", "console: forcerain 4" } },
        { "cloudy", null, new[] { "console: forcerain cloudy", "console: forcerain 5" } },
        { "hitplayer", null, new[] { "console: hitlocalplayer 10" } },
        { "killplayer", null, new[] { "console: killlocalplayer" } },
        { "fullness0", null, new[] { "console: setstat Fullness 0" } },
        { "fullness100", h => h.Stats.Fullness = 0.5f, new[] { "console: setstat Fullness 100" } },
        { "killallanimals", null, new[] { "console: killallanimals" } },
        { "killallenemies", h => h.Mutants.activeWorms.Add(new UnityEngine.GameObject()), new[] { "console: killallenemies", "console: killallworms" } },
        { "increasedifficulty", h => GameSetup.Difficulty = DifficultyModes.Hard, new[] { "console: setdifficultymode hardsurvival" } },
        { "decreasedifficulty", null, new[] { "console: setdifficultymode peaceful" } },
    };

    [Theory, MemberData(nameof(CommandEffects))]
    public void CommandEffectsReachTheGameAndTheHud(string id, Action<Host> setup, string[] lines)
    {
        // Each setup makes its effect change something: a pile with room left (1 of 5), fullness
        // below full, a worm to kill, or Hard difficulty, so that raising it is possible.
        setup?.Invoke(host);
        Assert.Equal(EffectResult.Success, Trigger(id));
        foreach (var line in lines) Assert.Equal(1, Count(line));
        // The HUD message begins with the viewer's name and a space.
        Assert.Contains("hud: viewer ", output.ToString());
    }

    [Fact]
    public void StatEffectsSetTheirValues()
    {
        Assert.Equal(EffectResult.Success, Trigger("lowhealth"));
        Assert.Equal(1f, host.Stats.Health);
        // The lowhealth effect also sets fullness to 10 through the console.
        Assert.Equal(1, Count("console: setstat Fullness 10"));
        Assert.Equal(EffectResult.Success, Trigger("fullhealth"));
        Assert.Equal(100f, host.Stats.Health);

        Assert.Equal(EffectResult.Success, Trigger("hydration0"));
        Assert.Equal(1f, host.Stats.Thirst);
        Assert.Equal(EffectResult.Success, Trigger("hydration100"));
        Assert.Equal(0f, host.Stats.Thirst);

        host.Stats.FoodPoisoning.Infected = true;
        host.Stats.BloodInfection.Infected = true;
        Assert.Equal(EffectResult.Success, Trigger("curepoison"));
        Assert.False(host.Stats.FoodPoisoning.Infected || host.Stats.BloodInfection.Infected);

        host.Atmosphere.TimeOfDay = 100f;
        Assert.Equal(EffectResult.Success, Trigger("forceday"));
        Assert.Equal(0f, host.Atmosphere.TimeOfDay);
        Assert.Equal(EffectResult.Success, Trigger("forcenight"));
        Assert.Equal(180f, host.Atmosphere.TimeOfDay);
    }

    public static TheoryData<string, Action<Host>> Refusals => new TheoryData<string, Action<Host>>
    {
        { "giveslingshot", h => Hold(h, 281) },
        { "giveteeth", h => Hold(h, 60, 5, 5) },
        { "givetennisracket", h => Hold(h, 184) },
        { "giveupgradedspear", h => Hold(h, 177) },
        { "giveweakspear", h => Hold(h, 56) },
        { "givecash", h => Hold(h, 38, 5, 5) },
        { "givechainsaw", h => Hold(h, 261) },
        { "giveclimbingaxe", h => Hold(h, 138) },
        { "hitplayer", h => h.Stats.Health = 19.9f },
        { "lowhealth", h => h.Stats.Health = 10f },
        { "fullhealth", h => h.Stats.Health = 90f },
        { "hydration0", h => h.Stats.Thirst = 0.8f },
        { "hydration100", h => h.Stats.Thirst = 0.1f },
        { "fullness0", h => h.Stats.Fullness = 0.1f },
        { "fullness100", h => h.Stats.Fullness = 0.8f },
        { "curepoison", null },
        { "increasedifficulty", h => GameSetup.Difficulty = DifficultyModes.HardSurvival },
        { "decreasedifficulty", h => GameSetup.Difficulty = DifficultyModes.Peaceful },
        { "forceday", h => h.Atmosphere.TimeOfDay = 340f },
        { "forceday", h => h.Atmosphere.TimeOfDay = 20f },
        { "forcenight", h => h.Atmosphere.TimeOfDay = 160f },
        { "forcenight", h => h.Atmosphere.TimeOfDay = 200f },
        { "killallenemies", null },
    };

    [Theory, MemberData(nameof(Refusals))]
    public void EffectsRefuseWhenTheyWouldChangeNothing(string id, Action<Host> setup)
    {
        setup?.Invoke(host);
        // This frame hands the mod the player first, so the Retry comes from the refusal and not
        // from a missing player.
        host.Frame(0.01f);
        Assert.Equal(EffectResult.Retry, host.Trigger(id, "viewer"));
        // A refused effect must queue nothing.
        Assert.Empty(CrowdControl.ActionQueue);
    }

    [Theory]
    [InlineData("inventory")]
    [InlineData("animation")]
    [InlineData("upsidedown")]
    [InlineData("swimming")]
    public void EffectsWaitWhileThePlayerIsNotReady(string state)
    {
        // The view field is private. The mod reads it by reflection, so the test sets it the same
        // way.
        if (state == "inventory") typeof(PlayerInventory).GetField("_currentView", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(host.Inventory, PlayerInventory.PlayerViews.Inventory);
        host.Camera.followAnim = state == "animation";
        host.Animator.upsideDown = state == "upsidedown";
        host.Character.checkSwimming = state == "swimming";
        host.Frame(0.01f);
        // Both an item effect and a timed effect must wait.
        Assert.Equal(EffectResult.Retry, host.Trigger("giveteeth", "viewer"));
        Assert.Equal(EffectResult.Retry, host.Trigger("fastsprint", "viewer"));
        Assert.Empty(CrowdControl.ActionQueue);
    }

    [Fact]
    public void InvincibilityRefillsHealthAndHoldsOffHarm()
    {
        Assert.Equal(EffectResult.Success, Trigger("invincibility"));
        host.Stats.Health = 50f;
        Frames(2);
        Assert.Equal(100f, host.Stats.Health);
        host.Stats.Health = 50f;
        // While invincible, both harmful and healing effects are refused.
        foreach (var id in new[] { "hitplayer", "lowhealth", "fullhealth", "killplayer" }) Assert.Equal(EffectResult.Retry, Trigger(id));
        RunOut();
        Assert.Equal(EffectResult.Success, Trigger("hitplayer"));
    }

    [Fact]
    public void NoStaminaDrainsStaminaAndHoldsOffKillPlayer()
    {
        Assert.Equal(EffectResult.Success, Trigger("nostamina"));
        Frames(2);
        Assert.Equal(0f, host.Stats.Stamina);
        Assert.Equal(EffectResult.Retry, Trigger("killplayer"));
        RunOut();
        Assert.Equal(EffectResult.Success, Trigger("killplayer"));
    }

    [Fact]
    public void GravityEffectsChangeGravityOneAtATime()
    {
        Assert.Equal(EffectResult.Success, Trigger("highgravity"));
        Assert.Equal(100f, host.Character.gravity);
        // Only one gravity effect runs at a time. The second is refused until the first has
        // stopped.
        Assert.Equal(EffectResult.Retry, Trigger("lowgravity"));
        RunOut();
        Assert.Equal(10f, host.Character.gravity);

        Assert.Equal(EffectResult.Success, Trigger("lowgravity"));
        Frames(2);
        Assert.Equal((0.01f, 25f, false), (host.Character.gravity, host.Character.jumpHeight, host.Character.allowFallDamage));
        Assert.Equal(EffectResult.Retry, Trigger("highgravity"));
        RunOut();
        // Stopping restores the stub's starting values.
        Assert.Equal((10f, 2f, true), (host.Character.gravity, host.Character.jumpHeight, host.Character.allowFallDamage));
    }

    [Fact]
    public void FastSprintAndForceCrouchRunOneAtATime()
    {
        Assert.Equal(EffectResult.Success, Trigger("fastsprint"));
        Assert.Equal(1, Count("console: speedyrun on"));
        Assert.Equal(EffectResult.Retry, Trigger("forcecrouch"));
        RunOut();
        Assert.Equal(1, Count("console: speedyrun off"));

        Assert.Equal(EffectResult.Success, Trigger("forcecrouch"));
        Frames(2);
        Assert.True(PlayerPreferences.UseCrouchToggle && host.Character.crouch);
        Assert.Equal(EffectResult.Retry, Trigger("fastsprint"));
        RunOut();
        Assert.False(PlayerPreferences.UseCrouchToggle);
    }

    [Fact]
    public void NarrowFovNarrowsThenWritesTheSavedFovBackFor200ReadyFrames()
    {
        Assert.Equal(EffectResult.Success, Trigger("narrowfov"));
        Frames(2);
        Assert.Equal(30f, PlayerPreferences.Fov);
        RunOut();
        // After the effect stops, the saved FOV of 65 is written back only on frames where the
        // player is ready. Here followAnim makes five frames not ready, so 90 stays.
        PlayerPreferences.Fov = 90f;
        host.Camera.followAnim = true;
        Frames(5);
        Assert.Equal(90f, PlayerPreferences.Fov);
        host.Camera.followAnim = false;
        Frames(1);
        Assert.Equal(65f, PlayerPreferences.Fov);
        // The effect is refused while the saved FOV is still being written back. This Trigger runs
        // two frames, which count toward the 200.
        Assert.Equal(EffectResult.Retry, Trigger("narrowfov"));
        // 1 ready frame above, 2 from the Trigger and these 196 make 199, so the next frame is the
        // 200th and last write.
        Frames(196);
        PlayerPreferences.Fov = 90f;
        Frames(1);
        Assert.Equal(65f, PlayerPreferences.Fov);
        PlayerPreferences.Fov = 90f;
        Frames(1);
        // After the 200th ready frame the FOV is left alone and the effect is accepted again.
        Assert.Equal(90f, PlayerPreferences.Fov);
        Assert.Equal(EffectResult.Success, Trigger("narrowfov"));
    }

    [Fact]
    public void FakeHitsHitAtOnceThenAfterSixtyUpdates()
    {
        Assert.Equal(EffectResult.Success, Trigger("fakehits"));
        Assert.Equal(1, Count("console: fakehitplayer"));
        // Within 70 frames exactly one more fake hit follows the first.
        Frames(70);
        Assert.Equal(2, Count("console: fakehitplayer"));
    }

    [Fact]
    public void AnActionThatThrowsStaysQueuedAndRunsNextFrame()
    {
        // The handover frame runs before the console is cleared, so the console stays null when
        // the action runs.
        host.Frame(0.01f);
        Base.debugConsole = null;
        Assert.Equal(EffectResult.Success, Trigger("giveteeth"));
        // The action threw on the missing console and stays at the head of the queue.
        Assert.Single(CrowdControl.ActionQueue);
        // Loading the level gives the mod the console again, so the kept action succeeds on the
        // next frame and is removed.
        host.DebugConsole.OnLevelWasLoaded();
        host.Frame(0.01f);
        Assert.Equal(1, Count("console: additem 60"));
        Assert.Empty(CrowdControl.ActionQueue);
    }
}
