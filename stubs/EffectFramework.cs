// Stand-in for the effect framework, which can't be had here: the types that effects derive from,
// describe themselves with and hand their game changes to. The host program plays its running part.
using System;
using System.Collections.Generic;
using WarpWorld.CrowdControl;

namespace WarpWorld.CrowdControl
{
    public enum EffectResult { Success, Retry }

    public enum Morality
    {
        Good, Neutral, Bad,
        GOOD = Good, NEUTRAL = Neutral, BAD = Bad
    }

    /// <summary>The viewer who asked for an effect.</summary>
    public class CCUser
    {
        public string name;
    }

    /// <summary>One viewer's request for an effect.</summary>
    public class CCEffectInstance
    {
        public CCUser user = new CCUser();
    }

    public static class CrowdControl
    {
        /// <summary>Game changes waiting to run inside the game's frame.</summary>
        public static Queue<Action> ActionQueue = new Queue<Action>();
    }
}

namespace ML_CrowdControl.Effects
{
    public abstract class MLCC_Effect
    {
        public abstract EffectResult OnTriggerEffect(CCEffectInstance effectInstance);
    }

    public abstract class MLCC_TimedEffect
    {
        public abstract EffectResult OnStart(CCEffectInstance effectInstance);

        public abstract bool OnStop(CCEffectInstance effectInstance, bool force);

        public abstract void OnUpdate();

        public abstract bool ShouldRun();
    }
}

namespace ML_CrowdControl.Effects.Data
{
    [AttributeUsage(AttributeTargets.Class)]
    public class MLCC_EffectDataAttribute : Attribute
    {
        public string ID;
        public string Name;
        public int Price;
        public Morality Morality;
        public string Description;
        public string[] Categories;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class MLCC_TimedEffectDataAttribute : MLCC_EffectDataAttribute
    {
        public float Duration;
    }
}
