// Stand-in for the Unity engine: UnityEngine.Windows (EquipItemScript names the namespace but uses none of its types;
// one internal type makes the namespace exist in the compiled assembly).
namespace UnityEngine.Windows
{
    internal static class NamespaceMarker
    {
    }
}
