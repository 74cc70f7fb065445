// Stand-in for the game, which can't be had here: the objects and members that the mod and the
// bridge use, each new object as in a freshly started game. What would change the real game is
// printed instead. The methods that the mod patches are never inlined, so that its patches run.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TheForest.Items.Inventory;
using TheForest.Utils;
using UnityEngine;

namespace TheForest.Commons.Enums
{
    public enum DifficultyModes { Peaceful, Normal, Hard, HardSurvival }

    public enum GameTypes { }

    public enum InitTypes { }

    public enum MpTypes { }

    public enum PlayerModes { }

    public enum Slots { }

    [Flags]
    public enum ItemTypes { }
}

namespace TheForest.Commons.Delegates
{
    public delegate void WsTask();
}

namespace TheForest
{
    public class DebugConsole
    {
        public void HandleConsoleInput(string command)
        {
            if (Cheats.DebugConsole) Console.WriteLine("console: " + command);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnLevelWasLoaded() { }
    }
}

namespace TheForest.Utils
{
    public static class Cheats
    {
        public static bool DebugConsole;
    }

    public static class GameSetup
    {
        public static TheForest.Commons.Enums.DifficultyModes Difficulty;
    }
}

namespace TheForest.Items.Inventory
{
    public class InventoryItem
    {
        public int _itemId;
        public int _amount;
        public int MaxAmount;
    }
}

public class PlayerInventory
{
    public enum PlayerViews { World, Inventory, Menu }

    public List<InventoryItem> _possessedItems = new List<InventoryItem>();
#pragma warning disable CS0414 // read by the mod through reflection
    private PlayerViews _currentView = PlayerViews.World;
#pragma warning restore CS0414

    public void StashEquipedWeapon(bool equipPrevious)
    {
        Console.WriteLine("inventory: weapon stashed");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update() { }
}

public class PlayerStats
{
    public class Infection
    {
        public bool Infected;

        public void Cure()
        {
            Infected = false;
        }
    }

    public float Health = 100f;
    public float Stamina = 100f;
    public float Thirst = 0f;
    public float Fullness = 1f;
    public Infection BloodInfection = new Infection();
    public Infection FoodPoisoning = new Infection();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update() { }
}

public class FirstPersonCharacter
{
    public bool checkSwimming;
    public bool crouch;
    public float gravity = 10f;
    public float jumpHeight = 2f;
    public bool allowFallDamage = true;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update() { }
}

public class camFollowHead
{
    public bool followAnim;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update() { }
}

public class playerAnimatorControl
{
    public bool upsideDown;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update() { }
}

public class TheForestAtmosphere
{
    public float TimeOfDay;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update() { }
}

public class mutantController
{
    public List<GameObject> activeWorldCannibals = new List<GameObject>();
    public List<GameObject> activeWorms = new List<GameObject>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update() { }
}

public class weaponInfo
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update() { }
}

public class HudGui
{
    public void ShowTodoListMessage(string message)
    {
        Console.WriteLine("hud: " + message);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update() { }
}

public class PlayerPreferences
{
    public static bool UseCrouchToggle;
    public static float Fov;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update() { }
}

public class EnemyHealth
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void HitReal(int damage) { }
}
