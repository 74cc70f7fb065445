/*
 * Holds static references shared by title-scene callers; each field stays null until assigned
 * elsewhere.
 */
namespace TheForest.Modding.Bridge
{
    public class TitleSceneBridge
    {
        public static Bridge.Interfaces.ITitleScene TitleScene;
        public static Bridge.Interfaces.IGameSetupBridge GameSetup;
        public static Bridge.Interfaces.ICheatsBridge Cheats;
    }
}
