// Stand-in for Unity Ads' UnityEngine.Monetization, only what src/CUnityAds.cs calls. Every placement is ready
// and an ad plays to its end at once: the finish callback gets ShowResult.Finished, unless a test sets
// Monetization.NextResult to Skipped or Failed for the next ad only.
namespace UnityEngine.Monetization
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public delegate void ShowAdFinishCallback(ShowResult finishState);

    public class ShowAdCallbacks
    {
        public ShowAdFinishCallback finishCallback;
    }

    public class PlacementContent
    {
        public PlacementContent(string placementId)
        {
            this.placementId = placementId;
        }

        public string placementId { get; private set; }
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public ShowAdPlacementContent(string placementId) : base(placementId)
        {
        }

        // The ad ends right away with Monetization.NextResult, which then goes back to Finished.
        public void Show(ShowAdCallbacks showAdCallbacks)
        {
            ShowResult tResult = Monetization.NextResult;
            Monetization.NextResult = ShowResult.Finished;
            if (showAdCallbacks != null && showAdCallbacks.finishCallback != null)
            {
                showAdCallbacks.finishCallback(tResult);
            }
        }
    }

    public static class Monetization
    {
        // Set by a test to end the next ad otherwise.
        public static ShowResult NextResult = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode)
        {
        }

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static PlacementContent GetPlacementContent(string placementId)
        {
            return new ShowAdPlacementContent(placementId);
        }
    }
}
