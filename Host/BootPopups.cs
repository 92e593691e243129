// The popups of the first start: character creation (sex and name, then a look preset) and the
// start-game story with the career pick.
using System.Collections.Generic;
using Popups;
using Popups.PickCharacterLook;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        /// <summary>
        /// Builds the character creation popup: a sex and name page and a look presets page, both
        /// hidden, listed in that order as the popup's pages.
        /// </summary>
        private static void PopupCreateCharacter(GameObject root)
        {
            var popup = root.GetComponent<CreatePersonPopup>();
            NoCloseButton(popup);

            var sexPage = Build.Child<PickSexAndNamePage>(root, "SexAndNamePage");
            var sexGroup = (RadioGroup)Build.Get(sexPage, "_sexRadioGroup");
            sexGroup.name = "Sex";
            Build.Set(sexGroup, "_value", -1);
            Build.Set(sexGroup, "_radioButtons", new List<RadioButton>
            {
                RadioWithLabel(sexGroup.gameObject, "Male", "CreateCharacter.Male"),
                RadioWithLabel(sexGroup.gameObject, "Female", "CreateCharacter.Female"),
            });
            ((Component)Build.Get(sexPage, "_nameLabel")).name = "NameInput";
            // The Next button calls GoNextPage on the popup root; the page keeps the button's
            // transform.
            Build.Set(sexPage, "_completionPageButton", Build.Button(sexPage.gameObject, "Next", root, nameof(CreatePersonPopup.GoNextPage), "Common.Next").transform);

            var presetsPage = Build.Child<PickPresetsPage>(root, "PresetsPage");
            var presetsGroup = (RadioGroup)Build.Get(presetsPage, "_presetsRadioGroup");
            presetsGroup.name = "Presets";
            var presets = new List<AbstactPersonPreset>();
            // Three fixed presets with ids 0, 1 and 2, named Preset1 to Preset3, then a random
            // look as the fourth choice.
            for (var i = 0; i < 3; i++)
            {
                var preset = Build.Child<PersonPreset>(presetsGroup.gameObject, "Preset" + (i + 1));
                Build.Set(preset, "_presetId", i);
                presets.Add(preset);
            }
            presets.Add(Build.Child<PersonRandom>(presetsGroup.gameObject, "RandomLook"));
            // Every choice, the random one too, points back to the presets page.
            presets.ForEach(preset => Build.Set(preset, "_personLookPage", presetsPage));
            // The same four objects serve as the group's radio buttons and the page's presets, in
            // the same order, so a button's index is its preset's index.
            Build.Set(presetsGroup, "_radioButtons", presets.ConvertAll(preset => (RadioButton)preset));
            Build.Set(presetsPage, "_presets", presets);
            Build.Set(presetsPage, "_completionPageButton", Build.Button(presetsPage.gameObject, "Done", root, nameof(CreatePersonPopup.CompletePopup), "Common.Done").transform);

            Build.Set((PickPersonPreview)Build.Get(presetsPage, "_pickPersonPreview"), "_personLookPage", presetsPage);
            sexPage.gameObject.SetActive(false);
            presetsPage.gameObject.SetActive(false);
            Build.Set(popup, "_pagesList", new List<AbstractPersonEditorPage> { sexPage, presetsPage });
        }

        // The first start's popups can't be closed but by going through them.
        private static void NoCloseButton(AbstractPopupScreen popup)
        {
            // DestroyImmediate removes the button at once, and nulling the field keeps the popup
            // from holding a destroyed object.
            Object.DestroyImmediate(((Transform)Build.Get(popup, "_closeButton")).gameObject);
            Build.Set(popup, "_closeButton", null);
        }

        /// <summary>
        /// A radio button child with the given name and a localized label child under it.
        /// </summary>
        private static RadioButton RadioWithLabel(GameObject group, string name, string key)
        {
            var button = Build.Child<RadioButton>(group, name);
            Build.Label(button.gameObject, "label", key);
            return button;
        }

        /// <summary>
        /// Builds the start-game popup: a story page, then a career page whose three choices are
        /// the activities Politics, ShowBusiness and StartUp.
        /// </summary>
        private static void PopupStartGame(GameObject root)
        {
            var popup = root.GetComponent<StartGamePopup>();
            NoCloseButton(popup);
            // The story page's Continue calls its own Click; the career page's calls
            // CompleteButtonClick.
            var story = StartGamePage<BaseStartGamePopupPage>(root, popup, "StoryPage", "StartGame.Story", nameof(BaseStartGamePopupPage.Click));
            var career = StartGamePage<StartGamePopupPickCareerPage>(root, popup, "CareerPage", "StartGame.PickCareer", nameof(StartGamePopupPickCareerPage.CompleteButtonClick));
            var careers = Build.Child<RadioGroup>(career.gameObject, "Careers");
            Build.Set(careers, "_value", -1);
            Build.Set(careers, "_radioButtons", new List<RadioButton>
            {
                RadioWithLabel(careers.gameObject, "Politics", "Activity.Politics"),
                RadioWithLabel(careers.gameObject, "ShowBusiness", "Activity.ShowBusiness"),
                RadioWithLabel(careers.gameObject, "StartUp", "Activity.StartUp"),
            });
            Build.Set(career, "_careerRadioGroup", careers);
            Build.Set(popup, "_pages", new List<BaseStartGamePopupPage> { story, career });
        }

        // A page of the start story: its text types itself out; a tap on the page shows it all, then "Continue" goes on.
        private static T StartGamePage<T>(GameObject root, StartGamePopup popup, string name, string key, string continueMethod) where T : BaseStartGamePopupPage
        {
            // Each page starts hidden and holds the popup and its description label.
            var page = Build.Child<T>(root, name);
            page.gameObject.SetActive(false);
            Build.Set(page, "_startGamePopup", popup);
            Build.Set(page, "_descriptionLabel", Build.Label(page.gameObject, "Description", key));
            // Continue targets the page object, so the named method is looked up on the page, e.g.
            // Click or CompleteButtonClick.
            var next = Build.Button(page.gameObject, "Continue", page.gameObject, continueMethod, "Common.Continue");
            next.gameObject.SetActive(false);
            Build.Set(page, "_continueGameObject", next.gameObject);
            // The Text button also calls Click, the same handler the story page's Continue uses.
            Build.Button(page.gameObject, "Text", page.gameObject, nameof(BaseStartGamePopupPage.Click));
            return page;
        }
    }
}
