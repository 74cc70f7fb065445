/*
 * Moves the game one step up the order Peaceful, Normal, Hard, HardSurvival by sending
 * setdifficultymode with the next name in lower case, then names the viewer on the HUD.
 */
using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using System;
using TheForest.Utils;
using WarpWorld.CrowdControl;

namespace TestEffectPack
{
    [MLCC_EffectData(ID = "increasedifficulty", Name = "Increase difficulty", Price = 50, Morality = Morality.BAD, Description = "Increase the game's difficulty level")]
    class IncreaseDifficulty : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;

            try
            {
                string currentDifficulty = GameSetup.Difficulty.ToString();
                // HardSurvival is the last entry, so retrying here keeps IndexOf + 1 inside the
                // four-entry array for every listed name.
                if (currentDifficulty == "HardSurvival") { return EffectResult.Retry; }
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    string[] difficulties = {"Peaceful", "Normal", "Hard", "HardSurvival"};
                    // For example, Normal is index 1, so index 2 gives Hard and the command
                    // becomes setdifficultymode hard. A name not in the list gives IndexOf -1 and
                    // so picks peaceful.
                    var nextDifficulty = difficulties[Array.IndexOf(difficulties, currentDifficulty) + 1].ToLower();
                    Base.debugConsole.HandleConsoleInput("setdifficultymode " + nextDifficulty);
                    Base.hudGui.ShowTodoListMessage(effectInstance.user.name + " increased the difficulty to " + nextDifficulty + "!");
                });
            }
            catch (Exception)
            {
                return EffectResult.Retry;
            }

            return EffectResult.Success;
        }
    }
}
