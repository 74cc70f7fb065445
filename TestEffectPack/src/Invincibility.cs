/*
 * Keeps the player at full health for 60 seconds. OnStart claims the shared Base.invin flag, which
 * HitPlayer, LowHealth and KillPlayer check before they hurt the player, and OnStop releases it.
 */
using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using WarpWorld.CrowdControl;

namespace TestEffectPack
{
    [MLCC_TimedEffectData(ID = "invincibility", Name = "Invincibility", Duration = 60f, Price = 50, Morality = Morality.GOOD, Description = "Make the player invincible", Categories = new[] { "Player" })]
    class Invincibility : MLCC_TimedEffect
    {
        public override EffectResult OnStart(CCEffectInstance effectInstance)
        {
            if (!Base.isReady() || Base.invin) return EffectResult.Retry;

            Base.invin = true;

            CrowdControl.ActionQueue.Enqueue(() =>
            {
                Base.hudGui.ShowTodoListMessage(effectInstance.user.name + " made you invincible!");
            });

            return EffectResult.Success;
        }
        public override bool OnStop(CCEffectInstance effectInstance, bool force)
        {
            Base.invin = false;
            return true;
        }

        public override void OnUpdate()
        {
            // Health is checked on each update, and when it is under 100 a reset to 100f is
            // queued. Damage is therefore undone after the fact rather than blocked.
            if (Base.playerStats.Health < 100)
            {
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.playerStats.Health = 100f;
                });
            }
        }

        public override bool ShouldRun() => Base.isReady();
    }
}
