// Stand-in for the advert SDK's Unity bridge, which cannot run here: it prints each request and
// keeps it for tests to read. There is no video to show, so a rewarded video is reported watched
// to the end at once.
using System;
using System.Collections.Generic;

public class SDKManager
{
    static SDKManager instance;
    public readonly List<string> requests = new List<string>();

    public static SDKManager GetInstance() => instance ??= new SDKManager();

    public void AdShowRequest_Unity(int type, int adIndex, string param) =>
        Ask("AdShowRequest_Unity(" + type + ", " + adIndex + ", \"" + param + "\")");

    public void BannerController(bool show) => Ask("BannerController(" + show + ")");

    /// <summary>onClose gets whether the video was watched to the end.</summary>
    public void ShowRewardVideo(string param, Action<bool> onClose)
    {
        Ask("ShowRewardVideo(\"" + param + "\")");
        onClose(true);
    }

    void Ask(string request)
    {
        requests.Add(request);
        Console.WriteLine("[SDK] " + request);
    }
}
