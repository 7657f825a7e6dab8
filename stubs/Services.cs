/*
 * Stand-ins for the phone services the scripts call. None is rebuilt; each is plain:
 * - Google Play Games sign-in and leaderboards (GooglePlayGames, Social.localUser): signs in at
 *   once on this machine, keeps reported scores and achievement progress in memory, and its
 *   leaderboard and achievement screens print what they hold.
 * - Google Mobile Ads (banner, interstitial) and Unity Ads (rewarded video): a requested ad loads,
 *   Show prints that the ad is shown, a rewarded video ends Finished.
 * - Android Java (AndroidJavaClass, AndroidJavaObject): records the intent the script builds;
 *   startActivity prints the share sheet it would open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// Null until PlayGamesPlatform.Activate sets it, so localUser throws
        /// NullReferenceException before then; Unity's Social.Active supplies a default platform
        /// instead.
        /// </summary>
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active.localUser;
    }

    public class AndroidJavaObject
    {
        readonly string className;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// The constructor arguments are dropped in this stub, unlike Android, where they are
        /// passed to the Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

        /// <summary>
        /// Only setAction, setType, putExtra and startActivity are acted on, and the result is this
        /// object when it is a T, else default; a real call runs the Java method and returns what
        /// it returns.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "setAction") values["action"] = args[0];
            else if (methodName == "setType") values["type"] = args[0];
            else if (methodName == "putExtra") values[(string)args[0]] = args[1];
            else if (methodName == "startActivity") ((AndroidJavaObject)args[0]).ShowChooser();
            return this is T self ? self : default;
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            var result = new AndroidJavaObject(methodName == "parse" ? "android.net.Uri" : className);
            if (methodName == "parse") result.values["uri"] = args[0];
            if (methodName == "createChooser")
            {
                result.values["intent"] = args[0];
                result.values["title"] = args[1];
            }
            return (T)(object)result;
        }

        /// <summary>
        /// A string field gives its own name here, not the Java field's value, so a constant such
        /// as an intent action reads as the name asked for.
        /// </summary>
        public T GetStatic<T>(string fieldName) =>
            typeof(T) == typeof(string) ? (T)(object)fieldName : (T)(object)new AndroidJavaObject(fieldName);

        public override string ToString() => values.TryGetValue("uri", out object uri) ? uri.ToString() : className;

        void ShowChooser()
        {
            var intent = (AndroidJavaObject)values["intent"];
            string Extra(string key) => intent.values.TryGetValue(key, out object v) ? v.ToString() : "-";
            Console.WriteLine("[share sheet \"" + values["title"] + "\": " + Extra("action") + ", type " + Extra("type")
                + ", subject " + Extra("EXTRA_SUBJECT") + ", stream " + Extra("EXTRA_STREAM") + "]");
            Console.WriteLine("[share text: " + Extra("EXTRA_TEXT").Replace("\n", " / ") + "]");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static PlayGamesPlatform Instance { get; private set; }
        public static bool DebugLogEnabled { get; set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => Instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Instance = Instance ?? new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            callback(true);
        }

        public void ShowLeaderboardUI() => Show("leaderboards", scores.Select(s => s.Key + " " + s.Value));
        public void ShowAchievementsUI() => Show("achievements", achievements.Select(a => a.Key + " " + a.Value + "%"));

        static void Show(string title, IEnumerable<string> rows) =>
            Console.WriteLine("[" + title + ": " + (rows.Any() ? string.Join(", ", rows) : "none yet") + "]");
    }
}

namespace GoogleMobileAds.Api
{
    public enum AdPosition { BottomLeft }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    /// <summary>A requested ad loads at once; handlers added after LoadAd still hear of it.</summary>
    public abstract class Ad
    {
        EventHandler<EventArgs> loaded;
        protected bool isLoaded;
        public event EventHandler<EventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdLoaded
        {
            add
            {
                loaded += value;
                if (isLoaded) value(this, EventArgs.Empty);
            }
            remove => loaded -= value;
        }

        public void LoadAd(AdRequest request)
        {
            isLoaded = true;
            loaded?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void Show() => Console.WriteLine("[banner ad shown]");
        public void Destroy()
        {
            isLoaded = false;
            Console.WriteLine("[banner ad removed]");
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) { }
        public event EventHandler<EventArgs> OnAdClosed;
        public bool IsLoaded() => isLoaded;

        /// <summary>Shown, then closed by the player.</summary>
        public void Show()
        {
            Console.WriteLine("[interstitial ad shown]");
            isLoaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RewardBasedVideoAd { }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>
        /// Fixed to true in this stub, unlike Unity Ads, where it depends on the platform.
        /// </summary>
        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }
        public static void Initialize(string gameId, bool testMode) => isInitialized = true;
        public static bool IsReady() => isInitialized;

        public static void Show(ShowOptions options)
        {
            Console.WriteLine("[rewarded video ad shown]");
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
