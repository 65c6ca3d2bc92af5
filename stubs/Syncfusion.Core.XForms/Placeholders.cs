// Stand-in for Syncfusion namespaces that the app only names in a `using` (paid licence, not served).
namespace Syncfusion.SfTabView.XForms
{
    internal static class Placeholder
    {
    }
}

namespace Syncfusion.XForms.EffectsView
{
    internal static class Placeholder
    {
    }
}
