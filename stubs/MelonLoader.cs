// Stand-in for the mod loader, which can't be had here: its log writes to the console.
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
}
