using UnityEngine;

namespace Chat
{
    /// <summary>
    /// Offers the chat on the level selector itself: nothing has been played yet, so there are no results to report
    /// and the coach simply talks about what is coming. The chat button calls <see cref="OpenChat"/>.
    /// </summary>
    public class LevelSelectorChatController : MonoBehaviour
    {
        [Header("Chat")]
        [SerializeField] private ChatPanel _chatPanel;

        [Tooltip("The level sent to the AI service. 0 is the hub chat opened from the Level Selector.")]
        [SerializeField] private int _chatLevel;

        [Header("Screen References")]
        [SerializeField] private GameObject _chatButton;
        [SerializeField] private GameObject _levelScreen;

        [Header("Texts")]
        [SerializeField] private ChatTexts _texts = new ChatTexts();

        private bool _open;
        private CursorLockMode _previousCursorLock;
        private bool _previousCursorVisible;

        private void Awake()
        {
            if (_chatPanel == null)
                Debug.LogError("Level Selector Chat Controller is missing its Chat Panel reference. The chat button will do nothing.", this);
        }

        private void Update()
        {
            // The button shows only while the level screen is open, AI mode is on and the chat is not.
            if (_chatButton == null) return;

            // A missing level screen reference counts as open, so the button still shows.
            bool shouldShow = !_open && AiModeEnabled
                && (_levelScreen == null || _levelScreen.activeSelf);

            if (_chatButton.activeSelf != shouldShow)
                _chatButton.SetActive(shouldShow);
        }

        private void OnDisable()
        {
            // The chat is closed along with this component.
            if (_open && _chatPanel != null) _chatPanel.Close();
        }

        private static bool AiModeEnabled => BackendManager.Instance != null && BackendManager.Instance.UseAi;

        /// <summary>
        /// Wired to the chat button on the level screen.
        /// </summary>
        public void OpenChat()
        {
            if (_open || _chatPanel == null || !AiModeEnabled) return;
            _open = true;

            if (_chatButton != null) _chatButton.SetActive(false);

            // The first person interactor is put away and the cursor freed for as long as the chat is up.
            SetInteractorEnabled(false);

            FreeCursor();

            _chatPanel.Closed += OnChatClosed;
            // Null results: nothing has been played yet, so no level results go with the requests.
            _chatPanel.Open(_chatLevel, null, _texts);
        }

        private void OnChatClosed()
        {
            // Closed may fire for a panel opened by another controller; only this one's own open
            // is undone.
            if (!_open) return;
            _open = false;

            if (_chatPanel != null) _chatPanel.Closed -= OnChatClosed;

            SetInteractorEnabled(true);

            RestoreCursor();
        }

        private static void SetInteractorEnabled(bool value)
        {
            if (PCInteractor.Instance != null) PCInteractor.Instance.enabled = value;
        }

        private void FreeCursor()
        {
            // Saved so the state from before the chat comes back exactly, locked or not.
            _previousCursorLock = Cursor.lockState;
            _previousCursorVisible = Cursor.visible;

            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

        private void RestoreCursor()
        {
            Cursor.lockState = _previousCursorLock;
            Cursor.visible = _previousCursorVisible;
        }
    }
}
