/*
 * Kills enemies by running killallenemies and then killallworms from one queued action, with a HUD
 * message naming the viewer.
 */
using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using System;
using WarpWorld.CrowdControl;

namespace TestEffectPack
{
    [MLCC_EffectData(ID = "killallenemies", Name = "Kill All Enemies", Price = 50, Morality = Morality.BAD, Description = "Kill all enemies", Categories = new[] { "" })]
    class KillAllEnemies : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;

            try
            {
                // The counts come from Base.mutantController at trigger time. A null controller or
                // list throws, and the catch turns that into Retry.
                int cannibals = Base.mutantController.activeWorldCannibals.Count;
                int worms = Base.mutantController.activeWorms.Count;
                // The effect retries only when both activeWorldCannibals and activeWorms are
                // empty. With 0 cannibals and 2 worms, both commands still run.
                if (cannibals == 0 && worms == 0) { return EffectResult.Retry; }
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.debugConsole.HandleConsoleInput("killallenemies");
                    Base.debugConsole.HandleConsoleInput("killallworms");
                    Base.hudGui.ShowTodoListMessage(effectInstance.user.name + " killed all the enemies!");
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
