/*
 * Drops the player's health to 1.0f and sends setstat Fullness 10 in one queued action, then names
 * the viewer on the HUD. It retries while Base is not ready or while Invincibility holds
 * Base.invin.
 */
using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using System;
using WarpWorld.CrowdControl;

namespace TestEffectPack
{
    [MLCC_EffectData(ID = "lowhealth", Name = "Low Health", Price = 50, Morality = Morality.BAD, Description = "Set the player to low health", Categories = new[] { "Player" })]
    class LowHealth : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady() || Base.invin) return EffectResult.Retry;
            try
            {
                // Health of 10 or less retries, so the effect is applied only from above 10. For
                // example, 50 is queued to drop to 1, while 8 waits.
                if (Base.playerStats.Health <= 10)
                {
                    return EffectResult.Retry;
                }
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.playerStats.Health = 1.0f;
                    Base.debugConsole.HandleConsoleInput("setstat Fullness 10");
                    Base.hudGui.ShowTodoListMessage(effectInstance.user.name + " lowered your health!");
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
