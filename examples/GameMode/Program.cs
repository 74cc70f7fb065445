// A short example of the modding bridge: a game-mode plug-in that sets up and starts a game
// through the title-scene services, and a Main that plays the game's part by filling them.
using System;
using TheForest.Commons.Enums;
using TheForest.Modding.Bridge;
using TheForest.Modding.Bridge.Interfaces;
using TheForest.Modding.Interfaces;
using UnityEngine;

/// <summary>A single-player game mode: a new hard game in slot 1, with god mode on.</summary>
public class HardGodMode : IGameModeLauncher
{
    public GameObject StarterPrefab => null;

    public string StarterScript => nameof(HardGodMode);

    public bool CanLaunchInSingleplayer => true;

    public bool CanLaunchInMultilayer => false;

    public bool LaunchInSingleplayer()
    {
        // The game fills the slots; until it has, the mode can't start.
        if (TitleSceneBridge.GameSetup == null || TitleSceneBridge.Cheats == null || TitleSceneBridge.TitleScene == null) return false;
        TitleSceneBridge.GameSetup.SetDifficulty(DifficultyModes.Hard);
        TitleSceneBridge.Cheats.SetGodMode(true);
        TitleSceneBridge.TitleScene.OnSlotSelection(1);
        TitleSceneBridge.TitleScene.OnNewGame(DifficultyModes.Hard);
        return true;
    }

    public bool LaunchInMultilayer() => false;
}

/// <summary>The game's side of the title-scene services: prints each call it gets.</summary>
class PrintingTitleScene : ITitleScene, IGameSetupBridge, ICheatsBridge
{
    static void Print(string call) => Console.WriteLine("game: " + call);

    public void OnNewGame(DifficultyModes difficulty) => Print($"OnNewGame({difficulty})");
    public void OnSlotSelection(int slotNum) => Print($"OnSlotSelection({slotNum})");
    public void SetDifficulty(DifficultyModes difficulty) => Print($"SetDifficulty({difficulty})");
    public void SetGameType(GameTypes game) => Print($"SetGameType({game})");
    public void SetInitType(InitTypes init) => Print($"SetInitType({init})");
    public void SetMpType(MpTypes mpType) => Print($"SetMpType({mpType})");
    public void SetPlayerMode(PlayerModes mode) => Print($"SetPlayerMode({mode})");
    public void SetSlot(Slots slot) => Print($"SetSlot({slot})");
    public void SetCreative(bool onoff) => Print($"SetCreative({onoff})");
    public void SetGodMode(bool onoff) => Print($"SetGodMode({onoff})");
    public void SetInfiniteEnergy(bool onoff) => Print($"SetInfiniteEnergy({onoff})");
    public void SetNoSurvival(bool onoff) => Print($"SetNoSurvival({onoff})");
    public void SetPermaDeath(bool onoff) => Print($"SetPermaDeath({onoff})");
}

public static class Program
{
    public static void Main()
    {
        IGameModeLauncher mode = new HardGodMode();
        Console.WriteLine($"launch before the game filled the slots: {mode.LaunchInSingleplayer()}");
        var game = new PrintingTitleScene();
        TitleSceneBridge.TitleScene = game;
        TitleSceneBridge.GameSetup = game;
        TitleSceneBridge.Cheats = game;
        Console.WriteLine($"launch after: {mode.LaunchInSingleplayer()}");
    }
}
