// Part of the player: builds the game's prefabs, scenes and data assets in code, in place of the Unity editor's; blank art.
using System.Collections.Generic;
using UnityEngine;

namespace Player.Scenes
{
    /// <summary>
    /// Level 3 (sublevel 2): one person at a time thinks a thought (voice line and subtitles) under its antagonizer; the
    /// player drags the helper that answers it (one of four world buttons) onto the drop zone in front of the person.
    /// A right answer shows the person calm with the functional thought. The help panel pops after three misses in a row.
    /// </summary>
    internal static class Level3Scene
    {
        public static void Build()
        {
            var canvas = Levels.Base(ELevelCode.Level3);
            var data = new Level34Data();
            World.Sounds(data.Voices());
            PcRig.Build(canvas, new Vector3(0, 1, 0));
            var world = Ui.Obj("World").transform;
            var manager = Ui.Add<Level3Manager>("Level3");

            var tasks = new List<EmotionTask>();
            var taskParent = Ui.Obj("Tasks", manager.transform).transform;
            for (int i = 0; i < 4; i++) tasks.Add(World.EmotionTask($"Person{i + 1}", taskParent, new Vector3(0, 1.5f, 6)));

            var solvers = new[] { Emotion.PositiveCharacter.Preferatus, Emotion.PositiveCharacter.Ponderatus, Emotion.PositiveCharacter.Toleratus,
                Emotion.PositiveCharacter.Acceptatus };
            for (int i = 0; i < solvers.Length; i++)
            {
                var holder = World.Clickable(solvers[i].ToString(), world, new Vector3(-1.5f + i, 0.8f, 3), new Vector3(0.8f, 0.8f, 0.2f));
                var hologram = World.Thing("Hologram", holder.transform, holder.transform.position).AddComponent<UnityEngine.Video.VideoPlayer>();
                hologram.clip = new UnityEngine.Video.VideoClip { name = solvers[i].ToString(), length = 5 };
                hologram.isLooping = true;
                World.Drawn<MeshRenderer>(hologram.gameObject);
                var button = Ui.Set(holder.gameObject.AddComponent<Level3SolverButton>(), ("solver", solvers[i]),
                    ("_solverSprite", new Sprite { name = solvers[i].ToString() }), ("videoPlayer", hologram),
                    ("foregroundRays", Ui.Add<ParticleSystem>("ForegroundRays", holder.transform, false)),
                    ("backgroundRays", Ui.Add<ParticleSystem>("BackgroundRays", holder.transform, false)));
                holder.onHoldStart.AddPersistentListener(manager.SetCurrentlySelectedSolver, button);
                holder.onFocusEnter.AddPersistentListener(button.EnableHighlight);
                holder.onFocusExit.AddPersistentListener(button.DisableHighlight);
            }

            // A world-space image in front of the person; the pointer over it counts as inside.
            var dropZoneCanvas = World.Thing("DropZoneCanvas", world, new Vector3(0, 1.5f, 5.5f)).AddComponent<Canvas>();
            var dropZone = Ui.Image(dropZoneCanvas.transform, "DropZone", "Drop zone", false);
            dropZone.gameObject.AddComponent<BoxCollider>().size = new Vector3(1.6f, 1.6f, 0.1f);
            var zone = dropZone.gameObject.AddComponent<Interactable>();
            zone.onFocusEnter.AddPersistentListener(manager.SetMouseInsideDropZoneState, true);
            zone.onFocusExit.AddPersistentListener(manager.SetMouseInsideDropZoneState, false);

            var help = Ui.Add<Animator>("HelpPanel", canvas);
            Ui.Text(help.transform, "HelpText", "Drag the helper who answers the thought onto the person.");
            Ui.Set(manager, ("sublevel", Level3Manager.Sublevel.Sublevel2), ("_allEmotionClipsRepository", data.AllClips),
                ("emotionClipsRepository", data.DysfunctionalClips), ("emotionsRepository", data.Emotions),
                ("_currentlySelectedSolverGhostImage", Ui.Image(canvas, "SolverGhost")), ("_dropZoneImage", dropZone),
                ("emotionTasks", tasks), ("_helpPanelAnimator", help));
        }
    }
}
