/*
 * Switches the weather to light rain for a viewer without checking the current weather, so it
 * retries only while Base is not ready or if enqueueing throws. One queued action sends forcerain
 * light, then forcerain 2, and then shows the viewer's name on the HUD.
 */
using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using System;
using WarpWorld.CrowdControl;

namespace TestEffectPack
{
    [MLCC_EffectData(ID = "lightrain", Name = "Light Rain", Price = 50, Morality = Morality.NEUTRAL, Description = "Change the weather to light rain", Categories = new[] { "World" })]
    class LightRain : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;

            try
            {
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.debugConsole.HandleConsoleInput("forcerain light");
                    Base.debugConsole.HandleConsoleInput("forcerain 2");
                    Base.hudGui.ShowTodoListMessage(effectInstance.user.name + " changed the weather to light rain!");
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
