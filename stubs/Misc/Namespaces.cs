// Stand-in for GameAnalyticsSDK, Tactical.FSM and PEUtil: the scripts only import these namespaces
// (`using`), none of their members is called; one internal marker type makes each namespace exist.
namespace GameAnalyticsSDK
{
    internal static class NamespaceMarker { }
}

namespace Tactical.FSM
{
    internal static class NamespaceMarker { }
}

namespace PEUtil
{
    internal static class NamespaceMarker { }
}
