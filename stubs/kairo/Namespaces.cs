// Namespaces of the in-house framework that panel/MainPanel.cs imports but whose types it does not use.
namespace kairo.unity.prefab
{
}

namespace kairo.unity.task
{
}

namespace kairo.unity.panel
{
}

namespace kairo.unity.asset
{
}
