// Stand-in for Unity's ads service, which is not reached from here: an ad is a line on standard
// output, and it always finishes.
using System;

namespace UnityEngine.Advertisements;

public enum ShowResult { Finished, Skipped, Failed }

public class ShowOptions
{
    public Action<ShowResult> resultCallback;
    public bool pause;
}

public static class Advertisement
{
    static bool initialized;

    public static void Initialize(string gameId) => initialized = true;
    public static bool isReady(string placementId) => initialized;

    public static void Show(string placementId, ShowOptions showOptions = null)
    {
        Console.WriteLine("Ad: " + placementId);
        showOptions?.resultCallback?.Invoke(ShowResult.Finished);
    }
}
