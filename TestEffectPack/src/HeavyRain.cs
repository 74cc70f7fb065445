/*
 * Sets the weather to heavy rain when a viewer triggers it, without checking the current weather.
 * It therefore retries only while Base is not ready or if enqueueing throws. The queued action
 * sends two forcerain commands, the word form first and then the numeric form, and then shows the
 * viewer's name on the HUD.
 */
using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using System;
using WarpWorld.CrowdControl;

namespace TestEffectPack
{
    [MLCC_EffectData(ID = "heavyrain", Name = "Heavy Rain", Price = 50, Morality = Morality.NEUTRAL, Description = "Change the weather to heavy rain", Categories = new[] { "World" })]
    class HeavyRain : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;

            try
            {
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.debugConsole.HandleConsoleInput("forcerain heavy");
                    Base.debugConsole.HandleConsoleInput("forcerain 4");
                    Base.hudGui.ShowTodoListMessage(effectInstance.user.name + " changed the weather to heavy rain!");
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
