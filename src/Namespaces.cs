// The game's own namespaces that some scripts import but take nothing from: the types those
// scripts use are global. (Util holds Singleton<T>, in Singleton.cs.)
namespace ValdaRa
{
}

namespace ProjectData
{
}

namespace easy
{
}

namespace Common
{
}

namespace EnumType
{
}
