// The Exchange scene: the rate chart that moves with time, buy/sell/close buttons, the trade labels,
// the log of closed trades, the money view and the exit button.
using MiniGames.Exchange;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The scene is put together as music and root, then camera and money view, then the chart,
        /// the controller, the GUI buttons and finally the installers, which take the objects made
        /// before them.
        /// </summary>
        private static void BuildExchange(SceneBuilder scene)
        {
            scene.Music("music_exchange");
            var root = scene.Root("Exchange");
            Casino.Camera(root);
            var money = Casino.MoneyView(root);

            // the chart wakes before the controller, which draws the first chart in its Awake
            var chart = Host.Build.Child<ExchangeChart>(root, "Chart");
            Casino.Set(chart, "_timeLabelPrefab", Prefabs.Get("Casino/ExchangeTimeLabel"));
            // The trade-rate view sits under the chart and starts inactive; the chart holds it as
            // its current transaction view.
            var tradeRate = Host.Build.Child<ExchangeChartTransactionRate>(chart.gameObject, "TradeRate");
            tradeRate.gameObject.SetActive(false);
            Casino.Set(chart, "_currentTransactionView", tradeRate);

            var game = Host.Build.Go("ExchangeGame", root);
            var controller = Host.Build.Add<ExchangeGameController>(game);
            // The controller's _characterWp is set to null.
            Casino.Set(controller, "_characterWp", null);
            Casino.Set(controller, "_chart", chart);
            Casino.Set(controller, "_logPrefab", Prefabs.Get("Casino/ExchangeLog"));
            // The same money view goes to the controller here and to the installer below, so both
            // refer to one object.
            Casino.Set(controller, "_moneyView", money);
            ((GameObject)Host.Build.Get(controller, "_moneyTutorialView")).SetActive(false);
            ((GameObject)Host.Build.Get(controller, "_closeDealProfitLabelMask")).SetActive(false);

            // The sell button is created but not handed to the controller; only the buy and close
            // buttons, and the exit button as _backButton, are.
            var gui = Host.Build.Child<ExchangeGui>(root, "Gui");
            var buy = Host.Build.Child<ExchangeOpenTransactionBuyButton>(gui.gameObject, "BuyButton");
            Host.Build.Child<ExchangeOpenTransactionSellButton>(gui.gameObject, "SellButton");
            var close = Host.Build.Child<ExchangeCloseTransactionButton>(gui.gameObject, "CloseDealButton");
            // A tap on ExitButton calls ExitExchangeButtonClick on the controller, and the same
            // button also goes to the BackButtonInstaller.
            var exit = Casino.Button(gui.gameObject, "ExitButton", controller, "ExitExchangeButtonClick");
            Casino.Set(controller, "_buyButtonUiItem", buy.GetComponent<tk2dUIItem>());
            Casino.Set(controller, "_buyButtonGameObject", buy.gameObject);
            Casino.Set(controller, "_closeDealButtonUiItem", close.GetComponent<tk2dUIItem>());
            Casino.Set(controller, "_backButton", exit.gameObject);

            var installer = scene.Installer<ExchangeInstaller>(Host.Build.Go("Installer", root));
            Casino.Set(installer, "_exchangeGameController", controller);
            Casino.Set(installer, "_moneyView", money);
            Casino.Set(scene.Installer<BackButtonInstaller>(Host.Build.Go("BackButtonInstaller", root)), "_backButton", exit);
        }
    }

    public static partial class Prefabs
    {
        /// <summary>
        /// Each builder adds its component to a new root (TimeLabel or Log) and returns its object;
        /// the scene fetches them by these keys.
        /// </summary>
        private static void RegisterExchange()
        {
            Builders["Casino/ExchangeTimeLabel"] = holder => Host.Build.Add<ExchangeChartTimeLabel>(Root(holder, "TimeLabel")).gameObject;
            Builders["Casino/ExchangeLog"] = holder => Host.Build.Add<ExchangeLog>(Root(holder, "Log")).gameObject;
        }
    }
}
