// Stand-in for the Unity engine's social platform API (UnityEngine.SocialPlatforms): only so the
// scripts' `using` compiles; nothing in the game calls it.
namespace UnityEngine.SocialPlatforms
{
    internal enum TimeScope { }
}
