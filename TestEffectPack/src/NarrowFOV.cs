using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using WarpWorld.CrowdControl;

namespace TestEffectPack
{
    [MLCC_TimedEffectData(ID = "narrowfov", Name = "Narrow FOV", Duration = 30f, Price = 50, Morality = Morality.NEUTRAL, Description = "Force the FOV super narrow", Categories = new[] { "Player" })]
    class NarrowFOV : MLCC_TimedEffect
    {
        public override EffectResult OnStart(CCEffectInstance effectInstance)
        {
            if (!Base.isReady() || Base.fov) return EffectResult.Retry;

            // The flag is set at once and cleared by the last write-back after Stop, so a second
            // start while the effect runs cannot save the forced 30 as the old value.
            Base.fov = true;
            // The preference is saved before any update forces it to 30, so Stop can put it back.
            Base.oldFov = PlayerPreferences.Fov;

            CrowdControl.ActionQueue.Enqueue(() =>
            {
                Base.hudGui.ShowTodoListMessage(effectInstance.user.name + " narrowed the fov!");
            });

            return EffectResult.Success;
        }

        public override bool OnStop(CCEffectInstance effectInstance, bool force)
        {
            // The saved value is written straight away, while the update counter is set later
            // through the queue.
            PlayerPreferences.Fov = Base.oldFov;
            CrowdControl.ActionQueue.Enqueue(() =>
            {
                Base.fovUpdateCount = 200;
            });
            return true;
        }

        // The 30 is queued again on every update, so a preference change during the effect is
        // overwritten.
        public override void OnUpdate() 
        { 
            CrowdControl.ActionQueue.Enqueue(() =>
            {
                PlayerPreferences.Fov = 30.0f;
            });
        }

        public override bool ShouldRun() => Base.isReady();
    }
}
