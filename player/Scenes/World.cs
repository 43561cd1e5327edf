// Part of the player: builds the game's prefabs, scenes and data assets in code, in place of the Unity editor's; blank art.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Video;

namespace Player.Scenes
{
    /// <summary>
    /// Builders for the world of the level scenes: solid and clickable things, drawn things, sounds, a person's panel, the
    /// VR keyboard, and the screen fitting of a chat panel.
    /// </summary>
    internal static class World
    {
        public static GameObject Thing(string name, Transform parent, Vector3 position)
        {
            var thing = Ui.Obj(name, parent);
            thing.transform.position = position;
            return thing;
        }

        /// <summary>A thing with a box collider, so rays and PCInteractor find it.</summary>
        public static GameObject Solid(string name, Transform parent, Vector3 position, Vector3 size)
        {
            var thing = Thing(name, parent, position);
            thing.AddComponent<BoxCollider>().size = size;
            return thing;
        }

        /// <summary>A solid Interactable; the scene wires its events as persistent listeners.</summary>
        public static Interactable Clickable(string name, Transform parent, Vector3 position, Vector3 size, UnityAction onInteract = null)
        {
            var interactable = Solid(name, parent, position, size).AddComponent<Interactable>();
            if (onInteract != null) interactable.onInteract.AddPersistentListener(onInteract);
            return interactable;
        }

        /// <summary>A renderer with its own blank material (the code reads and fades its colour).</summary>
        public static T Drawn<T>(GameObject on) where T : Renderer
        {
            var renderer = on.AddComponent<T>();
            renderer.sharedMaterial = new Material(Shader.Find("Universal Render Pipeline/Lit"));
            return renderer;
        }

        /// <summary>A drawn thing whose height (its y) or size (its scale) the player plays against; the screen prints that figure.</summary>
        public static MeshRenderer Measured(GameObject on, bool height)
        {
            on.AddComponent<Measure>().Height = height;
            return Drawn<MeshRenderer>(on);
        }

        /// <summary>Adds blank clips of the given lengths to the scene's SoundManager (Levels.Base makes it).</summary>
        public static void Sounds(IEnumerable<Sound> sounds) => Field<List<Sound>>(Object.FindObjectOfType<SoundManager>(), "_sounds").AddRange(sounds);

        public static IEnumerable<Sound> Sounds(params (string name, float length)[] sounds) =>
            sounds.Select(s => new Sound(s.name, new AudioClip { name = s.name, length = s.length }));

        /// <summary>A serialized field's value, read by name (e.g. a UnityEvent to wire).</summary>
        public static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public
                | System.Reflection.BindingFlags.Instance).GetValue(target);

        /// <summary>
        /// A person's panel: the video (its renderer fades), the context picture, the small video and name of the side
        /// character, the subtitles and the particles of the functional emotion.
        /// </summary>
        public static EmotionTask EmotionTask(string name, Transform parent, Vector3 position)
        {
            var task = Thing(name, parent, position).AddComponent<EmotionTask>();
            var video = Thing("Video", task.transform, position).AddComponent<VideoPlayer>();
            video.isLooping = true;
            var panel = Ui.Add<Canvas>("Panel", task.transform).transform;
            var bubble = Ui.Obj("Bubble", panel).transform;
            var sideVideo = Ui.Add<VideoPlayer>("SideCharacter", bubble);
            sideVideo.isLooping = true;
            return Ui.Set(task, ("videoPlayer", video), ("_fadeRenderers", new Renderer[] { Drawn<MeshRenderer>(video.gameObject) }),
                ("contextSprite", Ui.Image(panel, "Context")), ("_bubbleHolder", bubble.gameObject), ("antagonizerVideo", sideVideo),
                ("antagonizerName", Ui.Text(bubble, "SideCharacterName")), ("subtitles", Ui.Text(panel, "Subtitles")),
                ("_canvasGroup", panel.gameObject.AddComponent<CanvasGroup>()),
                ("_functionalEmotionParticleSystem", Ui.Add<ParticleSystem>("Sparkles", task.transform)));
        }

        /// <summary>
        /// The VR keyboard (its keys are Interactables, so a PC pointer presses them too): shift, backspace and enter
        /// beside the rows of keys it spawns. It shows while an input field is focused.
        /// </summary>
        public static VRKeyboard Keyboard(Transform parent, Vector3 position)
        {
            var keyboard = Thing("VRKeyboard", parent, position).AddComponent<VRKeyboard>();
            var holder = Ui.Obj("Keyboard", keyboard.transform).transform;
            var container = Ui.Obj("Keys", holder);
            container.transform.localScale = Vector3.one * 0.1f;
            var key = EngineHost.CreateAsset(() =>
            {
                var prefab = Ui.Obj("Key");
                prefab.AddComponent<BoxCollider>();
                prefab.AddComponent<Interactable>();
                Ui.Text(prefab.transform, "Label");
                return prefab;
            });
            var size = new Vector3(0.2f, 0.1f, 0.05f);
            Clickable("Shift", holder, position + new Vector3(-0.3f, -0.5f, 0), size, keyboard.OnShiftPressed);
            Clickable("Backspace", holder, position + new Vector3(0, -0.5f, 0), size, keyboard.OnBackspacePressed);
            Clickable("Enter", holder, position + new Vector3(0.3f, -0.5f, 0), size, keyboard.OnEnterPressed);
            var rows = new List<string> { "1234567890", "qwertyuiop", "asdfghjkl", "zxcvbnm" };
            return Ui.Set(keyboard, ("_holder", holder.gameObject), ("_container", container), ("_keyPrefab", key), ("_keyboardRows", rows),
                ("_keyboardShiftRows", rows.Select(r => r.ToUpperInvariant()).ToList()));
        }

        /// <summary>
        /// A chat panel (hidden until opened): messages, the composer with Send, and Continue; fitted to the screen: inside
        /// the safe area, anchored by the screen's shape, the composer lifted over the on-screen keyboard, the placeholder
        /// hidden while typing, and the typing bubble's three dots pulsing.
        /// </summary>
        public static Chat.ChatPanel ChatPanel(Transform canvas)
        {
            var safeArea = Ui.Obj("SafeArea", canvas);
            safeArea.AddComponent<Chat.SafeAreaFitter>();
            var panel = Ui.Obj("ChatPanel", safeArea.transform, false).transform;
            var messages = Ui.Add<UnityEngine.UI.ScrollRect>("Messages", panel);
            messages.viewport = (RectTransform)Ui.Obj("Viewport", messages.transform).transform;
            messages.content = (RectTransform)Ui.Obj("Content", messages.viewport).transform;
            var composer = Ui.Obj("Composer", panel).transform;
            composer.gameObject.AddComponent<Chat.MobileKeyboardOffset>();
            var input = Ui.Add<TMPro.TMP_InputField>("Message", composer);
            input.textComponent = Ui.Text(input.transform, "Text");
            input.placeholder = Ui.Text(input.transform, "Placeholder", "Write a message...");
            input.gameObject.AddComponent<Chat.ChatInputFocus>();
            var typing = Bubble("Typing", "...");
            EngineHost.CreateAsset(() =>
            {
                var dots = Ui.Obj("Dots", typing.transform);
                for (int i = 0; i < 3; i++) Ui.Image(dots.transform, $"Dot{i + 1}");
                return dots.AddComponent<Chat.ChatTypingDots>();
            });
            panel.gameObject.AddComponent<Chat.ChatBoardFitter>();
            return Ui.Set(panel.gameObject.AddComponent<Chat.ChatPanel>(), ("_messagesContent", messages.content), ("_scrollRect", messages),
                ("_inputField", input), ("_sendButton", Ui.Button(composer, "Send", "Send")), ("_continueButton", Ui.Button(panel, "Continue", "Continue")),
                ("_composer", composer.gameObject), ("_aiBubblePrefab", Bubble("Coach")), ("_userBubblePrefab", Bubble("You")),
                ("_typingBubblePrefab", typing));
        }

        private static GameObject Bubble(string name, string text = "") => EngineHost.CreateAsset(() => Ui.Text(null, name, text).gameObject);

        /// <summary>A chat text shown as it is (no translation key).</summary>
        public static Chat.LocalizedText Fallback(string text) => Ui.Set(new Chat.LocalizedText(), ("_fallback", text));

        public static Camera Camera(Transform parent, Vector3 position)
        {
            var camera = Thing("Main Camera", parent, position).AddComponent<Camera>();
            camera.tag = "MainCamera";
            return camera;
        }
    }

    /// <summary>Marks a drawn thing whose height or size the player plays against (World.Measured), or a scrolled content;
    /// the screen prints the figure.</summary>
    internal sealed class Measure : MonoBehaviour
    {
        /// <summary>True for the height (the y of its position), false for the size (its scale).</summary>
        public bool Height;

        /// <summary>True for a scrolled content: how far it has moved up (the y of its local position), after its texts.</summary>
        public bool Scrolled;

        /// <summary>E.g. "height 4.9", "size 1.3" or "(scrolled 0.42)".</summary>
        public string Figure => Scrolled ? $"(scrolled {Number(transform.localPosition.y)})"
            : (Height ? "height " : "size ") + Number(Height ? transform.position.y : transform.localScale.x);

        private static string Number(float value) => value.ToString("0.0#", System.Globalization.CultureInfo.InvariantCulture);
    }
}
