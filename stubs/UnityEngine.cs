// Stand-in for the game engine (Unity), which can't be had here: the bridge only names these
// types, so they are empty.
namespace UnityEngine
{
    public class GameObject { }

    public class Transform { }

    public struct Vector3 { }
}
