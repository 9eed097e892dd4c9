// Stand-in for the Lean package's namespace: src/CGetFairyPanel.cs imports it and uses nothing of it.
namespace Lean
{
    // A namespace reaches another assembly only through a type in it; this one is not visible outside.
    internal static class Namespace
    {
    }
}
