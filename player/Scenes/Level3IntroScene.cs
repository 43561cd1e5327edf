// Part of the player: builds the game's prefabs, scenes and data assets in code, in place of the Unity editor's; blank art.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Video;

namespace Player.Scenes
{
    /// <summary>
    /// Level 3's intro: four attackers sink toward their towers; keys 1-4 (or the buttons, held) push them back up while
    /// Irationalius and Retman grow and shrink, negative thoughts play with subtitles, and the quit button comes after
    /// 30 seconds. The camera flies in along a path first.
    /// </summary>
    internal static class Level3IntroScene
    {
        public static void Build()
        {
            var canvas = Levels.Base(ELevelCode.Level3);
            var data = new Level34Data();
            // The level's voice lines from Level34Data are registered along with the fixed sound
            // names.
            World.Sounds(World.Sounds(("InputOn", 1f), ("InputOff", 1f), ("beep", 1f), ("giveup", 3f), ("weneedyourhelp", 3f)).Concat(data.Voices()));
            var world = Ui.Obj("World").transform;
            var manager = Ui.Add<Level3IntroManager>("Level3Intro");

            // These five lists are filled in the same order, so index i in each belongs to column
            // i; the manager receives them in that order.
            var attackers = new List<GameObject>();
            var towers = new List<GameObject>();
            var beams = new List<GameObject>();
            var attackerLines = new List<LineRenderer>();
            var towerLines = new List<LineRenderer>();
            for (int i = 0; i < 4; i++)
            {
                // Columns at x = -3, -1, 1 and 3: two units apart, matching spacing 2, centred on
                // the spawnpoint x of 0, with attackers at y 5 like the spawnpoint and height.
                float x = -3 + 2 * i;
                var attacker = World.Thing($"Attacker{i + 1}", world, new Vector3(x, 5, 0));
                World.Measured(attacker, true);
                var tower = World.Solid($"Tower{i + 1}", world, new Vector3(x, 0, 0), new Vector3(1, 0.2f, 1));
                // Each tower's cannon aims at the attacker of its own column.
                Ui.Set(World.Thing("Cannon", tower.transform, new Vector3(x, 1, 0)).AddComponent<LookAtTarget>(), ("_target", attacker.transform));
                attackers.Add(attacker);
                towers.Add(tower);
                // Beams start at the origin and are handed to the manager as intersections.
                beams.Add(World.Thing($"Beam{i + 1}", world, Vector3.zero));
                attackerLines.Add(attacker.AddComponent<LineRenderer>());
                towerLines.Add(tower.AddComponent<LineRenderer>());
            }
            // The two characters stand at x = -6 and 6, outside the four columns, and are set to
            // turn toward the player.
            var irationalius = World.Thing("Irationalius", world, new Vector3(-6, 2, 0));
            var retman = World.Thing("Retman", world, new Vector3(6, 2, 0));
            foreach (var character in new[] { irationalius, retman })
            {
                World.Measured(character, false);
                Ui.Set(character.AddComponent<LookAt>(), ("usePlayer", true));
            }

            // The looping screen and its renderer go to the manager as one-element arrays.
            var screen = World.Thing("IntroVideo", world, new Vector3(0, 4, 6)).AddComponent<VideoPlayer>();
            screen.clip = new VideoClip { name = "Level 3 intro", length = 20 };
            screen.isLooping = true;
            var screenRenderer = World.Drawn<MeshRenderer>(screen.gameObject);

            var hint = Ui.Text(canvas, "KeysHint", "Hold 1-4 (or the buttons) to push the attackers back.", false);
            // The keys hint is switched on only when the camera flight finishes.
            Flight(world, hint.gameObject);

            var buttons = Ui.Obj("Buttons", canvas).transform;
            for (int i = 1; i <= 4; i++)
            {
                var button = Ui.Image(buttons, $"Push{i}").gameObject.AddComponent<EventTrigger>();
                Ui.Text(button.transform, "Label", i.ToString());
                // Pressing a button sends its number, 1 to 4; releasing sends -1, so a button
                // pushes only while held.
                button.triggers.Add(Press(EventTriggerType.PointerDown, manager, i));
                button.triggers.Add(Press(EventTriggerType.PointerUp, manager, -1));
            }
            // Bound to the manager created above, whose fields are set only at the end of Build.
            var quit = Ui.Button(canvas, "Quit", "I give up", manager.FinishLevel);
            var giveUp = Ui.Text(canvas, "GiveUpSubtitle", "Irationalius is winning... We need your help!");

            var subtitles = Ui.Obj("Subtitles", canvas).transform;
            var model = Ui.Text(subtitles, "Thought");
            ((RectTransform)model.transform).sizeDelta = new Vector2(600, 120);
            // The subtitle model starts fully transparent and is handed to CharacterThoughtManager
            // as subtitleTextModel.
            model.gameObject.AddComponent<CanvasGroup>().alpha = 0f;
            Ui.Set(Ui.Add<CharacterThoughtManager>("CharacterThoughts"), ("canvas", canvas.gameObject), ("subtitleTextModel", model.gameObject),
                ("positiveThoughts", data.PositiveThoughts), ("negativeThoughts", data.NegativeThoughts));

            // onClickRepellingMultiplierCurve evaluates to 1.5 at 0, 1.25 at 0.5 and 1 at 1, and
            // difficultyCurve rises linearly from 0 to 1. timeUntilMaxDifficulty is 30, the same
            // span after which the quit button appears.
            Ui.Set(manager, ("_videoPlayers", new[] { screen }), ("_videoRenderers", new Renderer[] { screenRenderer }),
                ("attackers", attackers), ("towers", towers), ("intersections", beams), ("attackersLines", attackerLines), ("towersLines", towerLines),
                ("QuitButton", quit.gameObject), ("GiveUpSubtitle", giveUp.gameObject), ("scorePerSecond", 10f),
                ("minMaxSoundsDelay", new Vector2(8, 3)), ("minMaxSoundsVolume", new Vector2(0.5f, 1f)),
                ("spawnpoint", new Vector3(0, 5, 0)), ("spacing", 2f), ("towerShootingOffset", 1f), ("attackerShootingOffset", 0.5f),
                ("irationalius", irationalius), ("retman", retman), ("characterMinMaxSize", new Vector2(0.5f, 2f)),
                ("height", 5f), ("repellingSpeed", 3f), ("onClickRepellingMultiplierCurve", AnimationCurve.Linear(0, 1.5f, 1, 1)),
                ("difficultyCurve", AnimationCurve.Linear(0, 0, 1, 1)), ("timeUntilMaxDifficulty", 30f));
        }

        /// <summary>A held button: pointer down pushes attacker i, pointer up lets go.</summary>
        private static EventTrigger.Entry Press(EventTriggerType type, Level3IntroManager manager, int id)
        {
            var entry = new EventTrigger.Entry { eventID = type };
            // The id is stored as the listener's argument, so each entry calls InteractWithButton
            // with its own fixed value.
            entry.callback.AddPersistentListener(manager.InteractWithButton, id);
            return entry;
        }

        /// <summary>The camera flies in along three keyframes in 5 seconds; at the end the keys hint shows.</summary>
        private static void Flight(Transform world, GameObject hint)
        {
            var path = Ui.Obj("FlightPath", world).transform;
            // The path descends and closes in: from height 8 at z -24, through height 5 at z -16,
            // to height 3 at z -10.
            var keyframes = new[] { new Vector3(0, 8, -24), new Vector3(0, 5, -16), new Vector3(0, 3, -10) };
            // Keyframes are created in path order under FlightPath, which is passed as
            // positionKeyframesHolder.
            for (int i = 0; i < keyframes.Length; i++) World.Thing($"Keyframe {i}", path, keyframes[i]);
            var viewer = World.Thing("Viewer", world, keyframes[0]);
            // Camera and viewer both start at the first keyframe; FollowTarget ties the camera to
            // the viewer, the transform FlightManager is given.
            var camera = World.Camera(world, keyframes[0]);
            Ui.Set(camera.gameObject.AddComponent<FollowTarget>(), ("_target", viewer.transform));
            var flight = Ui.Set(Ui.Add<FlightManager>("Flight"), ("positionKeyframesHolder", path), ("viewer", viewer.transform),
                ("rotate", true), ("rotationFollowSpeed", 2f), ("positionFollowSpeed", 5f), ("totalDuration", 5f));
            // The onFinish event gets a persistent listener that calls SetActive(true) on the
            // hint.
            World.Field<UnityEngine.Events.UnityEvent>(flight, "onFinish").AddPersistentListener(hint.SetActive, true);
        }
    }
}
