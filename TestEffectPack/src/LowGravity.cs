/*
 * Lowers gravity to 0.01f for the 60 second timed effect, sharing the Base.gravity flag with
 * HighGravity so the two never overlap. While it runs, OnUpdate queues jumpHeight 25f and turns
 * fall damage off on every update. OnStop clears the flag and queues gravity 10f, jumpHeight 2.0f
 * and fall damage back on.
 */
using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using WarpWorld.CrowdControl;

namespace TestEffectPack
{
    [MLCC_TimedEffectData(ID = "lowgravity", Name = "Low Gravity", Duration = 60f, Price = 50, Morality = Morality.NEUTRAL, Description = "Lower the gravity", Categories = new[] { "" })]
    class LowGravity : MLCC_TimedEffect
    {
        public override EffectResult OnStart(CCEffectInstance effectInstance)
        {
            if (!Base.isReady() || Base.gravity) return EffectResult.Retry;

            Base.gravity = true;

            CrowdControl.ActionQueue.Enqueue(() =>
            {
                Base.firstPersonCharacter.gravity = 0.01f;
                Base.hudGui.ShowTodoListMessage(effectInstance.user.name + " lowered the gravity!");
            });

            return EffectResult.Success;
        }
        // The restore values are fixed constants rather than values saved at start, and force does
        // not change what is queued.
        public override bool OnStop(CCEffectInstance effectInstance, bool force)
        {
            Base.gravity = false;

            CrowdControl.ActionQueue.Enqueue(() =>
            {
                Base.firstPersonCharacter.gravity = 10f;
                Base.firstPersonCharacter.jumpHeight = 2.0f;
                Base.firstPersonCharacter.allowFallDamage = true;
            });

            return true;
        }

        // These writes are queued again on each update rather than once in OnStart, so they keep
        // being reapplied throughout the run.
        public override void OnUpdate()
        {
            CrowdControl.ActionQueue.Enqueue(() =>
            {
                Base.firstPersonCharacter.jumpHeight = 25f;
                Base.firstPersonCharacter.allowFallDamage = false;
            });
        }

        public override bool ShouldRun() => Base.isReady();
    }
}
