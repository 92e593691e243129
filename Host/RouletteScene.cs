// The Roulette scene: the bets table (38 numbers, group fields, chip pickers, undo, ready) and, 20
// units to its right in the same world, the wheel with its 38 cells and the ball; the spin panels
// slide in when the world moves to the wheel.
using System.Linq;
using MiniGames.Roulette;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Scenes.Build("Roulette") finds this method by its name.
        /// </summary>
        private static void BuildRoulette(SceneBuilder scene)
        {
            scene.Music("music_casino");
            var root = scene.Root("Roulette");
            // The camera is kept so it can be handed to the installer as its UI camera.
            var camera = Casino.Camera(root);
            Casino.MoneyView(root);
            var topBar = Host.Build.Go("TopBar", root);
            // The exit button sits in the top bar. The controller gets the top bar as its close
            // button and the exit as its back button, and the back-button installer gets the exit
            // too.
            var exit = Host.Build.Child<LevelChangerButton>(topBar, "RouletteExitButton");
            Casino.Set(exit, "_levelId", LevelId.Gameplay);

            var world = Host.Build.Go("World", root);
            var table = Host.Build.Child<RouletteTable>(world, "Table");
            // The chip prefab comes from Prefabs.Get("Casino/RouletteChip"), which is built by
            // RegisterRoulette below.
            var factory = Host.Build.Child<RouletteChipFactory>(table.gameObject, "Chips");
            Casino.Set(factory, "_chipPrefab", Prefabs.Get("Casino/RouletteChip"));
            var custer = Host.Build.Child<RouletteCuster>(table.gameObject, "Custer");
            // The custer object starts inactive.
            custer.gameObject.SetActive(false);

            // a number field per number (-1 is "00"), then the group fields with their rates
            var numbers = Enumerable.Range(-1, 38).Select(n =>
                Casino.Set(Host.Build.Child<RouletteNumberField>(table.gameObject, "Number_" + (n < 0 ? "00" : n.ToString())), "_number", n)).ToList();
            // Range(-1, 38) gives -1 through 36: "00", then 0 to 36. The table's field list holds
            // these 38 number fields first, and the 12 group fields are appended after them.
            var fields = numbers.Cast<AbstractRouletteField>().ToList();
            var reds = new[] { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };
            // Even-money groups pay rate 2 and dozens and columns pay rate 3. "00" (-1) and 0 fall
            // in no group: Black, Even and the columns need n > 0, and Odd fails because -1 % 2 is
            // -1 and 0 % 2 is 0. "19to36" and "Dozen3" need no upper bound because the highest
            // number is 36.
            var groups = new (string Name, int Rate, System.Func<int, bool> Has)[]
            {
                ("Red", 2, n => reds.Contains(n)), ("Black", 2, n => n > 0 && !reds.Contains(n)),
                ("Even", 2, n => n > 0 && n % 2 == 0), ("Odd", 2, n => n % 2 == 1),
                ("1to18", 2, n => n >= 1 && n <= 18), ("19to36", 2, n => n >= 19),
                ("Dozen1", 3, n => n >= 1 && n <= 12), ("Dozen2", 3, n => n >= 13 && n <= 24), ("Dozen3", 3, n => n >= 25),
                ("Column1", 3, n => n > 0 && n % 3 == 1), ("Column2", 3, n => n > 0 && n % 3 == 2), ("Column3", 3, n => n > 0 && n % 3 == 0),
            };
            foreach (var group in groups)
            {
                var field = Host.Build.Child<RouletteCustomNumbersField>(table.gameObject, group.Name);
                Casino.Set(field, "_winRate", group.Rate);
                // Each group field holds the number field objects themselves, chosen by their
                // Number, not plain integers.
                Casino.Set(field, "_numbers", numbers.Where(f => group.Has(f.Number)).ToList());
                fields.Add(field);
            }
            Casino.Set(table, "_fields", fields);
            Host.Build.Child<RouletteTableUI>(table.gameObject, "TableUI");
            // Chip values map in order to RouletteChipPar 1 through 8: Chip1 is 1, Chip5 is 2, and
            // so on up to Chip500 at 8. Each picker is collected as its tk2dUIItem, so chips[1],
            // chips[2] and chips[3] are the 5, 10 and 25 chips.
            var chips = new[] { 1, 5, 10, 25, 50, 100, 250, 500 }.Select((par, i) =>
                Casino.Set(Host.Build.Child<RouletteChipPicker>(table.gameObject, "Chip" + par), "_chipPar", (RouletteChipPar)(i + 1)).GetComponent<tk2dUIItem>()).ToList();
            // The undo button calls ResetLast on the table.
            Casino.Button(table.gameObject, "UndoButton", table, "ResetLast");

            var wheel = Host.Build.Go("Wheel", world);
            // The wheel sits 20 units to the right of the table inside the same world transform.
            wheel.transform.localPosition = new Vector3(20, 0, 0);
            var barrel = Host.Build.Child<RouletteBarrel>(wheel, "Barrel");
            var disc = Host.Build.Go("Disc", barrel.gameObject).transform;
            // The barrel turns the disc, and every cell is its child, so the cells turn with it.
            Casino.Set(barrel, "_rotatedObject", disc);
            // the ball circles 5.03 from the centre, 2 in front of the cells, and casts forward
            for (var i = 0; i < 38; i++)
            {
                var cell = Host.Build.Child<RouletteBarrelCell>(disc.gameObject, "Cell_(" + i + ")");
                // Cell i holds id i - 1, giving -1 to 36 to match the number fields. Each cell
                // turns 360/38 ≈ 9.47 degrees more than the last, so Cell_(19) is at 180 degrees.
                // Its box collider sits 5 units out along the cell's local y, 0.9 wide and 2 tall.
                Casino.Set(cell, "_cellId", i - 1);
                cell.transform.localEulerAngles = new Vector3(0, 0, i * 360f / 38);
                var box = cell.GetComponent<BoxCollider>();
                box.center = new Vector3(0, 5, 0);
                box.size = new Vector3(0.9f, 2, 1);
            }
            var ball = Host.Build.Child<RouletteBall>(wheel, "Ball");
            // The ball is placed 2 units in front of the wheel plane, at z -2.
            ball.transform.localPosition = new Vector3(0, 0, -2);
            Casino.Set(ball, "_rotatedObject", ball.transform);
            // The cast point is made under the transform held in the ball's _ball field.
            Casino.Set(ball, "_ballCastWp", Host.Build.Go("CastPoint", (Transform)Host.Build.Get(ball, "_ball")).transform);

            var topPanel = Host.Build.Go("TopPanel", root);
            // The panels start 10 units above and 10 units below the root.
            topPanel.transform.localPosition = new Vector3(0, 10, 0);
            var bottomPanel = Host.Build.Go("BottomPanel", root);
            bottomPanel.transform.localPosition = new Vector3(0, -10, 0);
            var machine = Host.Build.Child<RouletteMachine>(topPanel, "Machine");
            Casino.Set(machine, "_rouletteBall", ball);
            Casino.Set(machine, "_rouletteBarrel", barrel);
            Casino.Set(machine, "_resultLabel", PopupKit.Label(topPanel, "ResultNumber"));
            Casino.Set(machine, "_rouletteSpinUi", Host.Build.Child<RouletteSpinUI>(bottomPanel, "SpinUI"));
            var swipe = PopupKit.Label(topPanel, "SwipeHint", "Swipe up to spin").gameObject;
            // The swipe hint starts hidden and is handed to the machine.
            swipe.SetActive(false);
            Casino.Set(machine, "_swypeToStartObj", swipe);

            var game = Host.Build.Go("RouletteGame", root);
            var controller = Host.Build.Add<RouletteGameController>(game);
            // The controller's _characterWp field is set to null.
            Casino.Set(controller, "_characterWp", null);
            Casino.Set(controller, "_world", world.transform);
            Casino.Set(controller, "_topPanel", topPanel.transform);
            Casino.Set(controller, "_bottomPanel", bottomPanel.transform);
            Casino.Set(controller, "_closeButton", topBar);
            Casino.Set(controller, "_backButton", exit.gameObject);
            // The spin back button calls ReturnFromSpin on the controller. It starts hidden, and
            // the machine also holds it.
            var spinBack = Casino.Button(bottomPanel, "SpinBackButton", controller, "ReturnFromSpin").gameObject;
            spinBack.SetActive(false);
            Casino.Set(machine, "_backButton", spinBack);
            Casino.Set((RouletteLog)Host.Build.Get(controller, "_rouletteLog"), "_logObject", Prefabs.Get("Casino/RouletteLog"));
            foreach (var hidden in new[] { "_tutorialMoneyGift", "_arrow", "_blackFieldMask" })
                ((GameObject)Host.Build.Get(controller, hidden)).SetActive(false);
            Casino.Set(controller, "_chip5", chips[1]);
            Casino.Set(controller, "_chip10", chips[2]);
            Casino.Set(controller, "_chip25", chips[3]);
            // The Black field is found by the name given in the group table. First would throw if
            // no field had that name.
            Casino.Set(controller, "_blackFieldUiItem", fields.First(f => f.name == "Black").GetComponent<tk2dUIItem>());
            // The ready button calls StartSpin on the controller.
            Casino.Set(controller, "_readyButtonUiItem", Casino.Button(table.gameObject, "ReadyButton", controller, "StartSpin"));

            // Scene.Installer registers each installer, so SceneBuilder.Run hands both installers
            // to the SceneContext.
            var installer = scene.Installer<RouletteInstaller>(Host.Build.Go("Installer", root));
            Casino.Set(installer, "_uiCamera", camera);
            Casino.Set(installer, "_rouletteGameController", controller);
            Casino.Set(installer, "_rouletteChipFactory", factory);
            Casino.Set(installer, "_rouletteTable", table);
            Casino.Set(scene.Installer<BackButtonInstaller>(Host.Build.Go("BackButtonInstaller", root)), "_backButton", exit.GetComponent<tk2dUIItem>());
            Casino.Set(installer, "_rouletteMachine", machine);
            Casino.Set(installer, "_rouletteCuster", custer);
        }
    }

    public static partial class Prefabs
    {
        private static void RegisterRoulette()
        {
            // The chip and log entry prefabs are bare root objects carrying only their component.
            Builders["Casino/RouletteChip"] = holder => Host.Build.Add<RouletteChip>(Root(holder, "Chip")).gameObject;
            Builders["Casino/RouletteLog"] = holder => Host.Build.Add<RouletteLogObject>(Root(holder, "LogEntry")).gameObject;
        }
    }
}
