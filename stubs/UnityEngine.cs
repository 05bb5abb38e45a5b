// Stand-in for the Unity engine, which the game only imports.
namespace UnityEngine
{
    internal class Placeholder
    {
    }
}
