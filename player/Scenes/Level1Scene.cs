// Part of the player: builds the game's prefabs, scenes and data assets in code, in place of the Unity editor's; blank art.
using System.Linq;
using Autohand;
using TMPro;
using UnityEngine;
using UnityEngine.XR;

namespace Player.Scenes
{
    /// <summary>
    /// Level 1: Level1Manager with its emotion video tasks (all on one spot: the warm-up sublevel keeps the player in
    /// place) and the score HUD, answered on the PC tablet through PCInteractor, or with XR on on the VR tablet held in
    /// the left hand.
    /// </summary>
    internal static class Level1Scene
    {
        private const int TaskCount = 6;
        private static readonly Vector3 TaskPosition = new Vector3(0f, 0f, 4f);
        private static readonly Vector3 Waypoint = new Vector3(0f, 0f, -3f);

        public static void Build()
        {
            var canvas = Levels.Base(ELevelCode.Level1);
            World.Sounds(World.Sounds(("correct", 1f), ("wrong", 1f)));
            var data = EmotionData.Build();
            // Made first, so that its Start picks the tasks' clips before the tablets read them.
            var manager = Ui.Add<Level1Manager>("Level1Manager");
            var tasks = Ui.Obj("Tasks", manager.transform).transform;
            manager.emotionsRepository = data.Emotions;
            manager.emotionClipsRepository = data.Clips;
            manager.emotionPairs = data.Pairs;
            Ui.Set(manager, ("_levelIdentifier", Object.FindObjectOfType<LevelInitializer>()), ("_enforcedEmotionsRange", new Vector2Int(1, 2)),
                ("emotionTasks", Enumerable.Range(1, TaskCount).Select(i => NewTask(tasks, $"Task{i}")).ToList()));

            var hud = Ui.Obj("ScoreHud", canvas).transform;
            var total = Ui.Text(hud, "Score");
            Ui.Set(Ui.Add<TaskFeedback>("TaskFeedback", canvas), ("_baseLevelManager", manager), ("_playSound", true), ("useCanvasTextMesh", true),
                ("totalScoreCanvasLabel", total), ("taskScoreCanvasLabel", Ui.Text(hud, "TaskScore", "", false)),
                ("taskStatusCanvasLabel", Ui.Text(hud, "TaskStatus", "", false)), ("allFeedbackObjects", new[] { hud.gameObject }));

            if (XRSettings.enabled) VrPlayer();
            else PcPlayer(canvas);
        }

        private static EmotionTask NewTask(Transform parent, string name)
        {
            var task = World.EmotionTask(name, parent, TaskPosition);
            var waypoint = World.Thing("Waypoint", task.transform, TaskPosition + Waypoint);
            waypoint.SetActive(false);
            return Ui.Set(task, ("waypointPosition", Waypoint), ("waypoint", waypoint));
        }

        /// <summary>The PC rig and the tablet before it: three answers (Interactables) on the task page, the arrow to the task.</summary>
        private static void PcPlayer(Transform canvas)
        {
            var player = PcRig.Build(canvas, Vector3.zero);
            // A wall beside the start, on the right, that PlayerController's wall check finds: sprint and jump along it to wall run.
            World.Drawn<MeshRenderer>(World.Solid("Wall", null, new Vector3(0.8f, 1.5f, 6f), new Vector3(0.6f, 3f, 14f)));
            var tablet = Ui.Add<PCTablet>("Tablet");
            var (taskPage, _) = Navigation(tablet.transform);
            var buttons = Enumerable.Range(1, 3).Select(i =>
            {
                var button = Ui.Add<PCTabletButton>($"Answer{i}", taskPage);
                button.gameObject.layer = PcRig.PlayerLayer;
                button.transform.localPosition = new Vector3((i - 2) * 0.15f, 0f, 0f);
                var touch = button.gameObject.AddComponent<BoxCollider>();
                touch.size = new Vector3(0.12f, 0.06f, 0.02f);
                touch.isTrigger = true;
                button.gameObject.AddComponent<Interactable>().onInteract.AddPersistentListener(button.PushButton);
                Ui.Text(button.transform, "Label");
                return button;
            }).ToList();
            Ui.Set(tablet, ("player", player), ("buttons", buttons), ("_positionOffset", new Vector3(0f, 1.35f, 0.55f)));
            Arrow(tablet.transform);
        }

        /// <summary>
        /// The VR rig: the head camera and the left hand, which holds the tablet or (switched) the bare hand; the tablet
        /// has four emotion bullets and the confirm button, hand-touch buttons all.
        /// </summary>
        private static void VrPlayer()
        {
            var rig = Ui.Obj("VRPlayer");
            rig.AddComponent<VRPlayer>().autoHandPlayer = rig.AddComponent<AutoHandPlayer>();
            World.Camera(rig.transform, new Vector3(0f, 1.6f, 0f));
            var hand = Ui.Obj("LeftHand", rig.transform).transform;
            hand.localPosition = new Vector3(-0.2f, 1.1f, 0.35f);
            var holder = Ui.Obj("TabletHolder", hand).transform;
            Ui.Set(hand.gameObject.AddComponent<TabletSwitcher>(), ("canSwitch", true), ("handHolder", Ui.Obj("Hand", hand, false).transform),
                ("tabletHolder", holder));

            var tablet = Ui.Add<Tablet>("Tablet", holder);
            var (taskPage, navigationPage) = Navigation(tablet.transform);
            var bullets = Enumerable.Range(1, 4).Select(i => TouchButton<EmotionBulletTabletButton>(taskPage, $"Emotion{i}", "", true)).ToList();
            var confirm = TouchButton<TabletButton>(taskPage, "Confirm", "Confirm", false);
            confirm.GetComponent<HandTouchButton>().pressed.AddPersistentListener(tablet.CheckInTask);
            Ui.Set(tablet, ("bulletButtons", bullets), ("confirmButton", confirm), ("mainBodyRenderer", tablet.gameObject.AddComponent<MeshRenderer>()));
            Arrow(navigationPage);
        }

        private static T TouchButton<T>(Transform parent, string name, string label, bool hover) where T : TabletButton
        {
            var button = Ui.Add<T>(name, parent);
            button.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            var touch = button.gameObject.AddComponent<HandTouchButton>();
            touch.pressed.AddPersistentListener(button.HandleTablePress);
            return Ui.Set(button, ("handTouchButton", touch), ("buttonModelRenderer", button.gameObject.AddComponent<MeshRenderer>()),
                ("onText", Ui.Text(button.transform, "Pressed", label, false)), ("offText", Ui.Text(button.transform, "Label", label)),
                ("showHoverText", hover), ("hoverText", hover ? Ui.Text(button.transform, "Emotion") : null));
        }

        /// <summary>TabletNavigation: the task page near the task, the navigation page farther away.</summary>
        private static (Transform task, Transform navigation) Navigation(Transform tablet)
        {
            var taskPage = Ui.Obj("TaskPage", tablet);
            var navigationPage = Ui.Obj("NavigationPage", tablet, false);
            Ui.Text(navigationPage.transform, "GoToTask", "Follow the arrow to the next task");
            Ui.Set(tablet.gameObject.AddComponent<TabletNavigation>(), ("distanceThreshold", 6f), ("taskPage", taskPage),
                ("navigationPage", navigationPage));
            return (taskPage.transform, navigationPage.transform);
        }

        private static void Arrow(Transform parent)
        {
            var arrow = Ui.Add<NavigationArrow>("Arrow", parent);
            arrow.transform.localPosition = new Vector3(0f, 0.12f, 0f);
            Ui.Set(arrow, ("distanceText", Ui.Add<TextMeshPro>("Distance", arrow.transform)));
        }
    }
}
