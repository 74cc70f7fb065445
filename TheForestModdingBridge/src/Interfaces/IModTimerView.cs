/*
 * Each setter pairs a visibility flag with optional text defaulting to null, while Toggle takes
 * only the flag; MainSceneBridge.UI.ModTimer holds one instance.
 */
using UnityEngine;

namespace TheForest.Modding.Bridge.Interfaces
{
    /// <summary>
    /// DEPRECATED
    /// </summary>
    /// <remarks>define UI primitives instead</remarks>
    public interface IModTimerView
    {
        void SetSubtitle(bool onOff, string text = null);

        void SetTimer(bool onOff, string text = null);

        void SetTitle(bool onOff, string text = null);

        void Toggle(bool onOff);
    }
}
