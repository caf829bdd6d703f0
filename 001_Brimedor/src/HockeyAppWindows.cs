/*
 * Service singleton that holds the HockeyApp crash-upload settings: an API base address, an upload
 * path, a character limit, a log folder, and an app ID and secret that can be set in the
 * Inspector. Pausing the application calls the crash-sending step.
 */
using UnityEngine;
using PRIBEVAN;

public class HockeyAppWindows : ServiceSingleton<HockeyAppWindows>
{
    protected const string HOCKEYAPP_BASEURL = "https://rink.hockeyapp.net/api/2/apps/";
    protected const string HOCKEYAPP_CRASHESPATH = "/crashes/upload";
    protected const int MAX_CHARS = 199800;
    protected const string LOG_FILE_DIR = "/logs/";

    public string appID = "your-hockey-app-id";
    public string secret = "your-app-secret";

    protected override void InitializeService()
    {	}

    private void SendCrashesIfAvailable()
    {
        
	}

    public void OnApplicationPause()
    {
        SendCrashesIfAvailable();
    }

    private void DoneSendingCrashes()
    {
        
    }

    public void ShowFeedback()
    {
        
    }
}
