/*
 * Sets playerStats.Thirst to 0.0 for the effect named as filling the thirst meter, the mirror of
 * Hydration0, and names the viewer on the HUD.
 */
using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using System;
using WarpWorld.CrowdControl;

namespace TestEffectPack
{
    [MLCC_EffectData(ID = "hydration100", Name = "Fill Thirst Meter", Price = 50, Morality = Morality.GOOD, Description = "Fill the player's thirst meter", Categories = new[] { "Player" })]
    class Hydration100 : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;

            try
            {
                // Values at or below 0.2 retry because they are already near the 0.0 this effect
                // writes. A value of 0.1 retries, while 0.6 is queued to drop to 0.0.
                if (Base.playerStats.Thirst <= 0.2)
                {
                    return EffectResult.Retry;
                }
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.playerStats.Thirst = 0.0f;
                    Base.hudGui.ShowTodoListMessage(effectInstance.user.name + " filled your thirst meter!");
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
