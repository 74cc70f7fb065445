/*
 * Damages the player through the hitlocalplayer console command, passing it 10. It retries while
 * Base is not ready or while Invincibility holds Base.invin.
 */
using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using System;
using WarpWorld.CrowdControl;

namespace TestEffectPack
{
    [MLCC_EffectData(ID = "hitplayer", Name = "Hit Player", Price = 50, Morality = Morality.BAD, Description = "Hit the player", Categories = new[] { "Player" })]
    class HitPlayer : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady() || Base.invin) return EffectResult.Retry;

            try
            {
                // Health below 20 retries. At 25 the hit goes through; at 19 the effect waits, so
                // a hit is never started from that low a value.
                if (Base.playerStats.Health < 20)
                {
                    return EffectResult.Retry;
                }
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.debugConsole.HandleConsoleInput("hitlocalplayer 10");
                    Base.hudGui.ShowTodoListMessage(effectInstance.user.name + " hit you!");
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
