// Part of the Unity engine stand-in (not Unity's code): UnityEngine.Assertions, imported by the game but not called.
namespace UnityEngine.Assertions
{
    public static class Assert { }
}
