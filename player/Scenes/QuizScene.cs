// Part of the player: builds the game's prefabs, scenes and data assets in code, in place of the Unity editor's; blank art.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player.Scenes
{
    /// <summary>
    /// The quiz after a level: QuizLoader runs the scene's QuizGroup through QuizManager (one QuizElement per
    /// question, every answer kind), then QuizReportManager shows the well-being, mental-health and resilience
    /// results. Also the bundles and the QuizManager the intro scene holds.
    /// </summary>
    internal static class QuizScene
    {
        public const string Name = "Quiz";

        private static QuizQuestionsBundle _reflection, _wellBeing, _mentalHealth, _resilience;
        private static QuizGroup _group;

        public static QuizQuestionsBundle WellBeing => _wellBeing ??= Bundle("Well-Being", "quiz.wellbeing",
            Enumerable.Range(1, 5).Select(i => Scale(0, 5, "quiz.wellbeing.never", "quiz.wellbeing.always")).ToArray());

        public static QuizQuestionsBundle MentalHealth => _mentalHealth ??= Bundle("Mental-Health", "quiz.mental_health",
            Enumerable.Range(1, 3).Select(i => Scale(0, 3, Enumerable.Range(0, 4).Select(v => $"quiz.frequency.{v}").ToArray())).ToArray());

        public static QuizQuestionsBundle Resilience => _resilience ??= Bundle("Resilience", "quiz.resilience", Scale(1, 5, "quiz.agree.1", "quiz.agree.5"));

        /// <summary>One question of each answer kind.</summary>
        private static QuizQuestionsBundle Reflection => _reflection ??= Bundle("Reflection", "quiz.reflection",
            Question<OpenEndedQuizQuestion>(q => q.CharactersLimit = 200),
            Question<OptionsQuizQuestion>(q =>
            {
                q.Options = new List<string> { "Breathing", "A friend", "Music", "Sport" };
                q.OptionKeys = new List<string> { "quiz.option.breathing", "quiz.option.friend", "quiz.option.music", "quiz.option.sport" };
                q.MinimumSelectedOptions = 2;
            }),
            Question<MoodwheelQuizQuestion>(q => { }),
            Question<SliderQuizQuestion>(q =>
            {
                q.Interval = new Vector2(0, 10);
                q.UseWholeNumbers = true;
                (q.LabelLeft, q.LabelLeftKey, q.LabelRight, q.LabelRightKey) = ("Not at all", "quiz.scale.not_at_all", "Very", "quiz.scale.very");
            }),
            Scale(1, 3, "quiz.scale.no", "quiz.scale.maybe", "quiz.scale.yes"));

        /// <summary>The quiz of every level: the reflection, then the three bundles the report scores.</summary>
        public static LevelScene Scene()
        {
            _group ??= Ui.Set(ScriptableObject.CreateInstance<QuizGroup>(), ("QuizQuestionsBundles", new[] { Reflection, WellBeing, MentalHealth, Resilience }));
            var scene = new LevelScene(Content.Tag(Name));
            scene.Arguments.Add(_group);
            return scene;
        }

        /// <summary>A bundle whose questions get the ids "{prefix} 1.1" to "1.N" and the texts (keys) "{keys}.1" to ".N".</summary>
        private static QuizQuestionsBundle Bundle(string prefix, string keys, params BaseQuizQuestion[] questions)
        {
            for (int i = 0; i < questions.Length; i++)
            {
                (questions[i].QuestionId, questions[i].Question, questions[i].QuestionKey) = ($"{prefix} 1.{i + 1}", $"{keys}.{i + 1}", $"{keys}.{i + 1}");
            }
            var bundle = Ui.Set(ScriptableObject.CreateInstance<QuizQuestionsBundle>(), ("_questionss", questions), ("_heading", prefix));
            bundle.name = prefix;
            bundle.HeadingKey = keys + ".heading";
            return bundle;
        }

        private static T Question<T>(System.Action<T> set) where T : BaseQuizQuestion
        {
            var question = ScriptableObject.CreateInstance<T>();
            set(question);
            return question;
        }

        /// <summary>A scale shown as toggles from min to max; the label keys go to the first and last, or to each value.</summary>
        private static SliderQuizQuestion Scale(int min, int max, params string[] labels)
        {
            return Question<SliderQuizQuestion>(q =>
            {
                q.Interval = new Vector2(min, max);
                q.UseWholeNumbers = true;
                var values = labels.Length == 2 ? new float[] { min, max } : Enumerable.Range(min, labels.Length).Select(v => (float)v);
                Ui.Set(q.CustomValueLabelKeys, ("_keys", values.ToList()), ("_values", labels.ToList()));
            });
        }

        public static void Build()
        {
            var canvas = Ui.Canvas();
            var quiz = Manager(canvas, false);
            var loader = Ui.Set(Ui.Add<QuizLoader>("QuizLoader"), ("_quizManager", quiz));

            var report = Ui.Add<QuizReportManager>("Report", canvas);
            var panel = Ui.Obj("ReportPanel", report.transform, false).transform;
            var intro = Ui.Text(panel, "ReportIntro");
            var texts = new[] { "WellBeing", "MentalHealth", "Resilience" }.Select(name => Ui.Text(panel, name + "Report")).ToArray();
            var chips = new[] { "WellBeing", "MentalHealth", "Resilience" }.Select(name => Ui.Image(panel, name + "Chip")).ToArray();
            var chipTexts = chips.Select(chip => Ui.Text(chip.transform, "Result")).ToArray();
            Ui.Button(panel, "Continue", "Continue", report.OnContinuePressed);
            Ui.Set(report, ("_quizManager", quiz), ("_quizLoader", loader), ("_wellBeingBundle", WellBeing), ("_mentalHealthBundle", MentalHealth),
                ("_resilienceBundle", Resilience), ("_uiHolder", panel.gameObject), ("_introText", intro),
                ("_wellBeingReportText", texts[0]), ("_mentalHealthReportText", texts[1]), ("_resilienceReportText", texts[2]),
                ("_wellBeingChipText", chipTexts[0]), ("_mentalHealthChipText", chipTexts[1]), ("_resilienceChipText", chipTexts[2]),
                ("_wellBeingChipBackground", chips[0]), ("_mentalHealthChipBackground", chips[1]), ("_resilienceChipBackground", chips[2]),
                ("_goodColor", Color.green), ("_cautionColor", Color.yellow), ("_concernColor", Color.red), ("_screen", quiz.gameObject));

            Ui.Sounds("music", "click");
            Ui.Fade(canvas);
            Ui.Pause(canvas);
        }

        /// <summary>The quiz panel: heading, the current question, the error line and the Previous / Next / Finish buttons.</summary>
        public static QuizManager Manager(Transform canvas, bool hideOnLoad)
        {
            var manager = Ui.Add<QuizManager>("Quiz", canvas);
            var panel = Ui.Obj("QuizPanel", manager.transform).transform;
            var heading = Ui.Text(panel, "Heading");
            var questions = Ui.Obj("Questions", panel).transform;
            var error = Ui.Text(panel, "Error");
            var previous = Ui.Button(panel, "Previous", "Previous", manager.PreviousQuestion);
            var next = Ui.Button(panel, "Next", "Next", manager.NextQuestion);
            var finish = Ui.Button(panel, "Finish", "Finish", manager.FinishQuiz);
            return Ui.Set(manager, ("_ui", panel.gameObject), ("_quizElementsHolder", questions), ("_quizElementPrefab", Element()),
                ("_previousButton", previous.gameObject), ("_nextButton", next.gameObject), ("_finishQuizButton", finish.gameObject),
                ("_headingText", heading), ("_errorText", error), ("_hideOnLoad", hideOnLoad));
        }

        /// <summary>The QuizElement prefab: the question, and the answer part of each kind (QuizElement shows the one that fits).</summary>
        private static GameObject Element()
        {
            return EngineHost.CreateAsset(() =>
            {
                var element = Ui.Add<QuizElement>("Question");
                var root = element.transform;
                var label = Ui.Text(root, "QuestionText");

                var input = Ui.Add<TMP_InputField>("Answer", root);
                input.textComponent = Ui.Text(input.transform, "Text");
                var placeholder = Ui.Text(input.transform, "Placeholder");
                input.placeholder = placeholder;

                var drawer = Ui.Add<QuizItemsDrawer>("Options", root);
                var items = Ui.Obj("Items", drawer.transform).transform;
                var previousPage = Ui.Button(drawer.transform, "PreviousPage", "<", drawer.LoadPreviousPage);
                var nextPage = Ui.Button(drawer.transform, "NextPage", ">", drawer.LoadNextPage);
                Ui.Set(drawer, ("holder", items), ("itemPrefab", Toggle("Option")), ("_previousPageButton", previousPage.gameObject),
                    ("_nextPageButton", nextPage.gameObject), ("columnCount", 1), ("rowCount", 3));

                var wheel = Ui.Add<Moodwheel>("MoodWheel", root);
                var emotions = Ui.Obj("Emotions", wheel.transform).transform;
                var intensity = Ui.Text(wheel.transform, "Intensity");
                for (int i = 0; i <= 3; i++) Ui.Button<int>(wheel.transform, $"Intensity{i}", i.ToString(), wheel.IntensityModified, i);
                Ui.Set(wheel, ("intensityText", intensity), ("emotionButtonPrefab", EmotionButton()), ("buttonsHolder", emotions),
                    ("emotions", new[] { ("Joy", Color.yellow), ("Calm", Color.cyan), ("Sadness", Color.white), ("Anger", Color.red) }
                        .Select(e => new Moodwheel.MoodwheelEmotion { emotion = e.Item1, key = "emotion." + e.Item1.ToLower(), color = e.Item2 }).ToList()));

                var scale = Ui.Obj("Scale", root).transform;
                var toggles = Ui.Obj("ScaleOptions", scale);
                var group = toggles.AddComponent<ToggleGroup>();
                group.allowSwitchOff = true;
                var sliderHolder = Ui.Obj("SliderHolder", scale).transform;
                var slider = Ui.Add<Slider>("Slider", sliderHolder);
                Ui.Set(element, ("_questionLabel", label), ("_questionLabelRectTransform", (RectTransform)label.transform), ("_inputField", input),
                    ("_inputFieldPlaceholder", placeholder), ("_itemsDrawer", drawer), ("_moodwheel", wheel), ("_scaleQuestionHolder", scale.gameObject),
                    ("_toggleOptionsHolder", toggles.transform), ("_toggleGroup", group), ("_toggleOptionPrefab", Toggle("Scale Option")),
                    ("_sliderHolder", sliderHolder.gameObject), ("_slider", slider), ("_sliderValue", Ui.Text(sliderHolder, "SliderValue")),
                    ("_leftSliderLabel", Ui.Text(scale, "LeftLabel")), ("_rightSliderLabel", Ui.Text(scale, "RightLabel")));
                return element.gameObject;
            });
        }

        private static GameObject Toggle(string name)
        {
            var toggle = Ui.Add<Toggle>(name);
            Ui.Text(toggle.transform, "Label");
            return toggle.gameObject;
        }

        /// <summary>A mood wheel button: child 0 the emotion's label (with its text), child 1 the intensity.</summary>
        private static GameObject EmotionButton()
        {
            var button = Ui.Image(null, "Emotion").gameObject;
            Ui.Text(Ui.Text(button.transform, "Label").transform, "Text");
            Ui.Text(button.transform, "Level", "0");
            button.AddComponent<Button>().onClick.AddPersistentListener(button.AddComponent<MoodwheelEmotionButton>().Clicked);
            return button;
        }
    }
}
