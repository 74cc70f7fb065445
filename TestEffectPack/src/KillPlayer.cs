/*
 * Kills the player with killlocalplayer, showing the viewer's name first in the same queued
 * action. It retries while Base is not ready, while Invincibility holds Base.invin, or while
 * NoStamina holds Base.stam, so it never starts during either timed effect.
 */
using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using System;
using WarpWorld.CrowdControl;

namespace TestEffectPack
{
    [MLCC_EffectData(ID = "killplayer", Name = "Kill Player", Price = 50, Morality = Morality.BAD, Description = "Kill the player", Categories = new[] { "Player" })]
    class KillPlayer : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady() || Base.invin || Base.stam) return EffectResult.Retry;

            try
            {
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.hudGui.ShowTodoListMessage(effectInstance.user.name + " killed you!");
                    Base.debugConsole.HandleConsoleInput("killlocalplayer");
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
