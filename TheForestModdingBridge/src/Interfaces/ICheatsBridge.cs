/*
 * Declares cheat toggles, each taking one on/off flag; TitleSceneBridge.Cheats holds the instance
 * callers use.
 */
using UnityEngine;
using TheForest.Commons.Enums;

namespace TheForest.Modding.Bridge.Interfaces
{
    /// <summary>hijacked GameSettings.Instance.MyCheatManager</summary>
    public interface ICheatsBridge
    {
        void SetCreative(bool onoff);
        void SetGodMode(bool onoff);
        void SetInfiniteEnergy(bool onoff);
        void SetNoSurvival(bool onoff);
        void SetPermaDeath(bool onoff);
    }
}
