// Popup prefabs (Resources path Popups/<PopupId>): the popup's class with a working close button
// and its show and hide sounds, then the popup's own parts from its Popup<PopupId>(root) customizer, where one exists.
using System;
using System.Collections.Generic;
using System.Reflection;
using Popups;
using Popups.MiniGames;
using Popups.PickCharacterLook;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        /// <summary>
        /// This table gives the component class for each popup id. Several ids share a class, for
        /// example NotEnoughHappiness and NotEnoughHealth, or GymStart and KaraokeStart. What tells
        /// them apart is the per-id Popup&lt;PopupId&gt; customizer.
        /// </summary>
        private static readonly Dictionary<PopupId, Type> PopupTypes = new Dictionary<PopupId, Type>
        {
            { PopupId.StartGame, typeof(StartGamePopup) },
            { PopupId.CreateCharacter, typeof(CreatePersonPopup) },
            { PopupId.CreatePartner, typeof(CreatePartnerPopup) },
            { PopupId.Barbershop, typeof(BarbershopPopup) },
            { PopupId.PlasticSurgery, typeof(PlasticSurgeryPopup) },
            { PopupId.Settings, typeof(SettingsPopup) },
            { PopupId.AppodealAskForConsent, typeof(Advertisment.AppodealConsentPopupManager) },
            { PopupId.DailyReward, typeof(DailyRewardPopup) },
            { PopupId.HappyBirthday, typeof(Gameplay.HappyBirthdayPopup) },
            { PopupId.NewsPaper, typeof(NewsPaperPopup) },
            { PopupId.ReceiptSalary, typeof(ReceiptSalaryPopup) },
            { PopupId.ActivityNewLevel, typeof(ActivityNewLevelPopup) },
            { PopupId.ActivityNewLevelRelations, typeof(PopupScreenWindow) },
            { PopupId.SimpleRandomEvent, typeof(SimpleRandomEventPopup) },
            { PopupId.ShopCongratulations, typeof(ShopCongratulationsPopup) },
            { PopupId.NotEnoughMoney, typeof(NotEnoughMoneyPopup) },
            { PopupId.NotEnoughEnergy, typeof(NotEnoughEnergyPopup) },
            { PopupId.NotEnoughHappiness, typeof(PurchaseOrAdsPopup) },
            { PopupId.NotEnoughHealth, typeof(PurchaseOrAdsPopup) },
            { PopupId.VisitCasino, typeof(VisitCasinoPopup) },
            { PopupId.Casino, typeof(PopupScreenWindow) },
            { PopupId.MiniGameClosed, typeof(MiniGameClosedPopup) },
            { PopupId.GymStart, typeof(BaseStartGamePopup) },
            { PopupId.GymEnd, typeof(BaseEndGamePopup) },
            { PopupId.KaraokeStart, typeof(BaseStartGamePopup) },
            { PopupId.KaraokeEnd, typeof(BaseEndGamePopup) },
            { PopupId.ExchangeTransactionStart, typeof(MiniGames.Exchange.PopupExchageTransactionStart) },
        };

        private static void RegisterPopups()
        {
            // Any path starting with "Popups/" that has no exact builder is handed to BuildPopup.
            PrefixBuilders.Add(("Popups/", BuildPopup));
        }

        private static GameObject BuildPopup(string path, GameObject holder)
        {
            // Trace: "Popups/GymStart" gives "GymStart", then PopupId.GymStart, then
            // BaseStartGamePopup. A name that is not a PopupId, or an id missing from the table,
            // returns null, and Prefabs.Get then tries the next prefix builder.
            if (!Enum.TryParse(path.Substring("Popups/".Length), out PopupId popupId) || !PopupTypes.TryGetValue(popupId, out var type))
                return null;
            // The root is named after the id, such as "GymStartPopup". Prefabs.Get later renames
            // it to the last path segment.
            var root = Root(holder, popupId + "Popup");
            var popup = (AbstractPopupScreen)Build.Add(root, type);
            if (Build.Get(popup, "_closeButton") is Transform close)
                Build.Add<PopupCloseButton>(close.gameObject);
            // Only popups whose class is PopupScreenWindow or derives from it get show and hide
            // sounds turned on.
            if (popup is PopupScreenWindow)
            {
                Build.Set(popup, "_isShowSound", true);
                Build.Set(popup, "_isHideSound", true);
            }
            // This looks for a nonpublic static method on Prefabs named after the id, such as
            // PopupGymStart. Ids without one keep only the parts above. It runs after the
            // component is added, so customizers can call GetComponent on it.
            typeof(Prefabs).GetMethod("Popup" + popupId, BindingFlags.Static | BindingFlags.NonPublic)?.Invoke(null, new object[] { root });
            return root;
        }
    }
}
