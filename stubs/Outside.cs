// Stand-ins for outside code that can't be had here: the ads SDK (UnityEngine.Advertisements),
// the maker's analytics/interstitial/billing kit (IntegrationManager: billing always answers
// unpaid), the third-party waypoint mover (hoMove), the play-service plug-in that JSUseExample
// talks to (PlayServicePlugin), and the namespaces that the scripts only name in a using.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        // Whether the network has an ad to give; the host's `ads on|off` sets it.
        internal static bool hasAds = true;
        public static void Initialize(string gameId) { isInitialized = true; }
        public static bool IsReady(string placementId) { return isInitialized && hasAds; }
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("Ad " + placementId + ": " + result);
            options?.resultCallback?.Invoke(result);
        }
        public static class Banner
        {
            public static void Show(string placementId) { Debug.Log("Banner shown"); }
            public static void Hide() { Debug.Log("Banner hidden"); }
        }
        internal static void Reset() { isInitialized = false; hasAds = true; }
    }
}

namespace UnityEngine.SceneManagement { internal static class Placeholder { } }
namespace UnityEngine.Networking { internal static class Placeholder { } }
namespace GUIAnimator { internal static class Placeholder { } }

public class IntegrationManager
{
    static IntegrationManager instance;
    public static IntegrationManager Instance { get { return instance ?? (instance = new IntegrationManager()); } }

    static void Log(string what) { Debug.Log("IntegrationManager: " + what); }
    public void LogEvent(string name) { Log("event " + name); }
    public void LogScreen(string name) { Log("screen " + name); }
    public void OnPauseAds(int id) { Log("pause ad " + id); }
    public void OnReplayAds(int id) { Log("replay ad " + id); }
    public void OnHomeAds(int id) { Log("home ad " + id); }
    public void OnPlayAd(int id) { Log("play ad " + id); }
    public void PurchaseConsumable(string productId) { Log("purchase " + productId + " refused: unpaid"); }
    public void PurchaseNonConsumable(string productId) { Log("purchase " + productId + " refused: unpaid"); }
}

// Moves its object through the waypoints, in a loop, at speed units a second while running.
public class hoMove : MonoBehaviour
{
    public float speed = 5f;
    public bool moveToPath;
    public Transform[] waypoints = new Transform[0];
    int next;
    bool running, paused;

    void Start() { running = true; }
    void Update()
    {
        if (!running || paused || waypoints.Length == 0) return;
        Vector3 target = waypoints[next].position;
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (transform.position == target) next = (next + 1) % waypoints.Length;
    }
    public void Pause() { paused = true; }
    public void Resume() { paused = false; running = true; }
    public void Stop() { running = false; paused = false; next = 0; }
    public override string Describe() { return (running && !paused ? "moving" : "stopped") + " to waypoint " + next + ", speed " + speed; }
}

// Answers a connect request by telling its own object that the player is connected.
public class PlayServicePlugin : MonoBehaviour
{
    public void ConnectToPlaySertivce() { SendMessage("PlayerConnectd"); }
}
