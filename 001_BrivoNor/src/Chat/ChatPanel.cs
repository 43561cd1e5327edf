using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Chat
{
    /// <summary>
    /// Controls the AI coach chat exposed from two places: the feedback room (reporting on the level just played)
    /// and the level selector (talking shortly before a level starts).
    /// </summary>
    public class ChatPanel : MonoBehaviour
    {
        [Header("UI")]
        [SerializeField] private RectTransform _messagesContent;
        [SerializeField] private ScrollRect _scrollRect;
        [SerializeField] private TMP_InputField _inputField;
        [SerializeField] private Button _sendButton;
        [SerializeField] private Button _continueButton;
        [SerializeField] private GameObject _composer;

        [Header("Bubble Prefabs")]
        [SerializeField] private GameObject _aiBubblePrefab;
        [SerializeField] private GameObject _userBubblePrefab;
        [SerializeField] private GameObject _typingBubblePrefab;

        private readonly List<ChatMessage> _history = new List<ChatMessage>();

        private RethinkChatService _service;
        private CancellationTokenSource _cancellation;
        private GameObject _typingBubble;
        private ChatTexts _texts;

        private bool _open;
        private bool _busy;

        public event System.Action Closed;

        public void Open(int level, string results, ChatTexts texts)
        {
            // Opening twice would add the listeners again and start a second conversation, so a
            // repeat call is ignored until Close.
            if (_open) return;
            _open = true;

            gameObject.SetActive(true);
            // Clears anything left by a previous session and removes the listeners, so the
            // AddListener calls below never stack duplicates.
            ResetPanel();

            // Must exist before RequestAsync reads its token; ResetPanel leaves it null.
            _cancellation = new CancellationTokenSource();
            _texts = texts ?? new ChatTexts();
            _service = new RethinkChatService(level, results, _texts.Opening);

            _sendButton.onClick.AddListener(OnSendClicked);
            _continueButton.onClick.AddListener(Close);
            _inputField.onValueChanged.AddListener(OnInputChanged);
            _inputField.onSubmit.AddListener(OnInputSubmitted);

            SetPauseKeyEnabled(false);
            UpdateSendButton();

            // The empty user turn stands in for the opening prompt: with nothing sent yet, the
            // service sends the opening text instead of the history, so no player bubble is shown
            // for it.
            _ = RequestAsync(new ChatMessage(ChatRole.User, string.Empty));
        }

        public void Close()
        {
            if (!_open) return;
            _open = false;

            // Cancelling here makes a pending RequestAsync see its token cancelled and stop before
            // touching the cleared history.
            ResetPanel();

            SetPauseKeyEnabled(true);
            gameObject.SetActive(false);

            // Raised after the panel is hidden, so a handler may reopen it or load the next scene.
            Closed?.Invoke();
        }

        private void OnDestroy()
        {
            _cancellation?.Cancel();
            _cancellation?.Dispose();
        }

        private static void SetPauseKeyEnabled(bool value)
        {
            if (PauseScreenManager.Instance != null)
                PauseScreenManager.Instance.SetDisabledState(!value);
        }

        private void ResetPanel()
        {
            // Cancels any request still in flight before its token source is disposed.
            _cancellation?.Cancel();
            _cancellation?.Dispose();
            _cancellation = null;

            SetTyping(false);
            _history.Clear();
            _busy = false;

            // Counts down because Destroy only takes effect at the end of the frame and children
            // are removed by index.
            for (int i = _messagesContent.childCount - 1; i >= 0; i--)
                Destroy(_messagesContent.GetChild(i).gameObject);

            _sendButton.onClick.RemoveListener(OnSendClicked);
            _continueButton.onClick.RemoveListener(Close);
            _inputField.onValueChanged.RemoveListener(OnInputChanged);
            _inputField.onSubmit.RemoveListener(OnInputSubmitted);
            _inputField.text = string.Empty;

            SetComposerVisible(true);
        }

        private void SetComposerVisible(bool visible)
        {
            if (_composer != null) _composer.SetActive(visible);
        }

        /// <summary>
        /// async void because it is a button handler; RequestAsync reports failures as a ChatResult
        /// rather than throwing them, apart from any error raised before the service is reached.
        /// </summary>
        private async void OnSendClicked()
        {
            string text = _inputField.text;
            // While busy the last user turn is still in the history, so a second send would put
            // two unanswered turns in it.
            if (string.IsNullOrWhiteSpace(text) || _busy) return;

            _inputField.text = string.Empty;

            AddBubble(text, fromUser: true);
            await RequestAsync(new ChatMessage(ChatRole.User, text));
        }

        /// <summary>
        /// Sends the history (ending in a user turn) and appends whatever comes back, an assistant turn on success.
        /// On failure the message that triggered the request is taken out again, so it can be retried once the
        /// problem clears.
        /// </summary>
        private async Task RequestAsync(ChatMessage message)
        {
            _busy = true;
            _history.Add(message);
            SetTyping(true);
            SetInteractable(false);

            CancellationToken token = _cancellation.Token;
            ChatResult result = await _service.SendAsync(_history, token);

            // The panel was closed (and perhaps opened again) while waiting: Close cancels the request.
            if (token.IsCancellationRequested) return;

            _busy = false;
            SetTyping(false);

            // No way back once the AI says the level is over.
            if (result.LevelFinished) SetComposerVisible(false);
            else SetInteractable(true);

            // Cancelled adds no bubble and leaves the history unchanged.
            if (result.Failure == ChatFailure.Cancelled)
                return;

            if (result.Success)
            {
                _history.Add(new ChatMessage(ChatRole.Assistant, result.Reply));
                AddBubble(result.Reply, fromUser: false);
                return;
            }

            // Removes the triggering user message so the history ends with the assistant again;
            // its bubble stays on screen.
            _history.RemoveAt(_history.Count - 1);
            AddBubble(FailureText(result.Failure), fromUser: false);
        }

        private string FailureText(ChatFailure failure)
        {
            // Unavailable covers a missing setup and rejected credentials; every other failure
            // shows the generic error.
            return failure == ChatFailure.NotConfigured ? _texts.Unavailable : _texts.Error;
        }

        private void AddBubble(string text, bool fromUser)
        {
            GameObject prefab = fromUser ? _userBubblePrefab : _aiBubblePrefab;

            GameObject bubble = Instantiate(prefab, _messagesContent);
            bubble.GetComponentInChildren<TMP_Text>(true).text = text;

            ScrollToBottom();
        }

        private async void ScrollToBottom()
        {
            // Waits for the new bubble's layout; before that the content height is stale and the
            // scroll falls short. The null check covers a panel destroyed during the wait.
            await Awaitable.EndOfFrameAsync();
            if (_scrollRect == null) return;

            Canvas.ForceUpdateCanvases();
            // 0 is the bottom of a vertical ScrollRect.
            _scrollRect.verticalNormalizedPosition = 0f;
        }

        private void SetTyping(bool typing)
        {
            // Does nothing when already in the requested state, so repeated calls are safe.
            if (typing == (_typingBubble != null)) return;

            if (!typing)
            {
                // Hidden at once because Destroy only removes it at the end of the frame.
                _typingBubble.SetActive(false);
                Destroy(_typingBubble);
                _typingBubble = null;
                return;
            }

            _typingBubble = Instantiate(_typingBubblePrefab, _messagesContent);
            ScrollToBottom();
        }

        private void SetInteractable(bool interactable)
        {
            _inputField.interactable = interactable;

            // On desktop the field is focused so you can type straight away. XR never gets the focus, since that
            // opens the OS keyboard rather than letting the hand press the keys in world space.
            if (interactable && !UnityEngine.XR.XRSettings.enabled) _inputField.ActivateInputField();

            UpdateSendButton();
        }

        private void OnInputChanged(string value) => UpdateSendButton();

        private void OnInputSubmitted(string value)
        {
            // Enter is how a keyboard user sends. In XR a touch keyboard commits the field when its own key is hit,
            // and must not be what sends the message.
            if (UnityEngine.XR.XRSettings.enabled) return;

            OnSendClicked();
        }

        private void UpdateSendButton()
        {
            _sendButton.interactable = !_busy && !string.IsNullOrWhiteSpace(_inputField.text);
        }
    }
}
