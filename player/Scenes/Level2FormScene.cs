// Part of the player: builds the game's prefabs, scenes and data assets in code, in place of the Unity editor's; blank art.
using TMPro;

namespace Player.Scenes
{
    /// <summary>Level 2, second part: the form that asks how many butterflies flew by, then scores the answer.</summary>
    internal static class Level2FormScene
    {
        public static void Build()
        {
            var canvas = Levels.Base(ELevelCode.Level2);
            PcRig.Build(canvas, UnityEngine.Vector3.zero);
            // Its rows (and Enter below them) around the eyes (1.84 m), so the pointer's ray meets each key head-on.
            World.Keyboard(null, new UnityEngine.Vector3(-0.55f, 2.1f, 1.2f));
            var form = Ui.Add<Level2FormManager>("Form", canvas);
            Ui.Text(form.transform, "Question", "How many butterflies did you see?");
            var field = Ui.Add<TMP_InputField>("Answer", form.transform);
            field.textComponent = Ui.Text(field.transform, "Text");
            Ui.Set(form, ("_answerField", field), ("_infoText", Ui.Text(form.transform, "Info")),
                ("_answerButton", Ui.Button(form.transform, "AnswerButton", "Answer", form.OnAnswerButtonClicked).gameObject),
                ("_continueButton", Ui.Button(form.transform, "Continue", "Continue", form.OnContinueButtonClicked).gameObject));
        }
    }
}
