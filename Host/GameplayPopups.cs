// The gameplay popups' parts: rewards, salary, level-ups, events, shop, lack of currency, settings,
// and the person editors (partner, barbershop, plastic surgery) with their pages and pickers.
using System.Collections.Generic;
using Facebook;
using Gameplay;
using InAppPurchasing;
using Localization;
using Popups;
using Popups.PickCharacterLook;
using SoundsFramework;
using TMPro;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        /// <summary>
        /// Ten day views, Day1 to Day10, each with a _dayId equal to its day number, one Reward
        /// label and a Today label under its _activeState object; the list keeps day order.
        /// </summary>
        private static void PopupDailyReward(GameObject root)
        {
            var popup = root.GetComponent<DailyRewardPopup>();
            var window = PopupKit.Window(root, "Popup.DailyReward.Title");
            var views = new List<DailyRewardView>();
            for (var day = 1; day <= 10; day++)
            {
                var view = Build.Child<DailyRewardView>(window, "Day" + day);
                Build.Set(view, "_dayId", day);
                Build.Set(view, "_rewardValueLabels", new List<TextMeshPro> { PopupKit.Label(view.gameObject, "Reward") });
                PopupKit.Label(PopupKit.Part(view, "_activeState"), "Today", "Day " + day + ": today");
                views.Add(view);
            }
            Build.Set(popup, "_rewardViews", views);
            // The popup's existing _buttonGetCollider object is renamed GetRewardButton, so a tap
            // on it sends GetRewardButtonClick to the popup.
            PopupKit.Wire(PopupKit.Part(popup, "_buttonGetCollider"), "GetRewardButton", popup, "GetRewardButtonClick");
        }

        private static void PopupHappyBirthday(GameObject root)
        {
            var window = PopupKit.Window(root, "Popup.HappyBirthday.Title");
            PopupKit.Ok(window);
        }

        /// <summary>
        /// A null title key gives the window no title; the three bodies, Body1 to Body3, go into
        /// _bodyVariants in that order, and i - 1 indexes them because the loop counts from 1.
        /// </summary>
        private static void PopupNewsPaper(GameObject root)
        {
            var popup = root.GetComponent<NewsPaperPopup>();
            var window = PopupKit.Window(root, null);
            var bodies = new List<GameObject>();
            for (var i = 1; i <= 3; i++)
            {
                bodies.Add(Build.Go("Body" + i, window, false));
                PopupKit.Label(bodies[i - 1], "Text", "News story " + i);
            }
            Build.Set(popup, "_bodyVariants", bodies);
            PopupKit.Ok(window);
        }

        // Take the salary, or watch an ad to double it (the double frame, only after the tutorial).
        private static void PopupReceiptSalary(GameObject root)
        {
            var popup = root.GetComponent<ReceiptSalaryPopup>();
            var window = PopupKit.Window(root, "Popup.ReceiptSalary.Title");
            // The receipt button calls ReceiptSalary on the popup; the same button object is later
            // handed to the salary tutorial as its _getButton.
            var receipt = Build.Button(window, "ReceiptSalaryButton", popup.gameObject, "ReceiptSalary");
            Build.Button(PopupKit.Part(popup, "_doubleFrame"), "DoubleSalaryButton", popup.gameObject, "DoubleByAds");
            var particles = new List<Transform>();
            // Three particle transforms, MoneyParticle0 to MoneyParticle2, are made under the
            // window.
            for (var i = 0; i < 3; i++)
                particles.Add(Build.Go("MoneyParticle" + i, window).transform);
            Build.Set(popup, "_moneyParticles", particles);
            // The tutorial manager sits on the popup's root and gets the window and the receipt
            // button.
            var tutorial = Build.Add<Tutorial.TutorialManagerSalaryPopup>(root);
            Casino.Set(tutorial, "_popupWindow", window);
            Casino.Set(tutorial, "_getButton", receipt);
        }

        // One OK button, or OK and "to the works" when the new level opens a job.
        private static void PopupActivityNewLevel(GameObject root) => ActivityNewLevel(root, "Popup.ActivityNewLevel.Title");

        private static void PopupActivityNewLevelRelations(GameObject root) => ActivityNewLevel(root, "Popup.ActivityNewLevelRelations.Title");

        /// <summary>
        /// The window is looked up before the null check, so the root needs an AbstractPopupScreen
        /// even without an ActivityNewLevelPopup.
        /// </summary>
        private static void ActivityNewLevel(GameObject root, string titleKey)
        {
            var popup = root.GetComponent<ActivityNewLevelPopup>();
            var window = PopupKit.Window(root, titleKey);
            if (popup == null) // the relations level: a plain window
            {
                PopupKit.Ok(window);
                return;
            }
            // Both button groups are built; the one-button group gets OK, the two-button group
            // gets a close button named LaterButton and ToWorksButton, which calls
            // TransitionToWorks.
            PopupKit.Ok(PopupKit.Part(popup, "_oneButtonsObj"));
            PopupKit.Ok(PopupKit.Part(popup, "_twoButtonsObj"), "LaterButton");
            var toWorks = Build.Button(PopupKit.Part(popup, "_twoButtonsObj"), "ToWorksButton", popup.gameObject, "TransitionToWorks");
            var tutorial = Build.Add<Tutorial.TutorialManagerCareerNewLevel>(root);
            Casino.Set(tutorial, "_popupGameObject", window);
            Casino.Set(tutorial, "_workButton", toWorks);
        }

        // The event text, then either the currency changes (copies of the change view) or the action note.
        private static void PopupSimpleRandomEvent(GameObject root)
        {
            // Both result areas start hidden, and the action label is moved under the action
            // object, keeping its local placement because SetParent gets false.
            var popup = root.GetComponent<SimpleRandomEventPopup>();
            var window = PopupKit.Window(root, "Popup.SimpleRandomEvent.Title");
            PopupKit.Part(popup, "_currencyChangedObj").SetActive(false);
            var action = PopupKit.Part(popup, "_actionObj");
            action.SetActive(false);
            PopupKit.Part(popup, "_actionLabel").transform.SetParent(action.transform, false);
            // The change view is hidden, and its _transform points at its own transform.
            var view = (CurrencyChangedView)Build.Get(popup, "_currencyChangedView");
            view.gameObject.SetActive(false);
            Casino.Set(view, "_transform", view.transform);
            PopupKit.Ok(window);
        }

        // The new good: OK and "share on Facebook" until the player has shared once, then OK alone.
        private static void PopupShopCongratulations(GameObject root)
        {
            // Only the title is wanted from the window; each button group gets its own OK, and the
            // double group also gets ShareButton, which calls SharingButtonClick.
            var popup = root.GetComponent<ShopCongratulationsPopup>();
            PopupKit.Window(root, "Popup.ShopCongratulations.Title");
            PopupKit.Ok(PopupKit.Part(popup, "_doubleButtonObj"));
            Build.Button(PopupKit.Part(popup, "_doubleButtonObj"), "ShareButton", popup.gameObject, "SharingButtonClick");
            PopupKit.Ok(PopupKit.Part(popup, "_singleButtonObj"));
        }

        // The three money packs of the store.
        private static void PopupNotEnoughMoney(GameObject root)
        {
            var window = PopupKit.Window(root, "Popup.NotEnoughMoney.Title");
            // The buttons are named MoneyPack1 to MoneyPack3 (i + 1), each with the matching
            // product and one Price label.
            var packs = new[] { InAppProduct.money_pack1, InAppProduct.money_pack2, InAppProduct.money_pack3 };
            for (var i = 0; i < packs.Length; i++)
            {
                var button = Build.Child<InAppPurchaseProductButton>(window, "MoneyPack" + (i + 1));
                Build.Set(button, "_productType", packs[i]);
                Build.Set(button, "_priceTextMeshes", new List<TextMeshPro> { PopupKit.Label(button.gameObject, "Price") });
            }
        }

        /// <summary>
        /// The energy popup passes a null title, so its window shows none.
        /// </summary>
        private static void PopupNotEnoughEnergy(GameObject root) => PurchaseOrAds(root, null, InAppProduct.PremiumTransport1, CurrencyType.energy);

        private static void PopupNotEnoughHealth(GameObject root) =>
            PurchaseOrAds(root, "Popup.NotEnoughHealth.Title", InAppProduct.PremiumPet1_3, CurrencyType.health);

        private static void PopupNotEnoughHappiness(GameObject root) =>
            PurchaseOrAds(root, "Popup.NotEnoughHappiness.Title", InAppProduct.PremiumPet1_2, CurrencyType.happiness);

        // Buy the premium good that raises the currency's maximum, or watch an ad for a part of it.
        private static void PurchaseOrAds(GameObject root, string title, InAppProduct product, CurrencyType currency)
        {
            // Sets the product, makes PurchaseButton call GetByPurchase and moves the price label
            // onto it; the existing ads button is renamed AdsButton, gets the currency, and its
            // cooldown label is moved under its cooldown object.
            var popup = root.GetComponent<PurchaseOrAdsPopup>();
            var window = PopupKit.Window(root, title);
            Build.Set(popup, "_product", product);
            var purchase = Build.Button(window, "PurchaseButton", popup.gameObject, "GetByPurchase");
            PopupKit.Part(popup, "_purchasePriceLabel").transform.SetParent(purchase.transform, false);
            var ads = (AdsCooldownButton)Build.Get(popup, "_adsCooldownButton");
            ads.name = "AdsButton";
            Build.Set(ads, "_currencyType", currency);
            PopupKit.Part(ads, "_cooldownLabel").transform.SetParent(PopupKit.Part(ads, "_cooldownObject").transform, false);
        }

        // Sound switches, languages, and the bottom row (rate, publisher, other apps, feedback,
        // Facebook, restore purchases, reset, send logs), with the build version.
        private static void PopupSettings(GameObject root)
        {
            var window = PopupKit.Window(root, "Popup.Settings.Title");
            // The sound switch drives both the Sfx and Voice groups, while the music switch drives
            // only Music.
            PopupKit.SoundSwitch(window, "SoundSwitch", "Sound", SoundGroup.Sfx, SoundGroup.Voice);
            PopupKit.SoundSwitch(window, "MusicSwitch", "Music", SoundGroup.Music);
            // For each code, en and ru, a button named Language_<code> gets a "(current)" label as
            // its active-state object and a plain code label as its inactive-state object.
            foreach (var code in new[] { "en", "ru" })
            {
                var language = Build.Child<LocalizationChangerButton>(window, "Language_" + code);
                Build.Set(language, "_localizationCode", code);
                var current = PopupKit.Label(language.gameObject, "Current", code + " (current)").gameObject;
                Build.Set(language, "_activeStateObjects", new List<GameObject> { current });
                Build.Set(language, "_inativeStateObjects", new List<GameObject> { PopupKit.Label(language.gameObject, "Other", code).gameObject });
            }
            // The bottom buttons go under the SettingsPopup's _bottomButtonsParent in this order,
            // while the build version label goes under the window.
            var bottom = PopupKit.Part(root.GetComponent<SettingsPopup>(), "_bottomButtonsParent");
            Build.Child<RateButton>(bottom, "RateButton");
            Build.Child<PublisherButton>(bottom, "PublisherButton");
            Build.Child<AnotherAppsButton>(bottom, "AnotherAppsButton");
            Build.Child<BaseFeedbackButon>(bottom, "FeedbackButton");
            Build.Child<FacebookAuthorizationButton>(bottom, "FacebookButton");
            Build.Child<InAppRestorePurchasesButton>(bottom, "RestorePurchasesButton");
            Build.Child<ResetGameProgress>(bottom, "ResetGameProgressButton");
            Build.Child<ButtonSendLogs>(bottom, "SendLogsButton");
            Build.Child<BuildVersionLabel>(window, "BuildVersion");
        }

        // Partner: sex and name, a preset look, then the look itself.
        private static void PopupCreatePartner(GameObject root)
        {
            // The pages run sex and name, then preset, then the look with a face picker, whose
            // done button calls CompletePopup.
            var popup = root.GetComponent<CreatePartnerPopup>();
            var window = PopupKit.Window(root, "Popup.CreatePartner.Title");
            LookPages.Pages(popup, LookPages.SexPage<PickSexAndNamePage>(window, popup), LookPages.PresetsPage(window, popup),
                LookPages.CreationPage(window, popup, true, "CompletePopup"));
        }

        // A new hairstyle (hair and beard or make-up, the face stays).
        private static void PopupBarbershop(GameObject root)
        {
            // Only a look page without face, placed under _mainPages; its done button calls
            // CheckCompletition.
            var popup = root.GetComponent<AbstractPersonCorrectionPopup>();
            var look = LookPages.CreationPage(PopupKit.Part(popup, "_mainPages"), popup, false, "CheckCompletition");
            LookPages.Correction(root, "Popup.Barbershop.Title", look);
        }

        // Another sex and face too.
        private static void PopupPlasticSurgery(GameObject root)
        {
            // A sex page and then a look page with a face picker, both under _mainPages.
            var popup = root.GetComponent<AbstractPersonCorrectionPopup>();
            var pages = PopupKit.Part(popup, "_mainPages");
            LookPages.Correction(root, "Popup.PlasticSurgery.Title", LookPages.SexPage<PickSexPage>(pages, popup),
                LookPages.CreationPage(pages, popup, true, "CheckCompletition"));
        }
    }

    // Small parts of the popups.
    internal static class PopupKit
    {
        // The popup's window, with its localized title when titleKey is given.
        public static GameObject Window(GameObject root, string titleKey)
        {
            // Part turns the _window reference into its GameObject; a null titleKey, as the
            // newspaper and energy popups pass, adds no title label.
            var window = Part(root.GetComponent<AbstractPopupScreen>(), "_window");
            if (titleKey != null)
                Build.Label(window, "Title", titleKey);
            return window;
        }

        // The object behind a serialized reference (a GameObject, Transform or other component).
        public static GameObject Part(Component owner, string field) =>
            Build.Get(owner, field) is GameObject go ? go : ((Component)Build.Get(owner, field)).gameObject;

        /// <summary>
        /// A TextMeshPro child with the given text, empty by default.
        /// </summary>
        public static TextMeshPro Label(GameObject parent, string name, string text = "")
        {
            var label = Build.Child<TextMeshPro>(parent, name);
            label.text = text;
            return label;
        }

        // Makes go a button wired in the editor: a tap calls method on target.
        public static GameObject Wire(GameObject go, string name, Component target, string method)
        {
            // An existing tk2dUIItem or Collider is reused; a BoxCollider is added only when the
            // object has no collider at all.
            go.name = name;
            var item = go.GetComponent<tk2dUIItem>() ?? go.AddComponent<tk2dUIItem>();
            if (go.GetComponent<Collider>() == null)
                go.AddComponent<BoxCollider>();
            // The tap is delivered as a message by method name to the target's GameObject, so the
            // method must exist on a component of that object.
            item.sendMessageTarget = target.gameObject;
            item.SendMessageOnClickMethodName = method;
            return go;
        }

        /// <summary>
        /// The default name is OkButton; passing a name, as with LaterButton, gives the same close
        /// button under another name.
        /// </summary>
        public static PopupCloseButton Ok(GameObject parent, string name = "OkButton") => Build.Child<PopupCloseButton>(parent, name);

        // A sound on/off button with its state shown.
        public static void SoundSwitch(GameObject parent, string name, string caption, params SoundGroup[] groups)
        {
            // The groups are copied into a new list; the on and off states are labels such as
            // "Sound: on" and "Sound: off".
            var button = Build.Child<SwitchSoundGroupButton>(parent, name);
            Build.Set(button, "_groups", new List<SoundGroup>(groups));
            Build.Set(button, "_activatedSprite", new List<GameObject> { Label(button.gameObject, "On", caption + ": on").gameObject });
            Build.Set(button, "_deactivatedSprite", new List<GameObject> { Label(button.gameObject, "Off", caption + ": off").gameObject });
        }
    }

    // The person editor's pages (Popups/PickCharacterLook): each starts hidden, the popup shows the first.
    internal static class LookPages
    {
        /// <summary>
        /// The page starts inactive, and its existing _completionPageButton is renamed doneName and
        /// wired to call doneMethod on the popup.
        /// </summary>
        private static T Page<T>(GameObject parent, string name, Component popup, string doneName, string doneMethod) where T : AbstractPersonEditorPage
        {
            var page = Build.Child<T>(parent, name);
            page.gameObject.SetActive(false);
            PopupKit.Wire(PopupKit.Part(page, "_completionPageButton"), doneName, popup, doneMethod);
            return page;
        }

        // Man or woman (and the name, on PickSexAndNamePage: tap NameInput, then type).
        public static T SexPage<T>(GameObject parent, Component popup) where T : PickSexPage
        {
            // A _value of -1 matches neither of the group's two buttons, indexed 0 (Male) and 1
            // (Female), so the page opens with no sex chosen.
            var page = Page<T>(parent, "SexPage", popup, "SexNextButton", "GoNextPage");
            var group = (RadioGroup)Build.Get(page, "_sexRadioGroup");
            Build.Set(group, "_value", -1);
            Build.Set(group, "_radioButtons", new List<RadioButton>
                { Choice(group.gameObject, "Male", "CreateCharacter.Male"), Choice(group.gameObject, "Female", "CreateCharacter.Female") });
            // Only PickSexAndNamePage has the name input; it is renamed NameInput and its
            // empty-state text gets a localized hint.
            if (page is PickSexAndNamePage)
            {
                var input = (TextMeshProInput)Build.Get(page, "_nameLabel");
                input.name = "NameInput";
                Build.Label(PopupKit.Part(input, "_emptyDisplayText"), "Hint", "CreateCharacter.Name");
            }
            return page;
        }

        /// <summary>
        /// The choice gets a localized label, and its _activated object gets a Picked label and
        /// starts hidden.
        /// </summary>
        private static RadioButton Choice(GameObject group, string name, string key)
        {
            var button = Build.Child<RadioButton>(group, name);
            Build.Label(button.gameObject, "label", key);
            var picked = PopupKit.Part(button, "_activated");
            PopupKit.Label(picked, "Picked", name + " picked");
            picked.SetActive(false);
            return button;
        }

        // Seven preset looks and a random one.
        public static PickPresetsPage PresetsPage(GameObject parent, Component popup)
        {
            // Presets 0 to 6 get _presetId equal to their index, and the random one comes last at
            // index 7; each gets a reference back to the page.
            var page = Page<PickPresetsPage>(parent, "PresetsPage", popup, "PresetsNextButton", "GoNextPage");
            var presets = new List<AbstactPersonPreset>();
            for (var i = 0; i < 7; i++)
            {
                var preset = Build.Child<PersonPreset>(page.gameObject, "Preset" + i);
                Build.Set(preset, "_presetId", i);
                presets.Add(preset);
            }
            presets.Add(Build.Child<PersonRandom>(page.gameObject, "PresetRandom"));
            presets.ForEach(a => Casino.Set(a, "_personLookPage", page));
            Build.Set(page, "_presets", presets);
            // The same list is cast to RadioButton for the presets radio group, so every preset
            // type must derive from RadioButton or the cast fails at run time.
            Build.Set((RadioGroup)Build.Get(page, "_presetsRadioGroup"), "_radioButtons", presets.ConvertAll(a => (RadioButton)a));
            Preview(page);
            return page;
        }

        // Face (when face) and skin, hair and its color, beard or make-up and its color; done calls doneMethod.
        public static LookCreationPage CreationPage(GameObject parent, Component popup, bool face, string doneMethod)
        {
            // The page's color picker template is renamed ColorButton, gets a ColorRadioButton and
            // is hidden.
            var page = Page<LookCreationPage>(parent, "LookPage", popup, "LookDoneButton", doneMethod);
            var colorPicker = PopupKit.Part(page, "_colorPickerPrefab");
            colorPicker.name = "ColorButton";
            Build.Add<ColorRadioButton>(colorPicker);
            colorPicker.SetActive(false);
            // The face picker exists only when face is true; hair and face decor are always built.
            if (face)
                Picker<CycleItemPicker>(page, "_faceId", "Face", "CreateCharacter.Face", "CreateCharacter.Face", "CreateCharacter.Face.Item");
            Picker<CycleItemPicker>(page, "_hairId", "Hair", "CreateCharacter.Hair", "CreateCharacter.Hair", "CreateCharacter.Hair.Item");
            // The face-decor picker shows Beard or MakeUp titles by sex, but both sexes use the
            // Beard item key.
            Picker<FaceDecorPicker>(page, "_faceDecorId", "FaceDecor", "CreateCharacter.Beard", "CreateCharacter.MakeUp", "CreateCharacter.Beard.Item");
            foreach (var field in new[] { "_skinColor", "_hairColor", "_faceDecorColor" })
                Casino.Set((ColorRadioGroup)Build.Get(page, field), "_lookCreationPage", page);
            // Without a face the page's _faceId and _skinColor are cleared, after the loop above
            // has already given the skin color group its page reference.
            if (!face)
            {
                Casino.Set(page, "_faceId", null);
                Casino.Set(page, "_skinColor", null);
            }
            Preview(page);
            return page;
        }

        /// <summary>
        /// The picker and page reference each other; the Next and Prev buttons under the picker
        /// call NextValue and PrevValue on the picker itself.
        /// </summary>
        private static void Picker<T>(LookCreationPage page, string field, string name, string titleMale, string titleFemale, string item) where T : CycleItemPicker
        {
            var picker = Build.Child<T>(page.gameObject, name);
            Casino.Set(page, field, picker);
            Casino.Set(picker, "_lookCreationPage", page);
            Build.Set(picker, "_itemTitleLabelFormatKeyMale", titleMale);
            Build.Set(picker, "_itemTitleLabelFormatKeyFemale", titleFemale);
            Build.Set(picker, "_itemLabelFormatKeyMale", item);
            Build.Set(picker, "_itemLabelFormatKeyFemale", item);
            Build.Button(picker.gameObject, name + "Next", picker.gameObject, "NextValue");
            Build.Button(picker.gameObject, name + "Prev", picker.gameObject, "PrevValue");
        }

        /// <summary>
        /// Gives the page's preview object a reference back to the page.
        /// </summary>
        private static void Preview(AbstractPersonLookPage page) =>
            Casino.Set((PickPersonPreview)Build.Get(page, "_pickPersonPreview"), "_personLookPage", page);

        // The popup's pages in order; each after the first has a back button.
        public static void Pages(AbstractPersonEditorPopup popup, params AbstractPersonEditorPage[] pages)
        {
            // The list order is the page order; each page after the first gets a back button named
            // by replacing Page in its name, so PresetsPage gets PresetsBackButton and LookPage
            // gets LookBackButton.
            Build.Set(popup, "_pagesList", new List<AbstractPersonEditorPage>(pages));
            for (var i = 1; i < pages.Length; i++)
                Build.Button(pages[i].gameObject, pages[i].name.Replace("Page", "BackButton"), popup.gameObject, "GoBackPage");
        }

        // A correction popup: its pages, then a confirmation page with the price (buy or cancel).
        public static void Correction(GameObject root, string titleKey, params AbstractPersonEditorPage[] pages)
        {
            // The confirmation page starts hidden, takes the price label under it, and its
            // BuyButton and CancelButton call PurchaseCorrection and CancelCorrection on the
            // popup.
            var popup = root.GetComponent<AbstractPersonCorrectionPopup>();
            PopupKit.Window(root, titleKey);
            Pages(popup, pages);
            var confirmation = PopupKit.Part(popup, "_confirmationPage");
            confirmation.SetActive(false);
            PopupKit.Part(popup, "_priceLabel").transform.SetParent(confirmation.transform, false);
            Build.Button(confirmation, "BuyButton", popup.gameObject, "PurchaseCorrection");
            Build.Button(confirmation, "CancelButton", popup.gameObject, "CancelCorrection");
        }
    }
}
