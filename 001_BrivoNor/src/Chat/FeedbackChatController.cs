using UnityEngine;
using UnityEngine.SceneManagement;

namespace Chat
{
    /// <summary>
    /// Offers the chat in the last feedback room. The Continue button of the feedback screen is routed here instead
    /// of to <see cref="FeedbackManager"/>; this calls back into it once the panel closes, so FeedbackManager keeps
    /// doing what it did before.
    /// </summary>
    public class FeedbackChatController : MonoBehaviour
    {
        [Header("Chat")]
        [SerializeField] private ChatPanel _chatPanel;

        [Header("Texts")]
        [SerializeField] private ChatTexts _texts = new ChatTexts();

        [Header("Feedback")]
        [SerializeField] private FeedbackManager _feedbackManager;

        [Header("Questions Bundles")]
        [SerializeField] private QuizQuestionsBundle _wellBeingBundle;
        [SerializeField] private QuizQuestionsBundle _mentalHealthBundle;
        [SerializeField] private QuizQuestionsBundle _resilienceBundle;

        [Header("UI to hide")]
        [SerializeField] private GameObject _screen;

        private bool _chatShown;
        private bool _continued;

        private static bool AiModeEnabled => BackendManager.Instance != null && BackendManager.Instance.UseAi;

        /// <summary>
        /// Whether no further feedback room is waiting in the scene queue.
        /// </summary>
        private static bool IsLastFeedbackRoom
        {
            get
            {
                var queue = StaticLevelSwitching.SceneQueue;
                var feedbackRoom = Constants.FEEDBACK_ROOM_SCENE;
                // With nothing to check, this counts as the last room, so the chat can still be
                // offered.
                if (queue == null || feedbackRoom == null) return true;

                foreach (LevelScene level in queue)
                    if (level != null && level.SceneTag == feedbackRoom) return false;

                return true;
            }
        }

        public void OnContinuePressed()
        {
            // Any case without a chat goes straight on, as does a second press after the chat has
            // been shown.
            if (_chatShown || _chatPanel == null || FeedbackManager.IsForceLoadedFromFailedLevel || !AiModeEnabled
                || !IsLastFeedbackRoom)
            {
                Continue();
                return;
            }

            // Set before Open so a press while the panel is open continues instead of reopening
            // it.
            _chatShown = true;

            // The feedback screen is hidden while the chat is up.
            if (_screen != null) _screen.SetActive(false);

            string results = QuizReportCalculator.Build(_wellBeingBundle, _mentalHealthBundle, _resilienceBundle);

            _chatPanel.Closed += OnChatClosed;
            _chatPanel.Open((int) StaticLevelSwitching.CurrentLevelCode, results, _texts);
        }

        private void OnChatClosed()
        {
            // Unsubscribed first, so a later Close of the shared panel does not continue a second
            // time.
            _chatPanel.Closed -= OnChatClosed;
            Continue();
        }

        private void Continue()
        {
            // Guards against FeedbackManager being advanced twice, such as by a press racing the
            // close.
            if (_continued) return;
            _continued = true;

            if (_feedbackManager != null)
            {
                _feedbackManager.OnContinueButtonPressed();
                return;
            }

            Debug.LogError("Feedback Chat Controller is missing its Feedback Manager reference.", this);
        }
    }
}
