/*
 * The project-level installer: binds the services that live for the whole run and calls the
 * installers of the game's parts. Bindings whose Initialize depends on another come after it
 * (achievements before what raises them, session info before the correctors and timers).
 */
using Advertisment;
using Analytics;
using Common.ContentService;
using Facebook;
using Feedback;
using GameSettings;
using InAppPurchasing;
using Localization;
using ParentalControl;
using PushNotifications;
using SoundsFramework;
using Tutorial;
using UnityEngine;
using UserData;
using Zenject;

public class ProjectInstaller : MonoInstaller
{
    /// <summary>
    /// Inspector-assigned prefabs; the bindings below turn each into one instance.
    /// </summary>
    [SerializeField] private GameObject _loadscreenPrefab;
    [SerializeField] private GameObject _inAppScreenCameraPrefab;
    [SerializeField] private GameObject _popupManagerPrefab;
    [SerializeField] private GameObject _tutorialControllerPrefab;

    public override void InstallBindings()
    {
        // Binds the existing LogManager.Instance instead of creating a new one.
        Container.Bind<LogSystem.LogManager>().FromInstance(LogSystem.LogManager.Instance).AsSingle();
        // AsSingle shares one instance of each contract across the whole project context.
        Container.Bind<IDebugService>().To<DebugService>().AsSingle();
        Container.Bind<ITimeService>().To<LocalTimeService>().AsSingle();
        Container.Bind<ISystemDialogService>().To<SystemDialogService>().AsSingle();
        Container.Bind<ITextInput>().To<TextInput>().AsSingle();
        Container.Bind<IInternetConnection>().To<InternetConnection>().AsSingle();
        // BindInterfacesAndSelfTo also binds every interface the type implements, so Zenject calls
        // its IInitializable, ITickable or IDisposable methods where it has them, and the type can
        // be injected by either name.
        Container.BindInterfacesAndSelfTo<DeviceInfo>().AsSingle();
        Container.Bind<Settings>().AsSingle();
        Container.BindInterfacesAndSelfTo<GraphicPlatformController>().AsSingle();
        Container.BindInterfacesAndSelfTo<ScreenNeverSleep>().AsSingle();

        LocalizationInstaller<LocalizationController>.Install(Container);
        Container.Bind<IAskForConsent>().To<AskForConsent>().AsSingle();
        // The level changer is installed with LoadscreenManager and the load screen prefab given
        // as arguments.
        LevelChangerInstaller.Install<LoadscreenManager>(Container, _loadscreenPrefab);
        SoundInstaller.Install(Container, true);

        // NonLazy creates the popup manager at startup instead of on its first injection.
        Container.Bind<PopupManager>().FromComponentInNewPrefab(_popupManagerPrefab).AsSingle().NonLazy();

        // FromNewComponentOnNewGameObject creates a fresh GameObject that holds the component.
        Container.BindInterfacesAndSelfTo<FacebookService>().FromNewComponentOnNewGameObject().AsSingle().NonLazy();
        Container.Bind<IAnalyticsService>().To<AnalyticsBackend>().AsSingle();

        InAppPurchasingInstaller.Install(Container, _inAppScreenCameraPrefab);
        ContentServiceInstaller.Install(Container);
        // The generic arguments choose the concrete types: AdvertismentController, with
        // AppodealAdBehavior as the ad back end.
        AdvertismentInstaller<AdvertismentController, AppodealAdBehavior>.Install(Container);
        ParentalControlInstaller<NumericParentalControl>.Install(Container);
        // LifeSimFeedbackRequestChecker always returns false, so no feedback request is ever
        // reported.
        FeedbackInstaller<FeedbackController, LifeSimFeedbackRequestChecker>.Install(Container);
        LocalPushNotificationInstaller<LifeSimPushController, LifeSimPushRequestChecker>.Install(Container);
        GlobalPushNotificationInstaller.Install(Container);
        Container.Bind<IOSNativeReview>().AsSingle();

        // Created from its prefab at startup through NonLazy.
        Container.Bind<TutorialController>().FromComponentInNewPrefab(_tutorialControllerPrefab).AsSingle().NonLazy();
        Container.BindInterfacesAndSelfTo<User>().AsSingle();
        Container.BindInterfacesAndSelfTo<AchivementsService>().AsSingle();
        Container.BindInterfacesAndSelfTo<UserSessionInfoService>().AsSingle();
        Container.BindInterfacesAndSelfTo<UserWalletService>().AsSingle();
        Container.Bind<UserWorkService>().AsSingle();
        Container.Bind<UserPersonalityService>().AsSingle();
        Container.BindInterfacesAndSelfTo<UserActivitiesService>().AsSingle();
        Container.BindInterfacesAndSelfTo<UserEquipmentService>().AsSingle();
        Container.BindInterfacesAndSelfTo<UserCorrectorsAndTimers>().AsSingle();
        Container.Bind<UserRequirementService>().AsSingle();
        Container.Bind<MiniGamesService>().AsSingle();
        Container.Bind<PersonLookFactory>().AsSingle();
        Container.Bind<CheatsService>().AsSingle();

        // These three are NonLazy, so they exist from startup; AppTimeCounterService sits on its
        // own GameObject so that it gets Update and application pause and quit callbacks.
        Container.BindInterfacesAndSelfTo<FacebookAnalytics>().AsSingle().NonLazy();
        Container.Bind<AppTimeCounterService>().FromNewComponentOnNewGameObject().AsSingle().NonLazy();
        Container.BindInterfacesAndSelfTo<AnalyticsBaseEventsSender>().AsSingle().NonLazy();
    }
}
