/*
 * The host: does the engine's part and no more. It loads the scenes that Scenes builds, runs the
 * frames, turns each typed line into the input the engine would deliver, and prints the screen.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public class GameHost
    {
        /// <summary>
        /// Number of frames run after each input line that acts on the game. With `wait` counting
        /// 60 frames per second, this is one second of game time for the game to react before the
        /// screen is printed.
        /// </summary>
        const int SettleFrames = 60;
        /// <summary>
        /// Set by `pause` and cleared by `resume`. While it is set, `Do` turns away every line
        /// except `resume`, `quit` and `show`.
        /// </summary>
        bool paused;

        /// <summary>
        /// Order matters here: the data folder is created first, so the engine reset and the
        /// appending `Player.log` writer both have a folder to use. The old log writer is disposed
        /// before the new one is opened on the same path. `AutoFlush` writes each log line to the
        /// file as soon as it is logged.
        /// </summary>
        public GameHost(string dataPath)
        {
            Directory.CreateDirectory(dataPath);
            Engine.log.Dispose();
            Engine.Reset(dataPath, Scenes.Build);
            Engine.log = new StreamWriter(Path.Combine(dataPath, "Player.log"), true) { AutoFlush = true };
        }

        /// <summary>
        /// Program's read loop stops once this turns true, so lines typed after the game ends are
        /// never read.
        /// </summary>
        public bool Ended => Engine.quit;

        /// <summary>Loads the first scene and runs its first frame.</summary>
        public string Start() => Capture(() =>
        {
            // Names the first scene explicitly before loading it. The single frame that follows
            // lets that scene run once before its screen is captured.
            Engine.nextScene = "Loading";
            Engine.LoadScene();
            Frames(1);
        });

        /// <summary>One typed line: what the services printed, then the screen.</summary>
        public string Run(string line) => Capture(() => Do(line.Trim()));

        /// <summary>
        /// Redirects `Console.Out` to a buffer for both the action and the screen print, then
        /// restores the real console in `finally`, even when the action throws. Anything the game
        /// writes to the console during one line therefore becomes part of the returned text. Once
        /// `Engine.quit` is set, the screen is replaced by the single ended notice.
        /// </summary>
        static string Capture(Action action)
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                action();
                Console.Write(Engine.quit ? "(the game has ended)\n" : Screen());
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        static void Frames(int count)
        {
            // Each frame runs the engine, then steps `World`. The loop stops early at quit: `wait
            // 10` with a quit on the third frame runs only three frames.
            for (int i = 0; i < count && !Engine.quit; i++)
            {
                Engine.RunFrame();
                World.Step();
            }
        }

        void Do(string line)
        {
            // Splits only at the first space, so `type hello world` gives the verb `type` with the
            // argument `hello world`. An empty line yields one empty word, which reaches `case
            // ""`.
            string[] words = line.Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
            if (paused && words[0] != "resume" && words[0] != "quit" && words[0] != "show")
            {
                Console.WriteLine("(the game is in the background; type resume)");
                return;
            }
            switch (words[0])
            {
                // An empty line and `show` run no frames. `Capture` still prints the screen, so
                // they only redisplay it.
                case "":
                case "show":
                    return;
                case "tap":
                    Input.fire1 = true;
                    World.Drag(0, 0, quick: true);
                    break;
                case "key":
                    Input.keys.Add(arg.ToLowerInvariant());
                    break;
                case "click":
                    // Commands that find nothing to act on return here, before `SettleFrames`, so
                    // a refused line advances no game time.
                    if (!Click(arg)) return;
                    break;
                case "type":
                    if (!Set<InputField>(field => field.text = arg)) return;
                    break;
                case "slide":
                    if (!float.TryParse(arg, out float value) || !Set<Slider>(slider => slider.value = value)) return;
                    break;
                case "check":
                case "uncheck":
                    if (!Set<Toggle>(toggle => toggle.isOn = words[0] == "check")) return;
                    break;
                case "drag":
                    string[] d = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    // `drag` needs exactly two numbers. Anything else falls to the usage line.
                    if (d.Length != 2 || !float.TryParse(d[0], out float dx) || !float.TryParse(d[1], out float dy)) goto default;
                    World.Drag(dx, dy);
                    break;
                case "land":
                case "pick":
                case "fall":
                case "hit":
                case "touch":
                    if (!World.Contact(words[0], arg)) return;
                    break;
                case "wait":
                    if (!float.TryParse(arg, out float seconds)) goto default;
                    // Seconds become frames at 60 per second, rounded: `wait 0.5` gives 30 frames.
                    // The line returns without the extra settle frames.
                    Frames((int)Math.Round(seconds * 60));
                    return;
                case "pause":
                case "resume":
                    // Both verbs send `OnApplicationPause` with the new flag to the live objects
                    // and run no frames.
                    paused = words[0] == "pause";
                    Engine.SendAll("OnApplicationPause", paused);
                    return;
                case "quit":
                    Application.Quit();
                    return;
                default:
                    Console.WriteLine("(lines: tap, click NAME, key escape|space, type TEXT, slide VALUE, check, uncheck, drag DX DY, "
                        + "land N, pick N, fall, hit, touch NAME, wait SECONDS, pause, resume, show, quit)");
                    return;
            }
            Frames(SettleFrames);
        }

        /// <summary>
        /// Unity's implicit bool is false for a null or destroyed object, so those never count as
        /// shown.
        /// </summary>
        internal static bool Shown(GameObject go) => go && go.activeInHierarchy;

        /// <summary>
        /// A transform is locked when one of its direct children is shown and its name ends in
        /// `Lock`.
        /// </summary>
        static bool Locked(Transform t) => t.children.Any(c => Shown(c.gameObject) && c.name.EndsWith("Lock"));

        /// <summary>A button can be pressed when it is enabled, interactable and under no shown lock.</summary>
        static bool Pressable(Button b) => b != null && b.enabled && b.interactable && !Locked(b.transform);

        /// <summary>Presses a button as the scene wires it: down for a frame, then up, which clicks.</summary>
        static bool Click(string name)
        {
            // Among shown objects with this exact name, takes the first whose Button passes
            // `Pressable`. A same-named object without a pressable button is skipped rather than
            // blocking the press.
            Button button = Engine.live.Where(go => Shown(go) && go.name == name).Select(go => go.GetComponent<Button>())
                .FirstOrDefault(Pressable);
            if (button == null)
            {
                Console.WriteLine("(no button " + name + " to press)");
                return false;
            }
            var pointer = new PointerEventData();
            // Handlers are copied to an array before they are called. One frame runs between
            // pointer down and up, so the game sees the button held for a frame.
            foreach (var handler in button.gameObject.components.OfType<IPointerDownHandler>().ToArray()) handler.OnPointerDown(pointer);
            Frames(1);
            foreach (var handler in button.gameObject.components.OfType<IPointerUpHandler>().ToArray()) handler.OnPointerUp(pointer);
            try
            {
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                // Handlers wired through reflection in `Scenes.On` surface their errors as
                // `TargetInvocationException`, so the inner exception is logged. The click counts
                // as done either way, so the line still settles.
                Debug.LogException(e is System.Reflection.TargetInvocationException ? e.InnerException : e);
            }
            return true;
        }

        static bool Set<T>(Action<T> change) where T : Selectable
        {
            // Acts only on the first shown, interactable widget of type T. If several are on
            // screen, the later ones cannot be reached this way.
            T widget = Engine.live.Where(Shown).Select(go => go.GetComponent<T>()).FirstOrDefault(w => w != null && w.interactable);
            if (widget == null)
            {
                Console.WriteLine("(no " + typeof(T).Name + " on the screen)");
                return false;
            }
            change(widget);
            return true;
        }

        /// <summary>The scene's name, the open panels and locks, every shown text and picture, the buttons.</summary>
        static string Screen()
        {
            // Collects shown objects once, so every section of the screen reflects the same
            // moment.
            var text = new StringBuilder("== " + Engine.sceneName + " ==\n");
            GameObject[] shown = Engine.live.Where(Shown).ToArray();
            void Names(string title, Func<GameObject, bool> pick)
            {
                string[] names = shown.Where(pick).Select(go => go.name).ToArray();
                if (names.Length > 0) text.Append(title + ": " + string.Join(", ", names) + "\n");
            }
            Names("open", go => go.name.EndsWith("Panel"));
            Names("locked", go => go.name.EndsWith("Lock"));
            foreach (GameObject go in shown)
                foreach (Component c in go.components)
                {
                    if (c is Text t && t.enabled && t.text.Length > 0)
                        text.Append("  " + go.name + ": " + t.text.Replace("\n", " | ") + "\n");
                    // A fill below 1 adds a percentage. For example, 0.25 prints as ` 25%`, and
                    // the letter pieces built at fill 0 show ` 0%`.
                    if (c is Image image && image.enabled && !string.IsNullOrEmpty(image.sprite?.name))
                        text.Append("  " + go.name + " [" + image.sprite.name + "]" + (image.fillAmount < 1 ? " " + Math.Round(image.fillAmount * 100) + "%" : "") + "\n");
                }
            Names("buttons", go => Pressable(go.GetComponent<Button>()));
            CBgmSounds music = shown.Select(go => go.GetComponent<CBgmSounds>()).FirstOrDefault(m => m != null);
            // Music counts as playing only when its source is playing at a volume above zero.
            if (music != null) text.Append("music: " + (music._audioSource.isPlaying && music._audioSource.volume > 0 ? "playing" : "off") + "\n");
            World.Print(text);
            return text.ToString();
        }
    }
}
