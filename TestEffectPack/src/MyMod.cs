/*
 * Connects Crowd Control effects to The Forest through Harmony patches and a shared static hub.
 * Prefixes on the game's Update and Awake methods store the live component instances in Base's
 * static fields, and the effect classes read them from there. When an effect is triggered it
 * checks Base.isReady and the relevant game state, then either returns Retry or enqueues a lambda
 * on CrowdControl.ActionQueue instead of changing the game directly. The EffectProcessing prefix
 * on PlayerPreferences.Update drains that queue, so queued changes run inside the game's own
 * update call, and any action that throws is kept for a later pass. Timed effects coordinate
 * through shared flags such as crouchSprint and restore saved settings in OnStop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using ML_CrowdControl;
using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using WarpWorld.CrowdControl;
using TheForest;
using TheForest.Items;
using TheForest.Utils;
using HarmonyLib;
using TheForest.Items.Inventory;
using UnityEngine;
using MelonLoader;

namespace TestEffectPack
{
    /// <summary>
    /// The mod's start class: the mod loader calls OnInitializeMelon once, which applies the
    /// Harmony patches.
    /// </summary>
    public class MyMod : MelonMod
    {
        /// <summary>
        /// Applying the patches here is what makes the capture prefixes below run; until each has
        /// run once, the matching Base field stays null.
        /// </summary>
        public override void OnInitializeMelon()
        {
            Base.patch();
        }
    }

    /// <summary>
    /// Static hub shared by all patches and effects: captured game components, effect flags, saved
    /// values, and reflection helpers for reaching non-public members.
    /// </summary>
    public class Base
    {
        /// <summary>
        /// One generator shared by every effect; FakeHits draws its hit spacing from it.
        /// </summary>
        public static System.Random rnd = new System.Random();
        public static bool patched = false;
        public static int strengthCount = 0;
        /// <summary>
        /// Update counter for FakeHits: incremented on every OnUpdate and reset to a random 0–19
        /// after each repeated hit.
        /// </summary>
        public static int hitCount = 0;
        public static int speedCount = 0;
        public static float oldHealth = 0f;
        public static float oldFullness = 0f;
        /// <summary>
        /// Field of view that EffectProcessing writes back to PlayerPreferences.Fov on each ready
        /// pass while fovUpdateCount is positive.
        /// </summary>
        public static float oldFov = 0f;
        public static float oldStrength = 0f;
        public static float oldEnergy = 0f;

        /// <summary>
        /// Passes left in which EffectProcessing restores oldFov; it is decremented only when
        /// isReady passes, so frames where the player is busy do not use it up.
        /// </summary>
        public static int fovUpdateCount = 0;

        /// <summary>
        /// Each of these holds the last instance whose patched Update or Awake ran, replaced on
        /// every call; isReady and the effects assume they have already been set.
        /// </summary>
        public static PlayerInventory playerInventory = null;
        public static PlayerStats playerStats = null;
        public static TheForest.DebugConsole debugConsole = null;
        public static FirstPersonCharacter firstPersonCharacter = null;
        public static camFollowHead camFollowHead = null;
        public static playerAnimatorControl playerAnimatorControl = null;
        public static TheForestAtmosphere theForestAtmosphere = null;
        public static mutantController mutantController = null;
        public static weaponInfo weaponInfo = null;
        public static HudGui hudGui = null;

        /// <summary>
        /// invin makes FullHealth retry, strength makes EnemyHitPatch scale damage, and fov is
        /// raised and lowered by EffectProcessing while it restores the field of view.
        /// </summary>
        public static bool invin = false;
        public static bool stam = false;
        /// <summary>
        /// Holds the player's own UseCrouchToggle preference while ForceCrouch overrides it, so
        /// OnStop can put it back.
        /// </summary>
        public static bool crouchToggle = false;
        public static bool fov = false;
        public static bool gravity = false;
        /// <summary>
        /// Set while FastSprint or ForceCrouch is active; each refuses to start while it is set, so
        /// at most one of the two runs at a time.
        /// </summary>
        public static bool crouchSprint = false;
        public static bool speed = false;
        public static bool strength = false;
        public static string secret = "";
        public static string version = "1.0.1";
        public static Process overprocess = null;

        /// <summary>
        /// True only when the inventory's private _currentView equals the World view, the camera is
        /// not following an animation, the player is not upside down and not swimming. All four
        /// checks run without early exit. The view is compared through ToString because getProperty
        /// returns the field boxed as object.
        /// </summary>
        public static bool isReady()
        {
            bool ready = true;
            if (getProperty(playerInventory, "_currentView").ToString() != PlayerInventory.PlayerViews.World.ToString())
            {
                ready = false;
            }
            if (camFollowHead.followAnim)
            {
                ready = false;
            }
            if (playerAnimatorControl.upsideDown)
            {
                ready = false;
            }
            if (firstPersonCharacter.checkSwimming)
            {
                ready = false;
            }
            return ready;
        }

        /// <summary>
        /// The patched flag makes repeated calls do nothing. PatchAll with no arguments applies
        /// every [HarmonyPatch] class in this assembly. An exception is logged rather than
        /// rethrown, and "Patched" is logged either way, so a failed patch shows up only in the
        /// log.
        /// </summary>
        public static void patch()
        {
            if (!patched)
            {
                patched = true;
                var h = new Harmony("com.warpworld.forestcc");
                MelonLogger.Msg(string.Format("Harmony: {0}", h));
                try
                {
                    h.PatchAll();
                }
                catch (Exception ex)
                {
                    MelonLogger.Msg(string.Format("{0}", ex));
                }
                MelonLogger.Msg("Patched");
            }
        }

        /// <summary>
        /// The lookup searches only non-public instance fields, so a public field is not found;
        /// when nothing matches, GetField returns null and the SetValue call throws
        /// NullReferenceException.
        /// </summary>
        public static void setProperty(object a, string prop, object val)
        {
            var field = a.GetType().GetField(prop, BindingFlags.NonPublic | BindingFlags.Instance);
            field.SetValue(a, val);
        }

        /// <summary>
        /// Same lookup as setProperty, returning the field's value as object; isReady uses it to
        /// read PlayerInventory._currentView.
        /// </summary>
        public static object getProperty(object a, string prop)
        {
            var field = a.GetType().GetField(prop, BindingFlags.NonPublic | BindingFlags.Instance);
            return field.GetValue(a);
        }

        /// <summary>
        /// Two steps: reads the non-public field prop from a, then sets the non-public field prop2
        /// on the object that field holds.
        /// </summary>
        public static void setSubProperty(object a, string prop, string prop2, object val)
        {
            var field1 = a.GetType().GetField(prop, BindingFlags.NonPublic | BindingFlags.Instance);
            var sub = field1.GetValue(a);
            var field2 = sub.GetType().GetField(prop2, BindingFlags.NonPublic | BindingFlags.Instance);
            field2.SetValue(sub, val);
        }

        /// <summary>
        /// Wraps a single argument in an array and defers to the array overload.
        /// </summary>
        public static void callSubFunc(object a, string prop, string func, object val)
        {
            callSubFunc(a, prop, func, new object[] { val });
        }

        /// <summary>
        /// Unlike callFunc, the method search here includes public methods as well as non-public
        /// ones; if several overloads share the name, GetMethod throws AmbiguousMatchException.
        /// </summary>
        public static void callSubFunc(object a, string prop, string func, object[] vals)
        {
            var field1 = a.GetType().GetField(prop, BindingFlags.NonPublic | BindingFlags.Instance);
            var sub = field1.GetValue(a);
            var info = sub.GetType().GetMethod(func, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
            info.Invoke(sub, vals);
        }

        public static void callFunc(object a, string func, object val)
        {
            callFunc(a, func, new object[] { val });
        }

        /// <summary>
        /// Finds only non-public instance methods; vals must match the method's parameters in count
        /// and type, or Invoke throws.
        /// </summary>
        public static void callFunc(object a, string func, object[] vals)
        {
            MethodInfo info = a.GetType().GetMethod(func, BindingFlags.NonPublic | BindingFlags.Instance);
            info.Invoke(a, vals);
        }

        public static object callAndReturnFunc(object a, string func, object val)
        {
            return callAndReturnFunc(a, func, new object[] { val });
        }

        /// <summary>
        /// Same lookup as callFunc, but returns Invoke's result: boxed for value types and null for
        /// a void method.
        /// </summary>
        public static object callAndReturnFunc(object a, string func, object[] vals)
        {
            MethodInfo info = a.GetType().GetMethod(func, BindingFlags.NonPublic | BindingFlags.Instance);
            return info.Invoke(a, vals);
        }
    }

    /// <summary>
    /// Harmony runs this before every FirstPersonCharacter.Update, keeping the instance that
    /// isReady and ForceCrouch use.
    /// </summary>
    [HarmonyPatch(typeof(FirstPersonCharacter), "Update")]
    class FirstPersonCharacterPatch
    {
        public static void Prefix(FirstPersonCharacter __instance)
        {
            Base.firstPersonCharacter = __instance;
        }
    }

    /// <summary>
    /// Captures the inventory that isReady inspects and the give-item effects search.
    /// </summary>
    [HarmonyPatch(typeof(PlayerInventory), "Update")]
    class PlayerInventoryPatch
    {
        public static void Prefix(PlayerInventory __instance)
        {
            Base.playerInventory = __instance;
        }
    }

    /// <summary>
    /// Captures the stats object whose health, fullness and infections the effects read and change.
    /// </summary>
    [HarmonyPatch(typeof(PlayerStats), "Update")]
    class PlayerStatsPatch
    {
        public static void Prefix(PlayerStats __instance)
        {
            Base.playerStats = __instance;
        }
    }

    /// <summary>
    /// Sets Cheats.DebugConsole before the console's Awake and keeps the console whose
    /// HandleConsoleInput the effects use for their commands.
    /// </summary>
    [HarmonyPatch(typeof(TheForest.DebugConsole), "Awake")]
    class DebugConsoleAwakePatch
    {
        public static void Prefix(TheForest.DebugConsole __instance)
        {
            Cheats.DebugConsole = true;
            Base.debugConsole = __instance;
        }
    }

    /// <summary>
    /// Repeats the same setup whenever a level loads, so the flag and the stored console follow a
    /// reloaded console.
    /// </summary>
    [HarmonyPatch(typeof(TheForest.DebugConsole), "OnLevelWasLoaded")]
    class OnLevelWasLoadedPatch
    {
        public static void Prefix(TheForest.DebugConsole __instance)
        {
            Cheats.DebugConsole = true;
            Base.debugConsole = __instance;
        }
    }

    /// <summary>
    /// Taking damage by ref lets the prefix change the value HitReal receives: with strength on, a
    /// hit of 12 reaches the original method as 1200.
    /// </summary>
    [HarmonyPatch(typeof(EnemyHealth), "HitReal")]
    class EnemyHitPatch
    {
        public static void Prefix(ref int damage)
        {
            if (Base.strength) damage = damage * 100;
        }
    }

    /// <summary>
    /// Captures the camera component whose followAnim flag isReady checks.
    /// </summary>
    [HarmonyPatch(typeof(camFollowHead), "Update")]
    class CamFollowHeadPatch
    {
        public static void Prefix(camFollowHead __instance)
        {
            Base.camFollowHead = __instance;
        }
    }

    /// <summary>
    /// Captures the animator control whose upsideDown flag isReady checks.
    /// </summary>
    [HarmonyPatch(typeof(playerAnimatorControl), "Update")]
    class PlayerAnimatorControlPatch
    {
        public static void Prefix(playerAnimatorControl __instance)
        {
            Base.playerAnimatorControl = __instance;
        }
    }

    /// <summary>
    /// Captures the atmosphere whose TimeOfDay ForceDay and ForceNight read and set.
    /// </summary>
    [HarmonyPatch(typeof(TheForestAtmosphere), "Update")]
    class TheForestAtmospherePatch
    {
        public static void Prefix(TheForestAtmosphere __instance)
        {
            Base.theForestAtmosphere = __instance;
        }
    }

    [HarmonyPatch(typeof(mutantController), "Update")]
    class MutantControllerPatch
    {
        public static void Prefix(mutantController __instance)
        {
            Base.mutantController = __instance;
        }
    }

    /// <summary>
    /// Captures the latest weaponInfo instance into Base.
    /// </summary>
    [HarmonyPatch(typeof(weaponInfo), "Update")]
    class WeaponInfoPatch
    {
        public static void Prefix(weaponInfo __instance)
        {
            Base.weaponInfo = __instance;
        }
    }

    /// <summary>
    /// Captures the HUD that every effect uses to show its message.
    /// </summary>
    [HarmonyPatch(typeof(HudGui), "Update")]
    class HudGuiPatch
    {
        public static void Prefix(HudGui __instance)
        {
            Base.hudGui = __instance;
        }
    }

    /// <summary>
    /// Runs the queued effect actions inside PlayerPreferences.Update, once for each call of that
    /// method.
    /// </summary>
    [HarmonyPatch(typeof(PlayerPreferences), "Update")]
    class EffectProcessing
    {
        public static void Prefix()
        {
            // Restores the field of view only on ready passes. With fovUpdateCount at 2, the first
            // pass sets fov true and leaves 1; the second sets fov true, then false, and leaves 0,
            // so fov stays true until the last restoring pass.
            if (Base.fovUpdateCount > 0)
            {
                if (Base.isReady())
                {
                    PlayerPreferences.Fov = Base.oldFov;
                    Base.fov = true;
                    if (Base.fovUpdateCount == 1) Base.fov = false;
                    Base.fovUpdateCount--;
                }
            }
            // With nothing queued the method returns early and ActionQueue is left as it is.
            if (CrowdControl.ActionQueue.Count == 0) return;
            // Collects actions that threw so they can be retried on a later call instead of being
            // lost.
            Queue<Action> failedActions = new Queue<Action>();
            while (CrowdControl.ActionQueue.Count > 0)
            {
                var action = CrowdControl.ActionQueue.Dequeue();
                try
                {
                    // Each action runs in the order it was queued; an exception skips only the
                    // rest of that action, not the ones after it.
                    action();
                }
                catch (System.Exception ex)
                {
                    failedActions.Enqueue(action);
                }
            }
            // Failed actions are put back by replacing ActionQueue with the failed queue, keeping
            // their order; when every action succeeded, the emptied queue stays in place.
            if (failedActions.Count > 0) CrowdControl.ActionQueue = failedActions;
        }
    }

    [MLCC_EffectData(
    ID = "curepoison",
    Name = "Cure Player Poison",
    Price = 50,
    Morality = Morality.Good,
    Description = "Cure the player's poison",
    Categories = new[] { "Player" }
    )]
    class CurePoison : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;
            try
            {
                // Retries unless at least one of the two infections is active; once queued, the
                // action cures both.
                if (!Base.playerStats.BloodInfection.Infected &&
                !Base.playerStats.FoodPoisoning.Infected)
                {
                    return EffectResult.Retry;
                }
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.playerStats.BloodInfection.Cure();
                    Base.playerStats.FoodPoisoning.Cure();
                    Base.hudGui.ShowTodoListMessage($"{effectInstance.user.name} cured your poison!");
                });
            }
            catch (System.Exception ex)
            {
                return EffectResult.Retry;
            }
            return EffectResult.Success;
        }
    }

    [MLCC_EffectData(
    ID = "decreasedifficulty",
    Name = "Decrease difficulty",
    Price = 50,
    Morality = Morality.Good,
    Description = "Decrease the game's difficulty level"
    )]
    class DecreaseDifficulty : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;
            try
            {
                // The difficulty name is captured now, so the queued action steps down from this
                // value, not from the difficulty at the moment it runs.
                var difficulty = GameSetup.Difficulty.ToString();
                // Peaceful is the first entry in the list, so there is nothing lower to step down
                // to.
                if (difficulty == "Peaceful") return EffectResult.Retry;
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    string[] diffs = new string[] { "Peaceful", "Normal", "Hard", "HardSurvival" };
                    // Steps one entry back and lowercases it: "Hard" is at index 2, so index 1
                    // gives "Normal", and the command sent is "setdifficultymode normal".
                    var newDifficulty = diffs[Array.IndexOf(diffs, difficulty) - 1].ToLower();
                    Base.debugConsole.HandleConsoleInput($"setdifficultymode {newDifficulty}");
                    Base.hudGui.ShowTodoListMessage($"{effectInstance.user.name} decreased the difficulty to {newDifficulty}!");
                });
            }
            catch (System.Exception ex)
            {
                return EffectResult.Retry;
            }
            return EffectResult.Success;
        }
    }

    [MLCC_EffectData(
    ID = "cloudy",
    Name = "Cloudy",
    Price = 50,
    Morality = Morality.Neutral,
    Description = "Change the weather to cloudy",
    Categories = new[] { "World" }
    )]
    class Cloudy : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;
            try
            {
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    // Two console commands are sent in this order: first the cloudy weather, then
                    // forcerain with the value 5.
                    Base.debugConsole.HandleConsoleInput($"forcerain cloudy");
                    Base.debugConsole.HandleConsoleInput($"forcerain 5");
                    Base.hudGui.ShowTodoListMessage($"{effectInstance.user.name} changed the weather to cloudy!");
                });
            }
            catch (System.Exception ex)
            {
                return EffectResult.Retry;
            }
            return EffectResult.Success;
        }
    }

    [MLCC_EffectData(
    ID = "forceday",
    Name = "Force Daytime",
    Price = 50,
    Morality = Morality.Neutral,
    Description = "Change the world to daytime",
    Categories = new[] { "World" }
    )]
    class ForceDay : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;
            try
            {
                // Retries when TimeOfDay is already within 20 of the target 0, wrapping past 360:
                // both 350 and 10 count as already day.
                if (Base.theForestAtmosphere.TimeOfDay >= 340f || Base.theForestAtmosphere.TimeOfDay <= 20f)
                {
                    return EffectResult.Retry;
                }
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    // The time is set inside the queued action, so the change happens during the
                    // game's update and not on the trigger call.
                    Base.theForestAtmosphere.TimeOfDay = 0;
                    Base.hudGui.ShowTodoListMessage($"{effectInstance.user.name} changed the time to day!");
                });
            }
            catch (System.Exception ex)
            {
                return EffectResult.Retry;
            }
            return EffectResult.Success;
        }
    }

    [MLCC_EffectData(
    ID = "forcenight",
    Name = "Force Nighttime",
    Price = 50,
    Morality = Morality.Neutral,
    Description = "Change the world to nighttime",
    Categories = new[] { "World" }
    )]
    class ForceNight : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;
            try
            {
                // Retries when TimeOfDay is already within 20 of the night target 180, that is,
                // between 160 and 200 inclusive.
                if (Base.theForestAtmosphere.TimeOfDay >= 160f && Base.theForestAtmosphere.TimeOfDay <= 200f)
                {
                    return EffectResult.Retry;
                }
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.theForestAtmosphere.TimeOfDay = 180f;
                    Base.hudGui.ShowTodoListMessage($"{effectInstance.user.name} changed the time to night!");
                });
            }
            catch (System.Exception ex)
            {
                return EffectResult.Retry;
            }
            return EffectResult.Success;
        }
    }

    [MLCC_EffectData(
    ID = "fullhealth",
    Name = "Full Health",
    Price = 50,
    Morality = Morality.Good,
    Description = "Fully heal the player",
    Categories = new[] { "Player" }
    )]
    class FullHealth : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            // Also retries while invin is set.
            if (!Base.isReady() || Base.invin) return EffectResult.Retry;
            try
            {
                // Retries at 90 health or above, so the effect only fires when it raises health by
                // more than 10 points.
                if (Base.playerStats.Health >= 90f)
                {
                    return EffectResult.Retry;
                }
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.playerStats.Health = 100f;
                    Base.hudGui.ShowTodoListMessage($"{effectInstance.user.name} fully healed you!");
                });
            }
            catch (System.Exception ex)
            {
                return EffectResult.Retry;
            }
            return EffectResult.Success;
        }
    }

    [MLCC_EffectData(
    ID = "fullness0",
    Name = "Empty Hunger Meter",
    Price = 50,
    Morality = Morality.Bad,
    Description = "Empty the player's hunger meter",
    Categories = new[] { "Player" }
    )]
    class Fullness0 : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;
            try
            {
                // Retries when Fullness is at or below 0.2; otherwise the console sets it to 0.
                if (Base.playerStats.Fullness <= 0.2)
                {
                    return EffectResult.Retry;
                }
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.debugConsole.HandleConsoleInput($"setstat Fullness 0");
                    Base.hudGui.ShowTodoListMessage($"{effectInstance.user.name} emptied your hunger meter!");
                });
            }
            catch (System.Exception ex)
            {
                return EffectResult.Retry;
            }
            return EffectResult.Success;
        }
    }

    [MLCC_EffectData(
    ID = "fullness100",
    Name = "Fill Hunger Meter",
    Price = 50,
    Morality = Morality.Good,
    Description = "Fill the player's hunger meter",
    Categories = new[] { "Player" }
    )]
    class Fullness100 : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;
            try
            {
                // Retries when Fullness is at or above 0.8; otherwise the console sets it to 100.
                if (Base.playerStats.Fullness >= 0.8)
                {
                    return EffectResult.Retry;
                }
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.debugConsole.HandleConsoleInput($"setstat Fullness 100");
                    Base.hudGui.ShowTodoListMessage($"{effectInstance.user.name} filled your hunger meter!");
                });
            }
            catch (System.Exception ex)
            {
                return EffectResult.Retry;
            }
            return EffectResult.Success;
        }
    }

    [MLCC_EffectData(
    ID = "givecash",
    Name = "Give Cash",
    Price = 50,
    Morality = Morality.Good,
    Description = "Give the player cash",
    Categories = new[] { "Items" }
    )]
    class GiveCash : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;
            try
            {
                List<InventoryItem> items = Base.playerInventory._possessedItems;
                for (int i = 0; i < items.Count; i++)
                {
                    // Only a full stack of item 38 blocks the effect; a partial stack, or none at
                    // all, lets the console add item 38.
                    if (items[i]._itemId == 38 && items[i]._amount == items[i].MaxAmount)
                    {
                        return EffectResult.Retry;
                    }
                }
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.debugConsole.HandleConsoleInput("additem 38");
                    Base.hudGui.ShowTodoListMessage($"{effectInstance.user.name} gave you cash!");
                });
            }
            catch (System.Exception ex)
            {
                return EffectResult.Retry;
            }
            return EffectResult.Success;
        }
    }

    [MLCC_EffectData(
    ID = "givechainsaw",
    Name = "Give Chainsaw",
    Price = 50,
    Morality = Morality.Good,
    Description = "Give the player a chainsaw",
    Categories = new[] { "Weapons", "Give Weapon" }
    )]
    class GiveChainsaw : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;
            try
            {
                List<InventoryItem> items = Base.playerInventory._possessedItems;
                for (int i = 0; i < items.Count; i++)
                {
                    // Any inventory entry with item id 261 blocks the effect, whatever its amount.
                    if (items[i]._itemId == 261)
                    {
                        return EffectResult.Retry;
                    }
                }
                // The queued action stashes the equipped weapon, then adds items 261 and 262
                // through the console.
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.playerInventory.StashEquipedWeapon(false);
                    Base.debugConsole.HandleConsoleInput("additem 261");
                    Base.debugConsole.HandleConsoleInput("additem 262");
                    Base.hudGui.ShowTodoListMessage($"{effectInstance.user.name} gave you a chainsaw!");
                });
            }
            catch (System.Exception ex)
            {
                return EffectResult.Retry;
            }
            return EffectResult.Success;
        }
    }

    [MLCC_EffectData(
    ID = "giveclimbingaxe",
    Name = "Give Climbing Axe",
    Price = 50,
    Morality = Morality.Good,
    Description = "Give the player a climbing axe",
    Categories = new[] { "Weapons", "Give Weapon" }
    )]
    class GiveClimbingAxe : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;
            try
            {
                List<InventoryItem> items = Base.playerInventory._possessedItems;
                for (int i = 0; i < items.Count; i++)
                {
                    // Any inventory entry with item id 138 blocks the effect.
                    if (items[i]._itemId == 138)
                    {
                        return EffectResult.Retry;
                    }
                }
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.playerInventory.StashEquipedWeapon(false);
                    Base.debugConsole.HandleConsoleInput("additem 138");
                    Base.hudGui.ShowTodoListMessage($"{effectInstance.user.name} gave you a climbing axe!");
                });
            }
            catch (System.Exception ex)
            {
                return EffectResult.Retry;
            }
            return EffectResult.Success;
        }
    }

    [MLCC_TimedEffectData(
    ID = "fakehits",
    Name = "Fake Hits",
    Duration = 30,
    Price = 50,
    Morality = Morality.Neutral,
    Description = "Slap the player a bunch of times",
    Categories = new[] { "Player" }
    )]
    class FakeHits : MLCC_TimedEffect
    {
        // Queues one hit right away; OnUpdate queues further hits for the rest of the duration.
        public override EffectResult OnStart(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;
            CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.debugConsole.HandleConsoleInput("fakehitplayer");
                    Base.hudGui.ShowTodoListMessage($"{effectInstance.user.name} is slapping you!");
                });
            return EffectResult.Success;
        }

        public override bool OnStop(CCEffectInstance effectInstance, bool force)
        {
            return true;
        }

        // Queues a hit when the shared counter reaches exactly 60. The reset to a random 0–19
        // happens only when the queued action runs, so the counter keeps climbing past 60 until
        // then and the check fires once per reset; after a reset to 15, the next hit is queued 45
        // updates later.
        public override void OnUpdate()
        {
            if (Base.hitCount == 60)
            {
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.debugConsole.HandleConsoleInput("fakehitplayer");
                Base.hitCount = Base.rnd.Next(0, 20);
                });
            }
            Base.hitCount++;
        }

        // Reports readiness to the timed-effect framework, using the same test the effects use
        // before they trigger.
        public override bool ShouldRun()
        {
            return Base.isReady();
        }
    }

    [MLCC_TimedEffectData(
    ID = "fastsprint",
    Name = "Fast Sprint Mode",
    Duration = 30,
    Price = 50,
    Morality = Morality.Neutral,
    Description = "Speed up the player's running significantly",
    Categories = new[] { "Player" }
    )]
    class FastSprint : MLCC_TimedEffect
    {
        public override EffectResult OnStart(CCEffectInstance effectInstance)
        {
            // Retries while crouchSprint is set, so it cannot overlap ForceCrouch or a second run
            // of itself.
            if (!Base.isReady() || Base.crouchSprint) return EffectResult.Retry;
            Base.crouchSprint = true;
            CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.debugConsole.HandleConsoleInput("speedyrun on");
                    Base.hudGui.ShowTodoListMessage($"{effectInstance.user.name} activated fast sprint mode!");
                });
            return EffectResult.Success;
        }

        public override bool OnStop(CCEffectInstance effectInstance, bool force)
        {
            CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.debugConsole.HandleConsoleInput("speedyrun off");
                });
            // The flag is cleared at once, while the "speedyrun off" command waits in the queue
            // until EffectProcessing runs it.
            Base.crouchSprint = false;
            return true;
        }

        public override void OnUpdate()
        {
            return;
        }

        public override bool ShouldRun()
        {
            return Base.isReady();
        }
    }

    [MLCC_TimedEffectData(
    ID = "forcecrouch",
    Name = "Force Crouch",
    Duration = 30,
    Price = 50,
    Morality = Morality.Neutral,
    Description = "Force the player to remain crouched",
    Categories = new[] { "Player" }
    )]
    class ForceCrouch : MLCC_TimedEffect
    {
        public override EffectResult OnStart(CCEffectInstance effectInstance)
        {
            if (!Base.isReady() || Base.crouchSprint) return EffectResult.Retry;
            Base.crouchSprint = true;
            // The preference is saved at start, before the queued action changes it, and OnStop's
            // queued action writes it back when it runs.
            Base.crouchToggle = PlayerPreferences.UseCrouchToggle;
            CrowdControl.ActionQueue.Enqueue(() =>
                {
                    PlayerPreferences.UseCrouchToggle = true;
                    Base.hudGui.ShowTodoListMessage($"{effectInstance.user.name} forced you to crouch!");
                });
            return EffectResult.Success;
        }

        public override bool OnStop(CCEffectInstance effectInstance, bool force)
        {
            CrowdControl.ActionQueue.Enqueue(() =>
                {
                    PlayerPreferences.UseCrouchToggle = Base.crouchToggle;
                });
            Base.crouchSprint = false;
            return true;
        }

        public override void OnUpdate()
        {
            // Queues a new action on every update, so ActionQueue gains one per OnUpdate call and
            // EffectProcessing re-applies crouch on each pass while the effect lasts.
            CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.firstPersonCharacter.crouch = true;
                });
        }

        public override bool ShouldRun()
        {
            return Base.isReady();
        }
    }
}
