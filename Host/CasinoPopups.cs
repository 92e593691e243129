// The casino popups (ExchangeTransactionStart, Casino, VisitCasino) and the small builders the
// Exchange, Roulette and Slots scenes share.
using Gameplay.Gui.Wallet;
using MiniGames.Exchange;
using Popups;
using TMPro;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        // The trade popup: title, price, the deposit picker (up/down, max) and OK, with its tutorial part.
        private static void PopupExchangeTransactionStart(GameObject root)
        {
            var popup = root.GetComponent<PopupExchageTransactionStart>();
            var window = ((Transform)Build.Get(popup, "_window")).gameObject;
            var deposit = (PopupExchageDeposidValue)Build.Get(popup, "_depositValue");
            deposit.name = "Deposit";
            Build.Set(deposit, "_formatString", "Deposit: {0}$");
            Casino.Name((tk2dUIItem)Build.Get(deposit, "_valueUpUiItem"), "DepositUp");
            Casino.Name((tk2dUIItem)Build.Get(deposit, "_valueDownUiItem"), "DepositDown");
            var max = Casino.Button(window, "DepositMax", deposit, "MaxClick");
            var ok = Casino.Button(window, "DepositOk", popup, "OpenTransaction");
            var tutorial = Build.Add<PopupExchageTransactionStartTutorial>(root);
            Casino.Set(tutorial, "_maxButtonUiItem", max);
            Casino.Set(tutorial, "_maxButtonGameObject", max.gameObject);
            Casino.Set(tutorial, "_okButtonUiItem", ok);
            Casino.Set(tutorial, "_okButtonGameObject", ok.gameObject);
            Casino.Set(tutorial, "_deposid", deposit.gameObject);
        }

        // The casino door: one button per game.
        private static void PopupCasino(GameObject root)
        {
            var window = ((Transform)Build.Get(root.GetComponent<PopupScreenWindow>(), "_window")).gameObject;
            Build.Label(window, "Title", "Popup.Casino.Title");
            Build.Set(Build.Child<LevelChangerButton>(window, "RouletteButton"), "_levelId", LevelId.Roulette);
            Build.Set(Build.Child<LevelChangerButton>(window, "SlotsButton"), "_levelId", LevelId.Slots);
        }

        private static void PopupVisitCasino(GameObject root)
        {
            var popup = root.GetComponent<VisitCasinoPopup>();
            var window = ((Transform)Build.Get(popup, "_window")).gameObject;
            Build.Label(window, "Title", "Popup.VisitCasino.Title");
            Casino.Button(window, "VisitCasinoButton", popup, "VisitCasinoButton");
        }
    }

    // The scenes' shared parts.
    internal static class Casino
    {
        // Sets a field; a reference replaces (and drops) the blank placeholder Build.Add made for it.
        public static T Set<T>(T target, string field, object value) where T : Component
        {
            var old = Build.Get(target, field);
            var placeholder = old as GameObject ?? (old as Component)?.gameObject;
            if (placeholder != null && placeholder.transform.parent == target.transform && placeholder.name == field.TrimStart('_'))
                Object.DestroyImmediate(placeholder);
            return Build.Set(target, field, value);
        }

        public static tk2dUIItem Button(GameObject parent, string name, Component target, string method) =>
            Build.Button(parent, name, target.gameObject, method);

        // Renames a tappable placeholder and gives it a collider.
        public static tk2dUIItem Name(tk2dUIItem item, string name)
        {
            item.name = name;
            if (item.GetComponent<Collider>() == null)
                item.gameObject.AddComponent<BoxCollider>();
            return item;
        }

        // The money counter of the top bar ("1000$").
        public static GameObject MoneyView(GameObject parent)
        {
            var view = Build.Child<MoneyWalletView>(parent, "MoneyView");
            ((TextMeshPro)Build.Get(view, "_label")).text = "{0}$";
            return view.gameObject;
        }

        public static Camera Camera(GameObject parent)
        {
            var camera = Build.Child<Camera>(parent, "UiCamera");
            camera.transform.localPosition = new Vector3(0, 0, -10);
            Build.Add<tk2dCamera>(camera.gameObject);
            return camera;
        }
    }
}
