// Stand-in for the Stats package's namespace: src/CGardenPanel.cs, CGetFairyPanel.cs and CQuestPanel.cs import it
// and use nothing of it.
namespace Stats
{
    // A namespace reaches another assembly only through a type in it; this one is not visible outside.
    internal static class Namespace
    {
    }
}
