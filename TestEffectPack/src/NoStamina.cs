/*
 * Drains stamina for the 60 second timed effect. OnStart claims the shared Base.stam flag, which
 * KillPlayer also checks and retries on, and OnStop releases it. OnUpdate queues stamina to 0f
 * whenever any is left, so stamina is pushed back to zero throughout the run.
 */
using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using WarpWorld.CrowdControl;

namespace TestEffectPack
{
    [MLCC_TimedEffectData(ID = "nostamina", Name = "No Stamina", Duration = 60f, Price = 50, Morality = Morality.BAD, Description = "Drain the player's stamina", Categories = new[] { "Player" })]
    class NoStamina : MLCC_TimedEffect
    {
        public override EffectResult OnStart(CCEffectInstance effectInstance)
        {
            if (!Base.isReady() || Base.stam) return EffectResult.Retry;

            // The flag is set here rather than in the queued action, so a second start that
            // arrives before that action runs already sees it and retries.
            Base.stam = true;
            CrowdControl.ActionQueue.Enqueue(() =>
            {
                Base.hudGui.ShowTodoListMessage(effectInstance.user.name + " drained your stamina!");
            });
            return EffectResult.Success;
        }
        public override bool OnStop(CCEffectInstance effectInstance, bool force)
        {
            Base.stam = false;
            return true;
        }

        public override void OnUpdate()
        {
            // Any stamina left is drained to 0 on each update while the effect runs.
            if (Base.playerStats.Stamina > 0)
            {
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.playerStats.Stamina = 0f;
                });
            }
        }

        public override bool ShouldRun() => Base.isReady();
    }
}
