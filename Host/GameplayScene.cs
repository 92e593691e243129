// The Gameplay scene: the world (house, character, transport, pet), the top bar (wallet, age), the bottom
// panel's screen buttons, the screens with their pages, and the tutorial managers that point at them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Gameplay;
using Gameplay.BottomPanel;
using Gameplay.Gui;
using Gameplay.Gui.Wallet;
using Tutorial;
using UnityEngine;
using static Host.GameplayKit;
using static Host.PopupKit;
using Screen = Gameplay.Screen;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Picks the scene's music track, then builds everything else through GameplayScene.Make.
        /// </summary>
        private static void BuildGameplay(SceneBuilder scene)
        {
            scene.Music("music_main");
            GameplayScene.Make(scene);
        }
    }

    internal static class GameplayScene
    {
        public static void Make(SceneBuilder scene)
        {
            // Two orthographic cameras: UiCamera also carries the tk2dCamera that GUIController
            // receives as its only tk2d camera, while GameCamera is built bare.
            var root = scene.Root("Gameplay");
            var uiCamera = Build.Go("UiCamera", root).AddComponent<Camera>();
            uiCamera.orthographic = true;
            Build.Go("GameCamera", root).AddComponent<Camera>().orthographic = true;
            var gui = Part<GUIController>(Build.Go("Gui", root), "_uiCamera", uiCamera,
                "_tk2dCameras", new List<tk2dCamera> { uiCamera.gameObject.AddComponent<tk2dCamera>() }).gameObject;
            // Handed to GameplayIntaller at the end, together with the GUI, the screens factory
            // and the world.
            var sceneController = ChildPart<GameplaySceneController>(root, "GameplaySceneController");

            // World: the house from the equipment, the character at its place, transport and pet.
            var worldGo = Build.Go("World", root);
            var world = Part<GameplayWorld>(worldGo, "_houseParent", Build.Go("HouseParent", worldGo).transform);
            var characters = Build.Go("Characters", worldGo);
            // Characters is both the controller's holder and its own _characterParent, and the
            // gameplay tutorial later gets this same object as _character.
            Part<Gameplay.CharacterController>(characters, "_characterParent", characters.transform);
            ChildPart<GameplayTransport>(worldGo, "Transport");
            ChildPart<GameplayPet>(worldGo, "Pet");
            ChildPart<RandomEventsVisualHandler>(worldGo, "Weather");
            ChildPart<TimeMonitor>(root, "TimeMonitor");

            // Top bar: wallet views (labels hold their format strings), age, ads and settings buttons.
            var top = Build.Go("TopPanel", gui);
            // The top bar sits 5 units up and the bottom panel 5 down; the installer anchors at
            // the end are placed at 4.5, 4 and -4.5.
            top.transform.localPosition = new Vector3(0, 5, 0);
            // Each format string becomes the label's first text; the energy one takes three
            // values, and the health and happiness ones take two.
            var money = View<MoneyWalletView>(top, "MoneyView", "Money {0} $");
            var energy = View<EnergyWalletView>(top, "EnergyView", "Energy {0}/{1}{2}");
            // Health and happiness views also get their three state icons, each set under its own
            // holder child.
            var health = View<HealthWalletView>(top, "HealthButton", "Health {0}/{1}", "_iconsData", Icons(top, "HealthIcons"));
            var happiness = View<HappinessWalletView>(top, "HappinessButton", "Happiness {0}/{1}", "_iconsData", Icons(top, "HappinessIcons"));
            var age = View<UserAgeView>(top, "AgeView", "");
            // The ads button component goes on MoneyAdsButton, the parent of visual, and gets that
            // child as its visual object plus a reward label inside it.
            var adsVisual = Build.Go("visual", Build.Go("MoneyAdsButton", top));
            Part<GameplayAdsButton>(adsVisual.transform.parent.gameObject, "_visualObj", adsVisual, "_rewardLabel", Label(adsVisual, "reward", ""));
            ChildPart<PopupOpenButton>(top, "SettingsButton", "_popupId", PopupId.Settings);
            // Kept for the back button installer, which receives its tk2dUIItem.
            var closeApp = ChildPart<CloseAppButton>(top, "CloseAppButton");
            // The cheats (on in a release build too, CheatsService.CheatsAvailable): a button switches their on-screen panel.
            var cheats = ChildPart<GameplayCheats>(root, "Cheats");
            // The cheats' shop goods view starts inactive.
            Build.Set(cheats, "_shopGoodsView", Build.Go("ShopGoodsView", cheats.gameObject, false));
            // CheatsButton is wired to the cheats object with the method name SwitchState.
            Build.Button(top, "CheatsButton", cheats.gameObject, "SwitchState");

            // Bottom panel: the screen buttons.
            var bottom = Build.Go("BottomPanel", gui);
            bottom.transform.localPosition = new Vector3(0, -5, 0);
            // Relations, shop, map and achievements buttons are plain ScreenShowButtons told their
            // screen by _screenId; career and work use their own button types and get no screen id
            // here.
            BottomButton<ScreenShowButton>(bottom, "RelationsButton", "Relations", "_screenId", ScreenId.relations);
            var career = BottomButton<ScreenCareerButton>(bottom, "CareerButton", "Career");
            // Career, work and achievements buttons also get notify icons; the work one uses a
            // "new job!" label as its _icon.
            Build.Add<CareerNotifyIcon>(career.gameObject);
            var work = BottomButton<ScreenWorkShowButton>(bottom, "WorkButton", "Work");
            Part<WorkNotifyIcon>(work.gameObject, "_icon", Label(work.gameObject, "icon", "new job!").gameObject);
            var shop = BottomButton<ScreenShowButton>(bottom, "ShopButton", "Shop", "_screenId", ScreenId.shop);
            BottomButton<ScreenShowButton>(bottom, "MapButton", "Map", "_screenId", ScreenId.map);
            var achievements = BottomButton<ScreenShowButton>(bottom, "AchievementsButton", "Achievements", "_screenId", ScreenId.achivements);
            Build.Add<AchievementsNotifyIcon>(achievements.gameObject);

            var anchors = Build.Go("Anchors", gui);
            // Makes an anchor child at height y; it is used only when the GUI positions installer
            // is built at the end.
            Transform Anchor(string name, float y)
            {
                var anchor = Build.Go(name, anchors).transform;
                anchor.localPosition = new Vector3(0, y, 0);
                return anchor;
            }

            // Built before the screens, so it gets only objects made above: button UI items
            // through UiItem, the money view and the characters object.
            ChildPart<TutorialManagerGameplay>(gui, "TutorialGameplay", "_careerButtonUiItem", career.UiItem(),
                "_healthButtonUiItem", health.UiItem(), "_happinessButtonUiItem", happiness.UiItem(),
                "_moneyCurrencyView", money.gameObject, "_character", characters);

            // Screens: each a hidden object with its pages, shown by the scene controller.
            var screens = Build.Go("Screens", gui);

            // Health and happiness share one screen, with a page each and two tabs switching
            // between them; the health page lists UserActionType.Energy actions.
            var healthScreen = Build.Go("HappinessAndHealthScreen", screens, false);
            var happinessPage = ActionPage<HappinessActionsPage>(healthScreen, "HappinessPage", UserActionType.Happiness, UserActivityType.None);
            var healthPage = ActionPage<HealthActionsPage>(healthScreen, "HealthPage", UserActionType.Energy, UserActivityType.None);
            // Each tutorial manager sits on the page it explains; the happiness one also gets the
            // health button from the top bar.
            Part<TutorialManagerHappinessScreen>(happinessPage.gameObject, "_happinessWalletView", happiness.gameObject,
                "_happinessActionsPage", happinessPage, "_healthButton", health.UiItem());
            // The energy timer label is the energy view's own _label, read back by field name.
            Part<TutorialManagerHealthScreen>(healthPage.gameObject, "_healthWalletView", health.gameObject, "_moneyWalletView", money.gameObject,
                "_energyTimerLabel", ((Component)Build.Get(energy, "_label")).gameObject, "_healthActionsPage", healthPage);
            Tab(healthScreen, "HappinessTab", ScreenId.happinessAndHealth, "_happinessAndHealthPageId", ScreenHappinessAndHealthPageId.Happiness);
            Tab(healthScreen, "HealthTab", ScreenId.happinessAndHealth, "_happinessAndHealthPageId", ScreenHappinessAndHealthPageId.Health);

            var relationsScreen = Build.Go("RelationsScreen", screens, false);
            ActionPage<RelationsActionsPage>(relationsScreen, "RelationsPage", UserActionType.Relations, UserActivityType.Relations);

            var careerScreen = Build.Go("CareerScreen", screens, false);
            // Each career activity gets a page, a page tutorial and a tab; the page type and the
            // action type are both found by the activity's name.
            foreach (var (activity, pageId) in new[] { (UserActivityType.Politics, ScreenActivitiesPageId.Politics),
                         (UserActivityType.ShowBusiness, ScreenActivitiesPageId.ShowBusiness), (UserActivityType.StartUp, ScreenActivitiesPageId.StartUp) })
            {
                // Resolves e.g. Gameplay.PoliticsActionsPage in Assembly-CSharp, so each activity
                // needs a page class named Gameplay.<activity>ActionsPage there.
                var type = Type.GetType("Gameplay." + activity + "ActionsPage, Assembly-CSharp");
                // The action type is parsed from the same name, e.g. ShowBusiness to
                // UserActionType.ShowBusiness, so both enums have to share these member names; the
                // page is a list page with panels.
                var page = (AbstractUserActivityPage)Page(type, careerScreen, activity + "Page", true,
                    "_actionType", Enum.Parse(typeof(UserActionType), activity.ToString()), "_userActivityType", activity);
                // The career tutorial gets the energy view, the age view and the transform of the
                // age view's own label.
                Part<TutorialManagerCareerScreen>(page.gameObject, "_careerPage", page, "_energyCurrencyView", energy.gameObject,
                    "_ageView", age.gameObject, "_ageLabel", ((Component)Build.Get(age, "_label")).transform);
                // The tab shows the raw enum name, e.g. "ShowBusiness", and carries its activity
                // and career page id.
                Label(ChildPart<UserActivityView>(careerScreen, activity + "Tab", "_userActivityType", activity, "_pageId", pageId).gameObject, "name", activity.ToString());
            }

            var shopScreen = Build.Go("ShopScreen", screens, false);
            // The goods info with its buy button is the screen's, shared by the pages (awake before a page shows).
            var infoGo = Build.Go("info", shopScreen);
            var buyGo = Build.Go("BuyButton", infoGo);
            var price = Build.Go("ingamePrice", buyGo);
            var sale = Build.Go("sale", buyGo);
            // The buy button has a price part and a sale part, each with its own label.
            var buy = Part<ShopGoodButton>(buyGo, "_ingamePriceObj", price, "_ingamePriceLabel", Label(price, "label", ""),
                "_saleObject", sale, "_saleValueLabel", Label(sale, "label", ""));
            // Casino.Set runs on _shopGoodsPageClothes before the clothes page exists; the page
            // needs info, and info needs the button, so the real page is set just after it is
            // built.
            Casino.Set(buy, "_shopGoodsPageClothes", null);
            var info = Part<ShopGoodsInfo>(infoGo, "_shopGoodButton", buy);
            var clothesPage = ShopPage(shopScreen, ShopGoodsType.Clothes, info);
            Build.Set(buy, "_shopGoodsPageClothes", clothesPage);
            // The other three goods pages share the same info object.
            foreach (var goods in new[] { ShopGoodsType.Transport, ShopGoodsType.House, ShopGoodsType.Pet })
                ShopPage(shopScreen, goods, info);
            // Tab page ids are parsed from the goods name, so ScreenShopPageId must have Clothes,
            // Transport, House and Pet members.
            foreach (var goods in new[] { ShopGoodsType.Clothes, ShopGoodsType.Transport, ShopGoodsType.House, ShopGoodsType.Pet })
                Tab(shopScreen, goods + "Tab", ScreenId.shop, "_shopPageId", Enum.Parse(typeof(ScreenShopPageId), goods.ToString()));
            // The shop tutorial lives on the clothes page and gets that page's character parent,
            // set up by ShopPage, as its character object, along with the buy and work buttons' UI
            // items.
            Part<TutorialManagerShopScreen>(clothesPage.gameObject, "_moneyCurrencyView", money.gameObject,
                "_characterGameObject", ((Transform)Build.Get(clothesPage, "_characterParent")).gameObject,
                "_buyButton", buy.UiItem(), "_workButton", work.UiItem());

            var workScreen = Build.Go("WorkScreen", screens, false);
            // Fast work has its own page and tab; the three activity work pages follow, each
            // loading its panels from the Panels/WorkPagePanel prefab, which renames every panel
            // after its work id.
            var fastWork = ActionPage<FastWorkActionsPage>(workScreen, "FastWorkPage", UserActionType.FastWork, UserActivityType.None);
            Part<TutorialManagerFastWorkScreen>(fastWork.gameObject, "_moneyCurrencyView", money.gameObject,
                "_fastWorkActionsPage", fastWork, "_shopButton", shop.UiItem());
            Tab(workScreen, "FastWorkTab", ScreenId.work, "_workPageId", ScreenWorkPageId.fastWork);
            foreach (var activity in new[] { UserActivityType.Politics, UserActivityType.ShowBusiness, UserActivityType.StartUp })
            {
                var page = Page<WorkPage>(workScreen, activity + "WorkPage", true, "_userActivityType", activity, "_workPanelPrefab", Prefabs.Get("Panels/WorkPagePanel"));
                Part<TutorialManagerWorkScreen>(page.gameObject, "_workPage", page);
                // Work tab ids are parsed from the activity name, so ScreenWorkPageId needs
                // Politics, ShowBusiness and StartUp.
                Tab(workScreen, activity + "WorkTab", ScreenId.work, "_workPageId", Enum.Parse(typeof(ScreenWorkPageId), activity.ToString()));
            }

            // Map: the buildings on a draggable map; each bubble label names its building.
            var mapScreen = Build.Go("MapScreen", screens, false);
            // MapPage is created hidden; Map inside it holds the scroll area, and MapContainer
            // holds the buildings.
            var map = Build.Go("Map", Build.Go("MapPage", mapScreen, false));
            var mapContainer = Build.Go("MapContainer", map);
            // Every building gets its title both as _buildingId and as its bubble label text; the
            // first three are timed mini games, the casino uses the roulette game, and the last
            // two open a character editor popup.
            var buildings = new List<AbstractMapButton>
            {
                Building<MapMiniGameWithTimerButton>(mapContainer, "GymButton", "Gym", "_miniGameId", MiniGameId.gym),
                Building<MapMiniGameWithTimerButton>(mapContainer, "KaraokeButton", "Karaoke", "_miniGameId", MiniGameId.karaoke),
                Building<MapMiniGameWithTimerButton>(mapContainer, "ExchangeButton", "Stock exchange", "_miniGameId", MiniGameId.exchange),
                Building<MapCasinoButton>(mapContainer, "CasinoButton", "Casino", "_miniGameId", MiniGameId.roulette),
                Building<MapCharacterEditorButton>(mapContainer, "BarbershopButton", "Barbershop", "_popupId", PopupId.Barbershop),
                Building<MapCharacterEditorButton>(mapContainer, "PlasticSurgeryButton", "Plastic surgery", "_popupId", PopupId.PlasticSurgery),
            };
            // The map scrolls MapContainer over a 1600 by 2400 native size and receives the
            // buildings list.
            var mapArea = Part<ScreenMapScrollableArea>(map, "_container", mapContainer.transform, "_mapNativeSize", new Vector2(1600, 2400), "_miniGameButtons", buildings);
            // MapScreenPage goes on MapPage, the parent of Map, so MakeScreen finds it as the map
            // screen's page.
            var mapPage = Part<MapScreenPage>(map.transform.parent.gameObject, "_mapScrollableArea", mapArea);
            Casino.Set(mapPage, "_scrollableArea", null);

            var achievementsScreen = Build.Go("AchievementsScreen", screens, false);
            Page<AchivementsPage>(achievementsScreen, "AchievementsPage", true);

            // Runs after every page is built, since MakeScreen collects the pages below each
            // screen, inactive ones included, at this point; only the shop screen uses ScreenShop.
            ChildPart<ScreensFactory>(screens, "ScreensFactory",
                "_happinessAndHealthScreen", MakeScreen<Screen>(healthScreen), "_relationsScreen", MakeScreen<Screen>(relationsScreen),
                "_activitiesScreen", MakeScreen<Screen>(careerScreen), "_shopScreen", MakeScreen<ScreenShop>(shopScreen),
                "_workScreen", MakeScreen<Screen>(workScreen), "_mapScreen", MakeScreen<Screen>(mapScreen),
                "_achivementScreen", MakeScreen<Screen>(achievementsScreen));

            var installers = scene.Root("Installers");
            // The screens factory is looked up including inactive children.
            scene.Installer<GameplayIntaller>(Part<GameplayIntaller>(installers, "_gameplaySceneController", sceneController,
                "_guiController", gui.GetComponent<GUIController>(), "_screensFactory", screens.GetComponentInChildren<ScreensFactory>(true), "_gameplayWorld", world).gameObject);
            // GUI positions: the bottom anchor at -4.5, the top one at 4.5 and the small top one
            // at 4; the salary popup shows at the money view.
            scene.Installer<GameplayGuiWpsInstaller>(Part<GameplayGuiWpsInstaller>(installers, "_bottomPanelViewAnchor", Anchor("BottomPanelViewAnchor", -4.5f),
                "_topPanelViewAnchor", Anchor("TopPanelViewAnchor", 4.5f), "_topPanelSmallViewAnchor", Anchor("TopPanelSmallViewAnchor", 4f),
                "_salaryPopupShowWp", money.transform).gameObject);
            // The back button installer gets the close app button's UI item.
            Casino.Set(scene.Installer<BackButtonInstaller>(Part<BackButtonInstaller>(installers, "_closeAppButton", closeApp.UiItem()).gameObject), "_backButton", null);
        }

        // A top bar view whose label starts with its format string.
        private static T View<T>(GameObject parent, string name, string format, params object[] fields) where T : AbstactView
        {
            var go = Build.Go(name, parent);
            // The collection initializer appends after the copied caller fields, so _label comes
            // last, with the format as its initial text, e.g. "Money {0} $".
            var all = new List<object>(fields) { "_label", Label(go, "label", format) };
            return Part<T>(go, all.ToArray());
        }

        // The three state icons of a wallet view with conditions (its private IconData list).
        private static IList Icons(GameObject parent, string name)
        {
            // IconData and State are private nested types of AbstractWalletViewWithConditions, so
            // the list is made by reflection as a List<IconData> that the view's field can hold.
            var owner = typeof(AbstractWalletViewWithConditions);
            var iconType = owner.GetNestedType("IconData", BindingFlags.NonPublic);
            var icons = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(iconType));
            var holder = Build.Go(name, parent);
            // Three icons: state index 0, 1 and 2 maps to the State enum value with that number
            // and to a hidden child named state1, state2 or state3.
            for (var state = 0; state < 3; state++)
            {
                // The true argument allows a non-public constructor.
                var icon = Activator.CreateInstance(iconType, true);
                Build.Set(icon, "_icon", Build.Go("state" + (state + 1), holder, false));
                Build.Set(icon, "_state", Enum.ToObject(owner.GetNestedType("State", BindingFlags.NonPublic), state));
                icons.Add(icon);
            }
            return icons;
        }

        private static T BottomButton<T>(GameObject parent, string name, string text, params object[] fields) where T : AbstractScreenShowButton
        {
            var go = Build.Go(name, parent);
            var button = Part<T>(go, fields);
            // The button's animation gets the button and a label whose text is BottomPanel.<text>,
            // e.g. BottomPanel.Career.
            Part<BottomPanelButtonAnimation>(go, "_screenShowButton", button, "_label", Build.Label(go, "label", "BottomPanel." + text));
            return button;
        }

        // A screen's page tab: shows the same screen at another page.
        private static void Tab(GameObject screen, string name, ScreenId screenId, string pageField, object pageId) =>
            ChildPart<ScreenShowButton>(screen, name, "_screenId", screenId, pageField, pageId);

        private static T Page<T>(GameObject screen, string name, bool panels, params object[] fields) where T : AbstractScreenPage =>
            (T)Page(typeof(T), screen, name, panels, fields);

        // A hidden page with its scrollable area; list pages put their panels into the area's content.
        private static AbstractScreenPage Page(Type type, GameObject screen, string name, bool panels, params object[] fields)
        {
            // The page starts hidden; its scroll sits 3.5 units up and has a content child as the
            // area's container.
            var page = Build.Go(name, screen, false);
            var scroll = Build.Go("scroll", page);
            scroll.transform.localPosition = new Vector3(0, 3.5f, 0);
            var area = Build.Add<tk2dUIScrollableArea>(scroll);
            area.contentContainer = Build.Go("content", scroll).transform;
            // _scrollableArea is appended after the caller's pairs; list pages, called with panels
            // true, also get the content container as _panelsParent.
            var all = new List<object>(fields) { "_scrollableArea", area };
            if (panels)
                all.AddRange(new object[] { "_panelsParent", area.contentContainer });
            return (AbstractScreenPage)Part(page, type, all.ToArray());
        }

        private static T ActionPage<T>(GameObject screen, string name, UserActionType actionType, UserActivityType activityType) where T : AbstractActionPage =>
            Page<T>(screen, name, true, "_actionType", actionType, "_userActivityType", activityType);

        // A shop page: goods scroll with next/previous buttons; clothes also show the character and the partner mode button.
        private static ShopGoodsPage ShopPage(GameObject screen, ShopGoodsType goods, ShopGoodsInfo info)
        {
            var page = Build.Go(goods + "Page", screen, false);
            var scrollGo = Build.Go("ShopScroll", page);
            var container = Build.Go("container", scrollGo);
            // Goods shift by an offset of 6; NextGood and PrevGood are child UI items of the page,
            // wired as the right and left buttons.
            var scroll = Part<ShopScroll>(scrollGo, "_container", container.transform, "_offset", 6f,
                "_toRigthButton", Build.Child<tk2dUIItem>(page, "NextGood"), "_toLeftButton", Build.Child<tk2dUIItem>(page, "PrevGood"));
            var fields = new List<object> { "_shopScroll", scroll, "_panelParent", container.transform, "_goodsType", goods, "_goodsInfo", info };
            // Transport, house and pet pages stop here as plain ShopGoodsPage.
            if (goods != ShopGoodsType.Clothes)
                return Part<ShopGoodsPage>(page, fields.ToArray());
            var partnerMode = Build.Go("partnerMode", page);
            var modeButton = Build.Child<tk2dUIItem>(partnerMode, "PartnerModeButton");
            // A click on the partner mode button sends SwitchPartnerMode to the page object;
            // nameof keeps the string tied to the method.
            modeButton.sendMessageTarget = page;
            modeButton.SendMessageOnClickMethodName = nameof(ShopGoodsPageClothes.SwitchPartnerMode);
            // Clothes pages also get the character parent the shop tutorial reads, the partner
            // mode object and the mode button's label.
            fields.AddRange(new object[] { "_characterParent", Build.Go("characterParent", page).transform, "_partnerModeObj", partnerMode,
                "_modeButtonLabel", Label(modeButton.gameObject, "label", "") });
            return Part<ShopGoodsPageClothes>(page, fields.ToArray());
        }

        private static T Building<T>(GameObject map, string name, string title, params object[] fields) where T : AbstractMapButton
        {
            var go = Build.Go(name, map);
            // E.g. GymButton gets "Gym" as its _buildingId and a bubble label that reads Gym.
            var all = new List<object>(fields) { "_buildingId", title, "_bubleLabels", new List<TMPro.TextMeshPro> { Label(go, "bubble", title) } };
            // For timed mini-game buttons the timer is then moved under the shadow with SetParent
            // and false, which keeps its local position, rotation and scale, now relative to the
            // shadow.
            var button = Part<T>(go, all.ToArray());
            // a closed game's refill timer lies on its shadow, so it goes when a session comes back
            if (button is MapMiniGameWithTimerButton)
                ((Component)Build.Get(button, "_timerLabel")).transform.SetParent(((GameObject)Build.Get(button, "_shadow")).transform, false);
            return button;
        }

        // A screen over its pages (the page objects below it), with its close button.
        private static T MakeScreen<T>(GameObject go) where T : Screen
        {
            // The close button is added before the pages are gathered; the true argument also
            // finds pages that are still inactive.
            ChildPart<ScreenCloseButton>(go, "Close");
            return Part<T>(go, "_pages", new List<AbstractScreenPage>(go.GetComponentsInChildren<AbstractScreenPage>(true)));
        }

        /// <summary>
        /// Returns the tk2dUIItem on the same object, or null when there is none, as Unity's
        /// GetComponent does.
        /// </summary>
        private static tk2dUIItem UiItem(this Component component) => component.GetComponent<tk2dUIItem>();
    }
}
