/*
 * Runs the killallanimals console command for a viewer and shows the viewer's name on the HUD. Its
 * only precondition is that Base is ready, so it succeeds even when no animals are around. Retry
 * comes only from that check or from an exception while enqueueing.
 */
using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using System;
using WarpWorld.CrowdControl;

namespace TestEffectPack
{
    [MLCC_EffectData(ID = "killallanimals", Name = "Kill All Animals", Price = 50, Morality = Morality.NEUTRAL, Description = "Kill all animals near the player", Categories = new[] { "" })]
    class KillAllAnimals : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;

            try
            {
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.debugConsole.HandleConsoleInput("killallanimals");
                    Base.hudGui.ShowTodoListMessage(effectInstance.user.name + " killed all the animals!");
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
