/*
 * Raises player gravity for the 60 second timed effect. The shared Base.gravity flag, also used by
 * LowGravity, lets only one gravity effect run at a time: OnStart retries while the flag is set,
 * then sets it and queues gravity 100f. OnStop clears the flag and queues gravity back to 10f.
 * OnUpdate does nothing, so 100f is written once and never reapplied during the run.
 */
using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using WarpWorld.CrowdControl;

namespace TestEffectPack
{
    [MLCC_TimedEffectData(ID = "highgravity", Name = "High Graviy", Duration = 60f, Price = 50, Morality = Morality.NEUTRAL, Description = "Raise the gravity", Categories = new[] { "" })]
    class HighGravity : MLCC_TimedEffect
    {
        public override EffectResult OnStart(CCEffectInstance effectInstance)
        {
            if (!Base.isReady() || Base.gravity) return EffectResult.Retry;

            Base.gravity = true;

            CrowdControl.ActionQueue.Enqueue(() =>
            {
                Base.firstPersonCharacter.gravity = 100f;
                Base.hudGui.ShowTodoListMessage(effectInstance.user.name + " increased the gravity!");
            });

            return EffectResult.Success;
        }
        public override bool OnStop(CCEffectInstance effectInstance, bool force)
        {
            Base.gravity = false;

            CrowdControl.ActionQueue.Enqueue(() =>
            {
                Base.firstPersonCharacter.gravity = 10f;
            });

            return true;
        }

        public override void OnUpdate() { }

        public override bool ShouldRun() => Base.isReady();
    }
}
