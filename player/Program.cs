// The start: plays Unity's part for the game's one scene. It builds the scene, runs frames of 1/60 s, reads one command
// a line on standard input and prints what the screen would show.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Opencoding.CommandHandlerSystem;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        const string Help = "commands: wait SECONDS | tap | key KEYCODE | click OBJECTNAME | type OBJECTNAME TEXT | drag DX | "
            + "console COMMAND LINE | dialog yes|no | focus true|false | gui TEXT | state | screen | quit";

        public static int Main(string[] args)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            int seed = Environment.TickCount;
            string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-player", "prefs.txt");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--seed")
                    seed = int.Parse(args[i + 1]);
                else if (args[i] == "--prefs")
                    prefs = args[i + 1];
                else if (args[i] == "--lang" && Enum.TryParse(args[i + 1], true, out SystemLanguage language))
                    EngineHost.SystemLanguage = language;
                else if (args[i] == "--lang")
                    Console.WriteLine("unknown language '" + args[i + 1] + "'");
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(prefs)));
            Start(seed, prefs);
            Console.WriteLine("saves in " + prefs + "; " + Help);
            Console.WriteLine(State());

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                Console.WriteLine("> " + line);
                if (line == "quit")
                    break;
                Console.Write(Run(line));
            }
            return 0;
        }

        /// <summary>
        /// Registers and loads the scene, then lets it settle for a second, as the phone would show it.
        /// </summary>
        public static void Start(int seed, string prefsPath)
        {
            UnityEngine.Random.InitState(seed);
            EngineHost.PrefsPath = prefsPath;
            MainScene.Register();
            EngineHost.LoadScene(0);
            EngineHost.Run(1f);
        }

        /// <summary>
        /// Runs one command line and returns what it prints.
        /// </summary>
        public static string Run(string line)
        {
            string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "wait":
                    EngineHost.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                    return "";
                case "tap":
                    EngineHost.PressMouse(0);
                    return "";
                case "key":
                    EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                    return "";
                case "click":
                    return Click(rest);
                case "type":
                    return Type(rest);
                case "drag":
                    UnityEngine.Object.FindObjectOfType<UIScrollView>().Drag(float.Parse(rest, CultureInfo.InvariantCulture));
                    EngineHost.Run(0.5f);
                    return "";
                case "console":
                    CommandHandlers.RunCommand(rest);
                    EngineHost.Step();
                    return "";
                case "dialog":
                    bool yes = rest == "yes";
                    if (!AndroidDialog.Answer(yes) && !IOSDialog.Answer(yes) && !FacebookSignIn.Answer(yes))
                        return "no dialog is open\n";
                    EngineHost.Step();
                    return "";
                case "focus":
                    // Leaving the app and coming back sends the pause message as well as the focus message.
                    bool focus = bool.Parse(rest);
                    EngineHost.SendPause(!focus);
                    EngineHost.SendFocus(focus);
                    EngineHost.Step();
                    return "";
                case "gui":
                    return EngineHost.ClickGUIButton(rest) ? "" : "no GUI button '" + rest + "'\n";
                case "state":
                    return State() + "\n";
                case "screen":
                    return Screen();
                default:
                    return Help + "\n";
            }
        }

        /// <summary>
        /// A tap on an active object that can be seen: its UIButton/UIToggle get the OnClick message, as NGUI sends it.
        /// </summary>
        static string Click(string name)
        {
            GameObject go = GameObject.Find(name);
            if (go == null)
                return "no active object '" + name + "'\n";
            UIRect rect = go.GetComponent<UIRect>();
            if (rect != null && !rect.isVisible)
                return "'" + name + "' is not visible\n";
            go.SendMessage("OnClick");
            EngineHost.Step();
            return "";
        }

        static string Type(string rest)
        {
            string[] parts = rest.Split(new[] { ' ' }, 2);
            GameObject go = GameObject.Find(parts[0]);
            UIInput input = go == null ? null : go.GetComponent<UIInput>();
            if (input == null)
                return "no active input '" + parts[0] + "'\n";
            input.value = parts.Length > 1 ? parts[1] : "";
            go.SendMessage("Submit");
            EngineHost.Step();
            return "";
        }

        public static string State()
        {
            Hero hero = Hero.Instance;
            StringBuilder text = new StringBuilder();
            text.AppendFormat("state {0} | score {1} | best {2} | coins {3} | speed {4:0.00} | time {5:0.00}\n",
                GameController.Instance.GameState, GUIController.Instance.Score, SavingData.GetData(SavingData.BEST_SCORE),
                SavingData.GetData(SavingData.COINS), hero.Speed, Time.time);
            text.AppendFormat("hero at {0} size {1}x{2} | sounds {3} (last {4}) | particles {5}\n",
                hero.transform.position, hero.HeroWidth, hero.HeroHeight, EngineHost.SoundsPlayed, EngineHost.LastSound, EngineHost.ParticlesPlayed);
            Floor current = (Floor)typeof(Hero).GetField("_currenFloor", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(hero);
            bool running = current != null && GameController.Instance.GameState != EGameState.Menu;
            text.Append("floor ").Append(running ? Describe(current) : "-");
            text.Append(" | next ").Append(Describe(WorldManager.Instance.GetNextFloor(0)));
            return text.ToString();
        }

        static string Describe(Floor floor)
        {
            return string.Format("#{0} dir {1} at {2} length {3} width {4}{5}", floor.Index, floor.Direction,
                floor.FloorTransform.position, floor.Length, floor.Width, floor._coin != null ? " coin" : "");
        }

        /// <summary>
        /// Each visible label and sprite (widgets of the skin strip only near its centre), then the visible buttons and
        /// toggles, then the OnGUI buttons of the last frame.
        /// </summary>
        public static string Screen()
        {
            StringBuilder text = new StringBuilder("screen:\n");
            StringBuilder buttons = new StringBuilder();
            foreach (UIWidget widget in UnityEngine.Object.FindObjectsOfType<UIWidget>())
            {
                if (!widget.isVisible || Clipped(widget.transform))
                    continue;
                string alpha = widget.finalAlpha < 0.995f ? string.Format(" (alpha {0:0.00})", widget.finalAlpha) : "";
                UIToggle toggle = widget.GetComponent<UIToggle>();
                UIButton button = widget.GetComponent<UIButton>();
                if (toggle != null)
                    buttons.Append(' ').Append(widget.name).Append(toggle.value ? "[on]" : "[off]");
                else if (button != null && button.isEnabled)
                    buttons.Append(' ').Append(widget.name);
                else if (widget is UILabel label && label.text.Length > 0 && widget.transform.parent.GetComponent<UIButton>() == null)
                    text.AppendFormat("  {0}: \"{1}\"{2}\n", widget.name, label.text.Replace("\n", " / "), alpha);
                else if (widget is UISprite sprite && sprite.spriteName.Length > 0)
                    text.AppendFormat("  {0}: [{1}]{2}\n", widget.name, sprite.spriteName, alpha);
            }
            text.Append("buttons:").Append(buttons).Append('\n');
            if (EngineHost.GUIButtons.Length > 0)
                text.Append("gui: ").Append(string.Join(", ", EngineHost.GUIButtons)).Append('\n');
            return text.ToString();
        }

        /// <summary>
        /// Widgets of a scroll view are seen only within half an item of its centre, as its clipped panel shows them.
        /// </summary>
        static bool Clipped(Transform t)
        {
            for (Transform p = t.parent; p != null; p = p.parent)
            {
                UIScrollView view = p.GetComponent<UIScrollView>();
                if (view != null)
                    return Mathf.Abs(t.position.x - view.panelCenter.x) > 100f;
            }
            return false;
        }
    }
}
