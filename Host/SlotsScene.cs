// The Slots scene: the machine with three barrels of the seven symbols, the bet picker with its
// +10/+25/+50, zero and max buttons, the spin button, the result label, money and exit.
using System.Linq;
using MiniGames.Slots;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Scenes.Build("Slots") finds this method by its name.
        /// </summary>
        private static void BuildSlots(SceneBuilder scene)
        {
            scene.Music("music_casino");
            var root = scene.Root("Slots");
            Casino.Camera(root);
            // The money view is kept so it can be given to the controller.
            var money = Casino.MoneyView(root);

            var machine = Host.Build.Child<SlotsMachine>(root, "Machine");
            // Barrel1, Barrel2 and Barrel3 each get the seven SlotsValue entries 0 to 6, named
            // after the enum. Each is made under the barrel's reel transform.
            var barrels = Enumerable.Range(1, 3).Select(i =>
            {
                var barrel = Host.Build.Child<SlotsBarrel>(machine.gameObject, "Barrel" + i);
                var reel = (Transform)Host.Build.Get(barrel, "_barrelTransform");
                Casino.Set(barrel, "_values", Enumerable.Range(0, 7).Select(v =>
                {
                    var value = Casino.Set(Host.Build.Child<SlotsBarrelValue>(reel.gameObject, ((SlotsValue)v).ToString()), "_slotsValue", (SlotsValue)v);
                    // The values are spaced 360/7 ≈ 51.43 degrees apart: value 0 is at 0, value 3
                    // at about 154.29.
                    value.SetAngle(v * 360f / 7);
                    return value;
                }).ToList());
                return barrel;
            }).ToList();
            Casino.Set(machine, "_barrels", barrels);

            var bet = Host.Build.Child<SlotsBet>(root, "Bet");
            // {0} is filled with the bet, so a bet of 25 reads "Bet: 25$".
            Casino.Set(bet, "_formatString", "Bet: {0}$");
            // The up and down items already exist in the bet's fields, and they are only renamed
            // here.
            Casino.Name((tk2dUIItem)Host.Build.Get(bet, "_valueUpUiItem"), "BetUp");
            Casino.Name((tk2dUIItem)Host.Build.Get(bet, "_valueDownUiItem"), "BetDown");
            // The zero and max buttons call their actions on the bet.
            Casino.Button(root, "BetZero", bet, "BetZeroButtonAction");
            Casino.Button(root, "BetMax", bet, "BetMaxButtonAction");
            // This makes Bet10, Bet25 and Bet50, each with the bet and its step. They are
            // collected as tk2dUIItems, so ups[0], ups[1] and ups[2] are 10, 25 and 50.
            var ups = new[] { 10, 25, 50 }.Select(value =>
                Casino.Set(Casino.Set(Host.Build.Child<SlotsBetUpButtons>(root, "Bet" + value), "_bet", bet), "_value", value).GetComponent<tk2dUIItem>()).ToList();
            var exit = Host.Build.Child<LevelChangerButton>(root, "SlotsExitButton");
            Casino.Set(exit, "_levelId", LevelId.Gameplay);

            var game = Host.Build.Go("SlotsGame", root);
            var controller = Host.Build.Add<SlotsGameController>(game);
            Casino.Set(controller, "_characterWp", null);
            Casino.Set(controller, "_machine", machine);
            Casino.Set(controller, "_bet", bet);
            // Both text colour gradients are left at a new Gradient's default.
            Casino.Set(controller, "_textWinColors", new Gradient());
            Casino.Set(controller, "_textLoseColors", new Gradient());
            Casino.Set(controller, "_backButton", exit.gameObject);
            Casino.Set(controller, "_moneyView", money);
            ((GameObject)Host.Build.Get(controller, "_tutorialMoneyGift")).SetActive(false);
            // The spin button calls SpinButtonClick on the controller.
            Casino.Set(controller, "_spinButton", Casino.Button(root, "SpinButton", controller, "SpinButtonClick"));
            Casino.Set(controller, "_bet10", ups[0]);
            Casino.Set(controller, "_bet25", ups[1]);
            Casino.Set(controller, "_bet50", ups[2]);

            // Both installers are registered with the scene for SceneBuilder.Run. The back-button
            // installer gets the exit button's tk2dUIItem.
            Casino.Set(scene.Installer<SlotsInstaller>(Host.Build.Go("Installer", root)), "_slotsGameController", controller);
            Casino.Set(scene.Installer<BackButtonInstaller>(Host.Build.Go("BackButtonInstaller", root)), "_backButton", exit.GetComponent<tk2dUIItem>());
        }
    }
}
