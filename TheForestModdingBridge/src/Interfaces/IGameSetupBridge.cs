/*
 * Declares setters that each take one enum value from TheForest.Commons.Enums;
 * TitleSceneBridge.GameSetup holds the instance callers use.
 */
using UnityEngine;
using TheForest.Commons.Enums;

namespace TheForest.Modding.Bridge.Interfaces
{
    /// <summary>maps to GameSetup</summary>
    public interface IGameSetupBridge
    {
        void SetDifficulty(DifficultyModes difficulty);
        void SetGameType(GameTypes game);
        void SetInitType(InitTypes init);
        void SetMpType(MpTypes mpType);
        void SetPlayerMode(PlayerModes mode);
        void SetSlot(Slots slot);
    }
}
