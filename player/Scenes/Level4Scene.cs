// Part of the player: builds the game's prefabs, scenes and data assets in code, in place of the Unity editor's; blank art.
using System.Collections.Generic;
using UnityEngine;

namespace Player.Scenes
{
    /// <summary>
    /// Level 4, a park: people sit on two benches, one of them happy; clicking the happy person scores, and every round
    /// seats the people anew. Also in the park: a dog that wanders, a rules board that scrolls while held, and the help
    /// panel behind the info button.
    /// </summary>
    internal static class Level4Scene
    {
        public static void Build()
        {
            var canvas = Levels.Base(ELevelCode.Level4);
            var data = new Level34Data();
            PcRig.Build(canvas, new Vector3(0, 1, 0));
            var world = Ui.Obj("World").transform;
            var manager = Ui.Add<Level4Manager>("Level4");

            var benches = new List<Level4Seats>();
            for (int i = 0; i < 2; i++)
            {
                benches.Add(Ui.Set(World.Thing($"Bench{i + 1}", world, new Vector3(-2 + 4 * i, 0.5f, 6)).AddComponent<Level4Seats>(),
                    ("offset", new Vector3(-1.5f, 0, 0)), ("numberOfSeats", 4), ("spacing", 1f)));
            }
            var people = new List<EmotionTask>();
            var peopleParent = Ui.Obj("People", world).transform;
            for (int i = 0; i < 3; i++)
            {
                var task = World.EmotionTask($"Person{i + 1}", peopleParent, Vector3.zero);
                var person = Ui.Set(task.gameObject.AddComponent<Level4InteractableEmotionTask>(), ("emotionTask", task),
                    ("videoRenderer", task.GetComponentInChildren<MeshRenderer>()));
                var clickable = task.gameObject.AddComponent<Interactable>();
                task.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.8f, 1.6f, 0.3f);
                clickable.onInteract.AddPersistentListener(person.ChooseEmotionTaskAndSolve);
                clickable.onFocusEnter.AddPersistentListener(person.EnableHighlight);
                clickable.onFocusExit.AddPersistentListener(person.DisableHighlight);
                people.Add(task);
            }
            Ui.Set(manager, ("_benches", benches), ("_emotionClipsRepository", data.AllClips), ("_emotionTasks", people), ("_tasksCount", 5));

            var dog = World.Thing("Dog", world, new Vector3(6, 0.5f, 10)).AddComponent<Animator>().gameObject.AddComponent<AnimalAI_lite>();
            World.Drawn<MeshRenderer>(dog.gameObject);
            RulesBoard(world);
            HelpPanel(canvas);
        }

        /// <summary>A board whose text scrolls while the pointer is held on it and moved up or down.</summary>
        private static void RulesBoard(Transform world)
        {
            var board = World.Clickable("RulesBoard", world, new Vector3(-4, 1.5f, 4), new Vector3(1.5f, 1.5f, 0.1f));
            var rules = Ui.Text(board.transform, "Rules", "Someone on the benches is happy. Find them before the others do! Each round seats "
                + "everyone anew. Answers within two seconds score the most.");
            rules.gameObject.AddComponent<Measure>().Scrolled = true;
            var threshold = typeof(ScreenScrollView).GetNestedType("ThresholdStruct", System.Reflection.BindingFlags.NonPublic);
            var thresholds = System.Array.CreateInstance(threshold, 2);
            // Indexed by camera mode: the looked-at point in metres with the free camera, the pointer in pixels with the static one.
            thresholds.SetValue(Ui.Set(System.Activator.CreateInstance(threshold), ("minimumThreshold", 0.05f), ("firstSpeedThreshold", 0.3f),
                ("secondSpeedThreshold", 0.6f)), 0);
            thresholds.SetValue(Ui.Set(System.Activator.CreateInstance(threshold), ("minimumThreshold", 20f), ("firstSpeedThreshold", 100f),
                ("secondSpeedThreshold", 250f)), 1);
            var scroll = Ui.Set(board.gameObject.AddComponent<ScreenScrollView>(), ("scrollSpeed", 0.9f), ("mouseScrollSpeed", 0.1f),
                ("thresholds", thresholds), ("minimumY", 0f), ("maximumY", 1f), ("scrollObject", rules.transform));
            board.onHoldStart.AddPersistentListener(scroll.StartScrolling);
            board.onHoldEnd.AddPersistentListener(scroll.StopScrolling);
        }

        /// <summary>The info button opens the help panel; its close button hides it.</summary>
        private static void HelpPanel(Transform canvas)
        {
            var open = Ui.Pressable(canvas, "Info", "?");
            var panel = Ui.Add<Canvas>("HelpInfo", canvas);
            var dim = Ui.Image(panel.transform, "Dim");
            var content = Ui.Obj("Content", panel.transform).transform;
            Ui.Text(content, "HelpInfoText", "Click the person who is happy. Wrong picks cost points.");
            var close = Ui.Pressable(content, "CloseInfo", "Close");
            var panelBase = Ui.Set(panel.gameObject.AddComponent<PanelBase>(), ("_blackPanel", (RectTransform)dim.transform),
                ("_contentPanel", (RectTransform)content));
            Ui.Set(Ui.Add<GameHelpPanel>("GameHelp", canvas), ("_panelBase", panelBase), ("_openInfoButton", open), ("_closeInfoButton", close));
        }
    }
}
