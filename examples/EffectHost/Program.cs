// Plays the part of the hosts that can't be had here: the game's objects and frames, the mod
// loader that starts the mod, and the effect framework that triggers effects and runs timed ones.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using TestEffectPack;
using WarpWorld.CrowdControl;

/// <summary>
/// Holds one object per game system, each effect object made so far and the timed effects now
/// running; Trigger starts effects and Frame advances them.
/// </summary>
public class Host
{
    /// <summary>
    /// A timed effect that started successfully, the request that started it, and how long it still
    /// has to run.
    /// </summary>
    class Running
    {
        public MLCC_TimedEffect Effect;
        public CCEffectInstance Instance;
        public float SecondsLeft;
    }

    public FirstPersonCharacter Character = new FirstPersonCharacter();
    public PlayerInventory Inventory = new PlayerInventory();
    public PlayerStats Stats = new PlayerStats();
    public camFollowHead Camera = new camFollowHead();
    public playerAnimatorControl Animator = new playerAnimatorControl();
    public TheForestAtmosphere Atmosphere = new TheForestAtmosphere();
    public mutantController Mutants = new mutantController();
    public weaponInfo Weapon = new weaponInfo();
    public HudGui Hud = new HudGui();
    public PlayerPreferences Preferences = new PlayerPreferences();
    public TheForest.DebugConsole DebugConsole = new TheForest.DebugConsole();

    /// <summary>
    /// One effect object per effect type, made on its first trigger and reused after that, so an
    /// effect keeps its fields between requests.
    /// </summary>
    readonly Dictionary<Type, object> effects = new Dictionary<Type, object>();
    /// <summary>
    /// Timed effects now running; Trigger checks this list to refuse a second start of the same
    /// effect.
    /// </summary>
    readonly List<Running> running = new List<Running>();

    public Host()
    {
        new MyMod().OnInitializeMelon();
        DebugConsole.Awake();
    }

    public int RunningCount => running.Count;

    /// <summary>One game frame: the objects' updates, then the running timed effects.</summary>
    public void Frame(float seconds)
    {
        Character.Update();
        Inventory.Update();
        Stats.Update();
        Camera.Update();
        Animator.Update();
        Atmosphere.Update();
        Mutants.Update();
        Weapon.Update();
        Hud.Update();
        Preferences.Update();
        // Loops over a copy because finished effects are removed from the list inside the loop.
        foreach (var run in running.ToList())
        {
            // While ShouldRun is false the effect is paused: its time does not count down and it
            // is not stopped.
            if (!run.Effect.ShouldRun()) continue;
            run.Effect.OnUpdate();
            // For example, with 10 seconds left and frames of 0.016 seconds, the effect stops on
            // the frame where its time reaches zero or less, after about 625 frames.
            run.SecondsLeft -= seconds;
            if (run.SecondsLeft > 0) continue;
            run.Effect.OnStop(run.Instance, false);
            running.Remove(run);
        }
    }

    /// <summary>Triggers the effect with this ID for a viewer; null when no effect has the ID.</summary>
    public EffectResult? Trigger(string id, string viewer)
    {
        // Looks through every type in the mod's assembly for an effect attribute with a matching
        // ID; if IDs repeat, the first match is used.
        var type = typeof(MyMod).Assembly.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<MLCC_EffectDataAttribute>()?.ID == id);
        if (type == null) return null;
        if (!effects.TryGetValue(type, out var effect)) effects[type] = effect = Activator.CreateInstance(type);
        var instance = new CCEffectInstance();
        instance.user.name = viewer;
        // Instant effects return their result at once and are not tracked.
        if (effect is MLCC_Effect instant) return instant.OnTriggerEffect(instance);
        var timed = (MLCC_TimedEffect)effect;
        // A timed effect that is already running is not started again, and the caller gets Retry.
        if (running.Any(run => run.Effect == timed)) return EffectResult.Retry;
        var result = timed.OnStart(instance);
        // Only a successful start is tracked, with its duration taken from the timed-effect
        // attribute.
        if (result == EffectResult.Success)
        {
            var duration = type.GetCustomAttribute<MLCC_TimedEffectDataAttribute>().Duration;
            running.Add(new Running { Effect = timed, Instance = instance, SecondsLeft = duration });
        }
        return result;
    }

    /// <summary>Reads "&lt;effect id&gt; &lt;viewer name&gt;" lines and runs about 60 frames a second.</summary>
    public static void Main()
    {
        var host = new Host();
        var requests = new BlockingCollection<string>();
        // Reads input on its own thread so frames keep running while the console waits for a line.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) requests.Add(line);
            // Marks the end of input so the loop below can finish.
            requests.CompleteAdding();
        }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        var last = clock.Elapsed;
        // Keeps running frames after input ends until every timed effect has stopped.
        while (!requests.IsCompleted || host.RunningCount > 0)
        {
            Thread.Sleep(16);
            var now = clock.Elapsed;
            // Passes the real time since the last frame, so a late frame counts down by more.
            host.Frame((float)(now - last).TotalSeconds);
            last = now;
            // At most one request is handled per frame.
            if (!requests.TryTake(out var request)) continue;
            // Splits the line into the effect ID and the rest, which becomes the viewer name, so a
            // name may contain spaces; with no name, "someone" is used.
            var words = request.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            if (words.Length == 0) continue;
            var result = host.Trigger(words[0], words.Length > 1 ? words[1] : "someone");
            Console.WriteLine($"{words[0]}: {(result?.ToString() ?? "unknown effect")}");
        }
        // One more frame runs what the last request or stop queued.
        host.Frame(0);
    }
}
