/*
 * Exposes one read-only timer view typed as IModTimerView.
 */
using UnityEngine;
using TheForest.Commons.Enums;

namespace TheForest.Modding.Bridge.Interfaces
{
    public interface IHudGui
    {
        IModTimerView __ModTimer { get; }
    }
}
