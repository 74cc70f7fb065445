/*
 * Sets playerStats.Thirst to 1.0 for the effect named as emptying the thirst meter, and shows the
 * viewer's name on the HUD.
 */
using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using System;
using WarpWorld.CrowdControl;

namespace TestEffectPack
{
    [MLCC_EffectData(ID = "hydration0", Name = "Empty Thirst Meter", Price = 50, Morality = Morality.BAD, Description = "Empty the player's thirst meter", Categories = new[] { "Player" })]
    class Hydration0 : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;

            try
            {
                // Thirst is a float compared here with the double 0.8. A value of 0.85 retries
                // because it is already near what this effect writes; 0.5 goes on and is queued to
                // become 1.0.
                if (Base.playerStats.Thirst >= 0.8)
                {
                    return EffectResult.Retry;
                }
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.playerStats.Thirst = 1.0f;
                    Base.hudGui.ShowTodoListMessage(effectInstance.user.name + " emptied your thirst meter!");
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
