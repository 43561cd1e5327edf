// Part of the player: builds the game's prefabs, scenes and data assets in code, in place of the Unity editor's; blank art.
using UnityEngine;

namespace Player.Scenes
{
    /// <summary>
    /// Level 2, third part: the dandelion before the player; after a short delay the breath guide (inhale, hold,
    /// exhale prompts and the guide outline) runs, and holding the mouse or the right trigger grows the player's outline.
    /// </summary>
    internal static class Level2DandelionScene
    {
        public static void Build()
        {
            var canvas = Levels.Base(ELevelCode.Level2);
            World.Sounds(World.Sounds(("inhale", 4f), ("hold", 4f), ("exhale", 4f)));
            PcRig.Build(canvas, Vector3.zero);

            var dandelion = World.Thing("Dandelion", null, new Vector3(0f, 1.4f, 1.5f));
            var guide = Ui.Obj("GuideOutline", dandelion.transform);
            var outline = Ui.Obj("PlayerOutline", dandelion.transform);
            World.Measured(guide, false);
            World.Measured(outline, false);
            var task = Ui.Add<DandelionTaskManager>("BreathGuide");
            Ui.Set(task, ("_outlineToFollow", guide), ("_playerOutline", outline),
                ("_growCurve", AnimationCurve.EaseInOut(0f, 0f, 1f, 1f)), ("_shrinkCurve", AnimationCurve.EaseInOut(0f, 1f, 1f, 0f)),
                ("_minOutlineSize", 0.1f));
            // A second of matching the guide earns up to 10 points; a second of the opposite loses as much.
            Ui.Set(Ui.Add<Level2DandelionManager>("Level2DandelionManager"), ("_dandelionTaskManager", task), ("_scoreRemap", new Vector2(-10f, 10f)));

            var prompts = Ui.Obj("Prompts", canvas).transform;
            Ui.Set(prompts.gameObject.AddComponent<DandelionPromptManager>(), ("_dandelionTaskManager", task),
                ("_readyPrompt", Ui.Text(prompts, "Ready", "Get ready to breathe with the dandelion", false).gameObject),
                ("_inhalePrompt", Ui.Text(prompts, "Inhale", "Breathe in (hold the button)", false).gameObject),
                ("_holdPrompt", Ui.Text(prompts, "Hold", "Hold your breath", false).gameObject),
                ("_exhalePrompt", Ui.Text(prompts, "Exhale", "Breathe out (let go)", false).gameObject));

            var material = World.Drawn<MeshRenderer>(dandelion).sharedMaterial;
            Ui.Set(dandelion.AddComponent<DandelionAnimator>(), ("_dandelionTaskManager", task), ("_timeRemapCurve", AnimationCurve.Linear(0f, 0f, 4f, 1f)),
                ("_material", material), ("_particles", Ui.Add<ParticleSystem>("Seeds", dandelion.transform)));
            Ui.Set(dandelion.AddComponent<OutlineManager>(), ("growthSpeed", 0.1f), ("shrinkSpeed", 0.1f), ("maxSize", Vector3.one * 0.35f),
                ("minSize", Vector3.one * 0.1f), ("outline", Ui.Obj("Glow", dandelion.transform).transform));
        }
    }
}
