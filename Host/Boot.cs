// The start: engine settings, the project context with the game's project installer, the first scene.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace Host
{
    /// <summary>
    /// Starts the game in this host: resets engine state, sets up the data folder, the server
    /// object and the DI project context, then loads the first scene.
    /// </summary>
    public static class Boot
    {
        // Where saves and PlayerPrefs live: LIFESIM_DATA, else ~/.lifesim.
        public static string DefaultDataFolder =>
            Environment.GetEnvironmentVariable("LIFESIM_DATA") is string d && d.Length > 0 ? d : EngineHost.DataFolder;

        // The payments server the game talks to (Server._baseUrl, its ping, the time request): LIFESIM_SERVER, else this machine.
        public static string ServerUrl =>
            Environment.GetEnvironmentVariable("LIFESIM_SERVER") is string s && s.Length > 0 ? s : "http://127.0.0.1:5080";

        public static void Start(string dataFolder, string serverUrl = null)
        {
            // Clearing the old context, engine, statics and prefab cache first lets Start run
            // again in the same process from a clean state.
            ProjectContext.Reset();
            EngineHost.Reset();
            ResetStatics();
            Prefabs.Clear();
            Directory.CreateDirectory(dataFolder);
            EngineHost.DataFolder = dataFolder;
            // The engine builds scenes and loads resources through these hooks, so they are set
            // before any scene loads.
            EngineHost.BuildScene = Scenes.Build;
            EngineHost.LoadResource = Prefabs.Load;

            serverUrl = serverUrl ?? ServerUrl;
            // Made inactive so both URLs are set before the Server component is activated.
            var server = Build.Go("Server", (Transform)null, false);
            // The ping URL is the base URL with a trailing slash.
            Build.Set(Build.Set(server.AddComponent<Server>(), "_baseUrl", serverUrl), "_pingUrl", serverUrl + "/");
            server.SetActive(true);

            // The installer sits under the project context, and its prefab fields are set next,
            // before InstallBindings runs.
            var installer = Build.Add<ProjectInstaller>(Build.Go("ProjectInstaller", ProjectContext.Instance.transform));
            Build.Set(installer, "_loadscreenPrefab", Prefabs.Get("Loadscreen"));
            Build.Set(installer, "_inAppScreenCameraPrefab", Prefabs.Get("InAppScreenCamera"));
            Build.Set(installer, "_popupManagerPrefab", Prefabs.Get("PopupManager"));
            Build.Set(installer, "_tutorialControllerPrefab", Prefabs.Get("TutorialController"));
            ProjectContext.Instance.Install(container =>
            {
                // Injecting the installer first gives it its dependencies before it binds.
                container.Inject(installer);
                installer.InstallBindings();
            });
            // The time service can only be resolved after binding; its request URL is built from
            // the same server URL.
            Build.Set(ProjectContext.Instance.Container.Resolve<InAppPurchasing.TimeService>(), "timeRequestUrl", serverUrl + "/api/json/utc/now");

            SceneManager.LoadScene(LevelId.Logo.ToString());
            EngineHost.Frame();
        }

        // A new process: the game's statics start as its code sets them.
        private static void ResetStatics()
        {
            SetStatic(typeof(InAppPurchasing.IAPValidationManager), "_instance", null);
            SetStatic(typeof(Gameplay.GameplaySceneMonitor), "FirstStart", true);
            SetStatic(typeof(Gameplay.AbstractClickActionPanel), "OnClickAction", (Action)(() => { }));
            SetStatic(typeof(MiniGames.AbstractMiniGameController), "_adsCounter", 0);
            SetStatic(typeof(MiniGames.Karaoke.KaraokeNote), "OnTutorialNoteActivate", (Action)(() => { }));
            SetStatic(typeof(MiniGames.Karaoke.KaraokeNote), "OnTutorialNoteClick", (Action)(() => { }));
            // and the services it signs in to know it no more
            Facebook.Unity.FB.LogOut();
            Application.quitRequested = false;
            typeof(AppodealAds.Unity.Api.Appodeal).GetProperty("IsInitialized").SetValue(null, false);
        }

        /// <summary>
        /// Finds a public or non-public static field by name and sets it; an unknown name makes
        /// GetField return null, so SetValue throws.
        /// </summary>
        private static void SetStatic(Type type, string field, object value) =>
            type.GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).SetValue(null, value);
    }
}
