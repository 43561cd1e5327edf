// Stand-in for the Unity player (the host's part): boots the engine stand-in, runs the frames, is the screen and the input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Player.Scenes;
using Servers;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.XR;

namespace Player
{
    /// <summary>The game's four server addresses (BackendManager's URL fields).</summary>
    public sealed record Endpoints(string Auth, string Api, string Ai, string Localization)
    {
        public static Endpoints Of(StandInServer servers) => new Endpoints(servers.AuthUrl, servers.ApiUrl, servers.AiUrl, servers.LocalizationUrl);
    }

    /// <summary>
    /// What the Unity player does: boots the engine with the game and its content, runs the frames (in real time, or
    /// on a fixed step for tests), and is the screen and the input devices.
    /// </summary>
    public sealed class PlayerHost : IDisposable
    {
        private const double RealFrame = 1.0 / 60.0;
        private readonly float _fixedStep;
        private readonly Stopwatch _clock = Stopwatch.StartNew();
        private double _last;

        private PlayerHost(float fixedStep) => _fixedStep = fixedStep;

        public static PlayerHost Start(StandInServer servers, float fixedStep = 0f, string dataPath = null, bool development = false)
        {
            return Start(Endpoints.Of(servers), fixedStep, dataPath, development);
        }

        /// <summary>Boots the engine (SystemsInitializer instantiates "Systems") and opens the register room; a development
        /// build sets Debug.isDebugBuild, as Unity's development builds do.</summary>
        public static PlayerHost Start(Endpoints urls, float fixedStep = 0f, string dataPath = null, bool development = false)
        {
            EngineHost.Reset();
            if (dataPath != null) EngineHost.PersistentDataPath = dataPath;
            Content.Register(urls);
            UnityEngine.Debug.isDebugBuild = development;
            EngineHost.Boot(typeof(BackendManager).Assembly);
            // The input module: pointer clicks and the selection reach the UI through it.
            var eventSystem = new GameObject("EventSystem");
            eventSystem.AddComponent<EventSystem>();
            UnityEngine.Object.DontDestroyOnLoad(eventSystem);
            EngineHost.LoadFirstScene(Content.RegisterRoom);
            return new PlayerHost(fixedStep);
        }

        public void Dispose() => EngineHost.Reset();

        /// <summary>One frame: the fixed step, or the real time since the last frame (at most 60 frames a second).</summary>
        public void Step()
        {
            if (_fixedStep > 0f)
            {
                EngineHost.Step(_fixedStep);
                // Lets the servers and the transfers on other threads answer between frames.
                Thread.Sleep(1);
                return;
            }
            double wait = _last + RealFrame - _clock.Elapsed.TotalSeconds;
            if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
            double now = _clock.Elapsed.TotalSeconds;
            EngineHost.Step((float)Math.Min(now - _last, 0.1));
            _last = now;
        }

        /// <summary>Frames for this many seconds.</summary>
        public void Run(float seconds)
        {
            double end = _clock.Elapsed.TotalSeconds + seconds;
            for (int i = 0; _fixedStep > 0f ? i < Math.Round(seconds / _fixedStep) : _clock.Elapsed.TotalSeconds < end; i++) Step();
        }

        /// <summary>Frames until done() holds; a TimeoutException after this many seconds of real time.</summary>
        public void RunUntil(Func<bool> done, float seconds = 15f)
        {
            double end = _clock.Elapsed.TotalSeconds + seconds;
            while (!done())
            {
                if (_clock.Elapsed.TotalSeconds > end) throw new TimeoutException($"Not reached in {seconds} s; the screen:\n{Screen()}");
                Step();
            }
        }

        /// <summary>Runs one typed line; false for quit.</summary>
        public bool Execute(string line)
        {
            var parts = line.Trim().Split(' ', 2);
            string rest = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0].ToLowerInvariant())
            {
                case "": return true;
                case "click": Click(rest); return true;
                case "type": Type(rest); return true;
                case "key": Key(rest); return true;
                case "press": Press(rest, true); Step(); return true;
                case "release": Press(rest, false); Step(); return true;
                case "hold": Hold(Before(rest), float.Parse(After(rest), CultureInfo.InvariantCulture)); return true;
                case "drag": Drag(Before(rest), After(rest)); return true;
                case "look": Look(float.Parse(Before(rest), CultureInfo.InvariantCulture), float.Parse(After(rest), CultureInfo.InvariantCulture)); return true;
                case "wait": Run(float.Parse(rest, CultureInfo.InvariantCulture)); return true;
                case "quit": return false;
                default: throw new ArgumentException("Lines: click <object> [value], type <text>, key <KeyCode or Map/Action, joined by +>, "
                    + "press / release <keys or Map/Actions, joined by +>, hold <keys, Map/Actions or object> <seconds>, drag <object> <object, up or down>, look <dx> <dy>, wait <seconds>, quit");
            }
        }

        private static string Before(string line) =>
            line.LastIndexOf(' ') is int space && space > 0 ? line.Substring(0, space) : throw new ArgumentException("Two words expected.");

        private static string After(string line) => line.Substring(line.LastIndexOf(' ') + 1);

        /// <summary>A pointer click on a UI control (on a slider, at the value given), or on a world object through PCInteractor.</summary>
        public void Click(string name, float? value = null)
        {
            var target = Find(name);
            int space = name.LastIndexOf(' ');
            if (target == null && value == null && space > 0
                && float.TryParse(name.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float parsed))
            {
                target = Find(name.Substring(0, space));
                value = parsed;
            }
            if (target == null) throw new ArgumentException($"No '{name}' on the screen.");
            if (target.GetComponent<Slider>() is Slider slider && value.HasValue)
            {
                if (EventSystem.IsPointerReachable(target) && slider.IsInteractable()) slider.value = value.Value;
            }
            else if (ExecuteEvents.GetEventHandler<IPointerClickHandler>(target) != null) EventSystem.current.Click(target);
            else if (target.GetComponentInParent<Autohand.HandTouchButton>() is Autohand.HandTouchButton touch) touch.PressButton();
            else if (target.GetComponentInParent<Interactable>() is Interactable thing) ClickWorld(thing.transform);
            else throw new ArgumentException($"'{name}' cannot be clicked.");
            Step();
        }

        /// <summary>Types into the focused input field, or into the only one on the screen.</summary>
        public void Type(string text)
        {
            var field = FocusedField();
            if (field == null)
            {
                var shown = UnityEngine.Object.FindObjectsOfType<TMP_InputField>().Where(f => f.IsActive()).ToList();
                if (shown.Count != 1) throw new ArgumentException(shown.Count == 0 ? "No input field on the screen." : "Click the input field first.");
                field = shown[0];
                EventSystem.current.Click(field.gameObject);
            }
            field.Type(text);
            Step();
        }

        /// <summary>Presses and releases a key (Return also submits the focused field; 1-9 are the digit keys) or an
        /// action of MainInputActions, e.g. XRLeftController/Menu; in a chord joined by +, the last one is pressed while
        /// the others are held, e.g. LeftShift+Q+R.</summary>
        public void Key(string names)
        {
            var keys = names.Split('+');
            var held = keys.Take(keys.Length - 1).ToList();
            string last = keys[keys.Length - 1];
            if (held.Count > 0)
            {
                held.ForEach(key => Press(key, true));
                Step();
            }
            if (KeyOf(last) == KeyCode.Return) FocusedField()?.Submit();
            Press(last, true);
            Step();
            Press(last, false);
            held.ForEach(key => Press(key, false));
            Step();
        }

        /// <summary>Presses or lets go keys (Mouse0 is the left mouse button) and actions of MainInputActions joined by +.</summary>
        private static void Press(string names, bool down)
        {
            foreach (string name in names.Split('+'))
            {
                if (KeyOf(name) is KeyCode key) InputFeed.SetKey(key, down);
                else if (down) InputActionFeed.Press(ActionOf(name));
                else InputActionFeed.Release(ActionOf(name));
            }
        }

        /// <summary>Holds keys (Mouse0 is the left mouse button) and actions joined by +, or the pointer on a control or a
        /// world object, for that many seconds while the frames run.</summary>
        public void Hold(string name, float seconds)
        {
            var keys = name.Split('+');
            if (keys.All(key => KeyOf(key) != null || key.Contains('/')))
            {
                Press(name, true);
                Run(seconds);
                Press(name, false);
            }
            else if (Find(name) is GameObject target && ExecuteEvents.GetEventHandler<IPointerDownHandler>(target) != null
                && EventSystem.IsPointerReachable(target))
            {
                var pointer = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
                var pressed = ExecuteEvents.ExecuteHierarchy(target, pointer, ExecuteEvents.pointerDownHandler);
                Run(seconds);
                ExecuteEvents.Execute(pressed, pointer, ExecuteEvents.pointerUpHandler);
            }
            else
            {
                Point(World(name).position);
                InputFeed.SetMouseButton(0, true);
                Run(seconds);
                InputFeed.SetMouseButton(0, false);
            }
            Step();
        }

        /// <summary>Presses the pointer on a world object, moves it onto another (or near the held object's top or bottom
        /// edge), and lets go there.</summary>
        public void Drag(string from, string to)
        {
            var held = World(from);
            Point(held.position);
            Run(0.3f);
            InputFeed.SetMouseButton(0, true);
            Run(0.2f);
            if (to == "up" || to == "down")
            {
                var box = held.GetComponent<BoxCollider>() ?? throw new ArgumentException($"'{from}' has no edges to drag to.");
                Point(held.TransformPoint(box.center + Vector3.up * box.size.y * (to == "up" ? 0.45f : -0.45f)));
            }
            else Point(World(to).position);
            Run(1f);
            InputFeed.SetMouseButton(0, false);
            Step();
        }

        /// <summary>A key by its KeyCode name (1-9 are the digit keys), or null.</summary>
        private static KeyCode? KeyOf(string name)
        {
            if (name.Length == 1 && char.IsDigit(name[0])) name = "Alpha" + name;
            return name.Length > 0 && !char.IsDigit(name[0]) && Enum.TryParse(name, true, out KeyCode key) ? key : null;
        }

        /// <summary>An action of MainInputActions by its Map/Action path, e.g. XRLeftController/Menu.</summary>
        private static InputAction ActionOf(string name) =>
            (name.Contains('/') ? InputManager.Instance.InputActions.asset.FindAction(name) : null) ?? throw new ArgumentException($"No key or action '{name}'.");

        /// <summary>The world object (an Interactable) of that name or label.</summary>
        private static Transform World(string name) => Find(name)?.GetComponentInParent<Interactable>() is Interactable thing
            ? thing.transform : throw new ArgumentException($"No '{name}' in the world on the screen.");

        /// <summary>The texts and controls now visible, in hierarchy order, under the scene's name.</summary>
        public string Screen()
        {
            var screen = new StringBuilder($"== {SceneManager.GetActiveScene().name} ==\n");
            foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) Describe(root, screen);
            return screen.ToString();
        }

        private static void Describe(Transform t, StringBuilder screen)
        {
            // A disabled canvas (a closed popup or panel) shows nothing.
            if (!t.gameObject.activeInHierarchy || t.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled) return;
            if (State(t.gameObject) is string state)
            {
                var inside = t.GetComponentsInChildren<Transform>().Select(c => Shown(c.gameObject)).Where(s => s != null);
                string name = t.GetComponent<Interactable>() != null ? $"<{Name(t.gameObject)}>" : $"[{Name(t.gameObject)}]";
                screen.AppendLine(string.Join(" ", inside.Prepend(name)) + state);
                return;
            }
            if (Shown(t.gameObject) is string shown) screen.AppendLine($"{Name(t.gameObject)}: {shown}");
            else if (t.GetComponent<MeshRenderer>() is MeshRenderer mesh && mesh.enabled && Camera.main is Camera camera
                && View(camera, t.position) is Vector3 seen && seen.z > 0f && Math.Abs(seen.x) <= 1f && Math.Abs(seen.y) <= 1f)
            {
                // A drawn thing of the world in the camera's view (e.g. a butterfly to count), with the height or size the
                // player plays against for those measured (e.g. an attacker).
                screen.AppendLine($"{Name(t.gameObject)}: (in view){(t.GetComponent<Measure>() is Measure measure ? " " + measure.Figure : "")}");
            }
            foreach (Transform child in t) Describe(child, screen);
        }

        /// <summary>A control's state ("" when there is nothing to say), or null for what is no control. Controls show as
        /// [Name], world objects that can be clicked as &lt;Name&gt;.</summary>
        private static string State(GameObject go)
        {
            if (!EventSystem.IsPointerReachable(go) || Faded(go.transform)) return null;
            if (go.GetComponent<TMP_InputField>() is TMP_InputField field && field.IsActive())
                return (field.isFocused ? " (typing)" : "") + Disabled(field);
            if (go.GetComponent<Slider>() is Slider slider && slider.IsActive())
                return $" {Number(slider.value)} ({Number(slider.minValue)}..{Number(slider.maxValue)}){Disabled(slider)}";
            if (go.GetComponent<Toggle>() is Toggle toggle && toggle.IsActive())
                return (toggle.isOn ? " on" : " off") + Disabled(toggle);
            if (go.GetComponent<Button>() is Button button && button.IsActive()) return Disabled(button);
            if (go.GetComponents<MonoBehaviour>().FirstOrDefault(b => b is IPointerClickHandler) is MonoBehaviour clickable)
                return clickable.enabled ? "" : " (disabled)";
            if (go.GetComponent<Autohand.HandTouchButton>() is Autohand.HandTouchButton touch && touch.isActiveAndEnabled)
                return (touch.Pressed ? " (pressed)" : "") + (go.GetComponent<Collider>() is Collider touched && !touched.enabled ? " (disabled)" : "");
            return go.GetComponent<Interactable>() is Interactable thing && thing.isActiveAndEnabled ? "" : null;
        }

        /// <summary>A shown text, or a shown image's sprite or a playing video's clip (the stand-ins for their art) in parentheses.</summary>
        private static string Shown(GameObject go)
        {
            if (go.GetComponent<TMP_Text>() is TMP_Text text && text.IsShown && !string.IsNullOrWhiteSpace(text.text))
                return text.text.Replace('\n', ' ') + (go.GetComponentInParent<Measure>() is Measure scrolled && scrolled.Scrolled ? " " + scrolled.Figure : "");
            if (go.GetComponent<VideoPlayer>() is VideoPlayer video && video.isActiveAndEnabled && video.isPrepared && video.clip != null)
                return $"({video.clip.name})";
            return go.GetComponent<Image>() is Image image && image.IsShown && image.sprite != null ? $"({image.sprite.name})" : null;
        }

        private static bool Faded(Transform t) => t != null && (t.GetComponent<CanvasGroup>() is CanvasGroup group && group.alpha <= 0f || Faded(t.parent));

        private static string Disabled(Selectable selectable) => selectable.IsInteractable() ? "" : " (disabled)";

        private static string Number(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

        private static string Name(GameObject go) => go.name.Replace("(Clone)", "");

        /// <summary>The visible object of that name, a control before anything else; else what shows that text (a quiz
        /// option or a mood wheel emotion, whose objects share one name).</summary>
        private static GameObject Find(string name)
        {
            var named = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(go => Name(go) == name).ToList();
            return named.FirstOrDefault(go => State(go) != null) ?? named.FirstOrDefault()
                ?? UnityEngine.Object.FindObjectsOfType<TMP_Text>().FirstOrDefault(text => text.IsShown && text.text == name)?.gameObject;
        }

        private static TMP_InputField FocusedField()
        {
            var selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
            var field = selected != null ? selected.GetComponent<TMP_InputField>() : null;
            return field != null && field.isFocused ? field : null;
        }

        /// <summary>Points at the object as a person would and clicks.</summary>
        private void ClickWorld(Transform target)
        {
            Point(target.position);
            InputFeed.SetMouseButton(0, true);
            Step();
            InputFeed.SetMouseButton(0, false);
        }

        /// <summary>The mouse over the point in the static camera mode; otherwise the view turned to it.</summary>
        private void Point(Vector3 position)
        {
            if (Cursor.lockState == CursorLockMode.Locked) TurnTo(position);
            else
            {
                Vector3 seen = View(Camera.main, position);
                InputFeed.MousePosition = new Vector2((seen.x + 1f) * 0.5f * UnityEngine.Screen.width, (seen.y + 1f) * 0.5f * UnityEngine.Screen.height);
            }
        }

        /// <summary>Moves the mouse by that many pixels over a frame: PlayerLook turns the view by it in the free camera mode,
        /// the pointer moves in the static one.</summary>
        public void Look(float dx, float dy)
        {
            var moved = InputFeed.MousePosition + new Vector2(dx, dy);
            InputFeed.MousePosition = new Vector2(Mathf.Clamp(moved.x, 0f, UnityEngine.Screen.width), Mathf.Clamp(moved.y, 0f, UnityEngine.Screen.height));
            InputFeed.MouseDelta = new Vector2(dx, dy);
            Step();
        }

        /// <summary>Moves the mouse until the view faces the point, as a person turns to look at it (5 pixels a degree at
        /// PlayerLook's default sensitivity).</summary>
        private void TurnTo(Vector3 position)
        {
            for (int i = 0; i < 10; i++)
            {
                Vector3 now = Camera.main.transform.forward, wanted = position - Camera.main.transform.position;
                float yaw = (Yaw(wanted) - Yaw(now) + 540f) % 360f - 180f, pitch = Pitch(wanted) - Pitch(now);
                if (Math.Abs(yaw) < 0.2f && Math.Abs(pitch) < 0.2f) return;
                Look(yaw * 5f, pitch * 5f);
            }
        }

        private static float Yaw(Vector3 direction) => Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;

        private static float Pitch(Vector3 direction) => Mathf.Atan2(direction.y, new Vector2(direction.x, direction.z).magnitude) * Mathf.Rad2Deg;

        /// <summary>Where a point is on the camera's screen: x and y from -1 to 1 across it, z its depth.</summary>
        private static Vector3 View(Camera camera, Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(camera.transform.rotation) * (position - camera.transform.position);
            float tanHalf = (float)Math.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)UnityEngine.Screen.width / UnityEngine.Screen.height;
            return new Vector3(local.x / local.z / (tanHalf * aspect), local.y / local.z / tanHalf, local.z);
        }

        /// <summary>
        /// dotnet run --project player [-- [--vr] [--development] authUrl apiUrl aiUrl localizationUrl]: without the four URLs the
        /// stand-in servers start in-process on their configured port; --vr plays with the headset (XR) on, --development runs a
        /// development build. Prints the screen, then runs the typed lines.
        /// </summary>
        public static void Main(string[] args)
        {
            bool vr = args.Contains("--vr"), development = args.Contains("--development");
            args = args.Where(arg => arg != "--vr" && arg != "--development").ToArray();
            using var servers = args.Length == 4 ? null : StandInServers.Start(Servers.Settings.Load().Port);
            using var game = Start(servers != null ? Endpoints.Of(servers) : new Endpoints(args[0], args[1], args[2], args[3]), 0f, null, development);
            XRSettings.enabled = vr;
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                for (string line; (line = Console.ReadLine()) != null;) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();
            game.Run(0.3f);
            Console.Write(game.Screen());
            while (!EngineHost.QuitRequested && !lines.IsCompleted)
            {
                if (!lines.TryTake(out string line))
                {
                    game.Step();
                    continue;
                }
                try
                {
                    if (!game.Execute(line)) break;
                }
                catch (Exception e) when (e is ArgumentException || e is FormatException)
                {
                    Console.WriteLine(e.Message);
                }
                // What the line set going shows after a moment, as on a screen.
                game.Run(0.3f);
                Console.Write(game.Screen());
            }
        }
    }
}
