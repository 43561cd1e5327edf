using Chat;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player.Scenes
{
    /// <summary>
    /// The feedback room: FeedbackManager's summary (or the failure text) with Continue, which FeedbackChatController
    /// turns into the coach chat with the quiz results in the last feedback room when the group uses AI.
    /// </summary>
    internal static class FeedbackRoomScene
    {
        public static void Build()
        {
            var canvas = Ui.Canvas();
            var screen = Ui.Obj("FeedbackScreen", canvas).transform;
            var feedback = Ui.Set(Ui.Add<FeedbackManager>("Feedback", canvas), ("_headingText", Ui.Text(screen, "Heading")),
                ("_mainText", Ui.Text(screen, "Summary")));
            var chat = Ui.Add<FeedbackChatController>("FeedbackChat", canvas);
            Ui.Button(screen, "Continue", "Continue", chat.OnContinuePressed);
            var texts = Ui.Set(new ChatTexts(), ("_opening", Fallback("These are my results for this level. What do you make of them?")),
                ("_unavailable", Fallback("The coach is not available right now.")), ("_error", Fallback("Something went wrong. Please try again.")));
            Ui.Set(chat, ("_chatPanel", ChatPanel(canvas)), ("_texts", texts), ("_feedbackManager", feedback), ("_wellBeingBundle", QuizScene.WellBeing),
                ("_mentalHealthBundle", QuizScene.MentalHealth), ("_resilienceBundle", QuizScene.Resilience), ("_screen", screen.gameObject));
            Ui.Sounds("music", "correct", "wrong", "click");
            Ui.Fade(canvas);
            Ui.Pause(canvas);
        }

        /// <summary>The chat panel (hidden until opened): messages, the composer with Send, and Continue.</summary>
        private static ChatPanel ChatPanel(Transform canvas)
        {
            var panel = Ui.Obj("ChatPanel", canvas, false).transform;
            var messages = Ui.Add<ScrollRect>("Messages", panel);
            messages.viewport = (RectTransform)Ui.Obj("Viewport", messages.transform).transform;
            messages.content = (RectTransform)Ui.Obj("Content", messages.viewport).transform;
            var composer = Ui.Obj("Composer", panel).transform;
            var input = Ui.Add<TMP_InputField>("Message", composer);
            input.textComponent = Ui.Text(input.transform, "Text");
            var chat = Ui.Set(panel.gameObject.AddComponent<ChatPanel>(), ("_messagesContent", messages.content), ("_scrollRect", messages),
                ("_inputField", input), ("_sendButton", Ui.Button(composer, "Send", "Send")), ("_continueButton", Ui.Button(panel, "Continue", "Continue")),
                ("_composer", composer.gameObject), ("_aiBubblePrefab", Bubble("Coach")), ("_userBubblePrefab", Bubble("You")),
                ("_typingBubblePrefab", Bubble("Typing", "...")));
            World.ChatFitting(chat);
            return chat;
        }

        private static GameObject Bubble(string name, string text = "") => EngineHost.CreateAsset(() => Ui.Text(null, name, text).gameObject);

        private static LocalizedText Fallback(string text) => Ui.Set(new LocalizedText(), ("_fallback", text));
    }
}
