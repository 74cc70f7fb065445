// Stand-in for the mod loader, which can't be had here: the base class of a mod, and a log that
// writes to the console.
using System;

namespace MelonLoader
{
    public static class MelonLogger
    {
        public static void Msg(string message)
        {
            Console.WriteLine(message);
        }
    }

    public abstract class MelonMod
    {
        /// <summary>Called once when the loader has loaded the mod.</summary>
        public virtual void OnInitializeMelon() { }
    }
}
