// Reads the player's commands: tap <name or path>, text <string>, swipe, back, wait <seconds>, pause <seconds>, screen, quit.
using System;
using System.Globalization;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The first command-line argument is the data folder. Without one, the default folder
            // is used.
            Boot.Start(args.Length > 0 ? args[0] : Boot.DefaultDataFolder);
            // The engine runs for one second before the first command is read.
            EngineHost.RunFor(1f);
            string line;
            // The loop ends when the game asks to quit or when input runs out, since ReadLine
            // returns null at end of input.
            while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            {
                // The line is split at its first space only: "tap Play Button" gives "tap" and
                // "Play Button". The argument is empty when nothing follows the command word.
                var parts = line.Trim().Split(' ', 2);
                var arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
                switch (parts[0])
                {
                    case "tap":
                        Console.WriteLine(Display.Tap(arg) ? "tapped " + arg : "nothing to tap: " + arg);
                        // After each action the engine runs half a second so its effect settles
                        // before the next command.
                        EngineHost.RunFor(0.5f);
                        break;
                    case "wait":
                        // The invariant culture means "1.5" parses the same on every machine
                        // locale.
                        EngineHost.RunFor(float.Parse(arg, CultureInfo.InvariantCulture));
                        break;
                    case "pause":
                        EngineHost.Pause(float.Parse(arg, CultureInfo.InvariantCulture));
                        EngineHost.RunFor(0.5f);
                        break;
                    case "screen":
                        foreach (var shown in Display.Lines())
                            Console.WriteLine(shown);
                        break;
                    case "text":
                        ((TextInput)Zenject.ProjectContext.Instance.Container.Resolve<ITextInput>()).EnterText(arg);
                        EngineHost.RunFor(0.5f);
                        break;
                    case "swipe":
                        // A touch goes down at (540, 300), moves to (540, 900) and lifts, with one
                        // frame between steps. Screen y grows upward, so this is an upward swipe.
                        EngineHost.Touch(new Vector2(540, 300), TouchPhase.Began);
                        EngineHost.Frame();
                        EngineHost.Touch(new Vector2(540, 900), TouchPhase.Moved);
                        EngineHost.Frame();
                        EngineHost.Touch(new Vector2(540, 900), TouchPhase.Ended);
                        EngineHost.RunFor(0.5f);
                        break;
                    case "back":
                        // Back is sent as the Escape key, which Unity also reports for the Android
                        // back button.
                        EngineHost.PressKey(KeyCode.Escape);
                        EngineHost.RunFor(0.5f);
                        break;
                    case "quit":
                        Application.quitRequested = true;
                        break;
                    // An empty line is ignored without printing the usage text.
                    case "":
                        break;
                    default:
                        Console.WriteLine("commands: tap <name>, text <string>, swipe, wait <seconds>, pause <seconds>, screen, back, quit");
                        break;
                }
            }
            // The engine is told to quit only after the loop ends, for any reason.
            EngineHost.SendQuit();
            return 0;
        }
    }
}
