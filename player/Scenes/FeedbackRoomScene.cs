// Part of the player: builds the game's prefabs, scenes and data assets in code, in place of the Unity editor's; blank art.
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
            var texts = Ui.Set(new ChatTexts(), ("_opening", World.Fallback("These are my results for this level. What do you make of them?")),
                ("_unavailable", World.Fallback("The coach is not available right now.")), ("_error", World.Fallback("Something went wrong. Please try again.")));
            Ui.Set(chat, ("_chatPanel", World.ChatPanel(canvas)), ("_texts", texts), ("_feedbackManager", feedback), ("_wellBeingBundle", QuizScene.WellBeing),
                ("_mentalHealthBundle", QuizScene.MentalHealth), ("_resilienceBundle", QuizScene.Resilience), ("_screen", screen.gameObject));
            Ui.Sounds("music", "correct", "wrong", "click");
            Ui.Fade(canvas);
            Ui.Pause(canvas);
        }
    }
}
