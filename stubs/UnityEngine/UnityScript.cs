// Stand-in of the Unity engine's UnityScript.Lang namespace, which part 1's converted script imports
// but takes nothing from.
namespace UnityScript.Lang
{
    public static class UnityBuiltins { }
}
