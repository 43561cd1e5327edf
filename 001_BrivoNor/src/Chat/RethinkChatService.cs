using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BrivoNor.Sdk.Api.Invoke;
using BrivoNor.Sdk.Models;
using TranslationSupport;
using UnityEngine;

namespace Chat
{
    /// <summary>
    /// Holds one conversation with the coach for as long as the panel is open. The first request creates the chat,
    /// which assigns the chat id and an intro message shown with the first reply; every turn is one invoke
    /// carrying the player's new lines and the level's quiz results.
    /// </summary>
    public class RethinkChatService
    {
        private readonly int _level;
        private readonly string _openingPrompt;
        private readonly string _language;
        private readonly string _results;

        private string _chatId;
        private string _introMessage;

        /// <summary>How many messages have already been sent. Everything past it goes with the next request, so a
        /// request that failed being re-sent loses nothing.</summary>
        private int _sentCount;

        /// <param name="results">The level's quiz results, as a plain text block. Sent with every request.</param>
        /// <param name="openingPrompt">The prompt that requests the AI's greeting, marked as coming from the player.</param>
        public RethinkChatService(int level, string results, string openingPrompt)
        {
            // Language index 1 is English, as in TranslationManager.LanguageCode; every other index is sent as Romanian.
            var language = TranslationManager.Instance != null && TranslationManager.Instance.LanguageIndex == 1
                ? ELanguage.English
                : ELanguage.Romanian;
            Debug.Log($"RethinkChatService started with language {language}");
            _level = level;
            _language = language == ELanguage.English ? "en" : "ro";
            _results = results;
            _openingPrompt = openingPrompt?.Trim() ?? string.Empty;

            Debug.Log("Chat level results sent to the AI:\n" + (string.IsNullOrWhiteSpace(_results) ? "<empty>" : _results));
        }

        /// <summary>
        /// Sends the conversation and returns whatever came back. <paramref name="messages"/> must end with the
        /// user's new turn. Failures are reported as a <see cref="ChatFailure"/> for the panel to word through
        /// <see cref="ChatTexts"/> rather than as a sentence of their own.
        /// </summary>
        public async Task<ChatResult> SendAsync(IReadOnlyList<ChatMessage> messages, CancellationToken cancellationToken)
        {
            try
            {
                var client = BackendManager.Instance.AiClient;

                // The chat is created once per service; a failed create leaves _chatId null, so
                // the next send tries again.
                if (_chatId == null)
                {
                    ChatCreateResponse created = await client.Api.Chats.PostAsync(new ChatCreateRequest
                    {
                        Level = _level,
                    }, cancellationToken: cancellationToken);

                    _chatId = created.ChatId;
                    _introMessage = created.IntroMessage;
                }

                InvokeRequest request = new InvokeRequest
                {
                    ChatId = _chatId,
                    UserPrompt = BuildPrompt(messages),
                    UserLanguage = _language,
                    LevelResults = string.IsNullOrWhiteSpace(_results) ? null
                        : new InvokeRequest.InvokeRequest_level_results { String = _results },
                };

                AgentOutput output = await client.Api.Invoke.PostAsync(request, cancellationToken: cancellationToken);

                // Advanced only after a successful invoke, so a failed turn is sent again with the
                // next request.
                _sentCount = messages.Count;

                // A null LevelFinished counts as false.
                return ChatResult.Ok(WithIntro(output.AgentResponse.Trim()), output.LevelFinished == true);
            }
            catch (System.OperationCanceledException)
            {
                return ChatResult.Failed(ChatFailure.Cancelled);
            }
            catch (System.Exception e)
            {
                Debug.LogWarning($"Chat request failed: {e.Message}");

                // A missing setup or rejected credentials read as the service being unavailable.
                bool unconfigured = e is System.InvalidOperationException;
                if (!unconfigured && e is Microsoft.Kiota.Abstractions.ApiException ex)
                {
                    int status = ex.ResponseStatusCode;
                    unconfigured = status == 401 || status == 403;
                }
                return ChatResult.Failed(unconfigured ? ChatFailure.NotConfigured : ChatFailure.RequestFailed);
            }
        }

        private string BuildPrompt(IReadOnlyList<ChatMessage> messages)
        {
            // Until something has been sent, the opening prompt goes instead of the player's lines.
            if (_sentCount == 0)
            {
                Debug.Log("Chat first message sent to the AI:\n" + _openingPrompt);
                return _openingPrompt;
            }

            StringBuilder builder = new StringBuilder();

            // Clamped in case the history has shrunk below the sent count, such as after a failed
            // turn was removed.
            for (int i = Mathf.Clamp(_sentCount, 0, messages.Count); i < messages.Count; i++)
            {
                // Only the player's own non-empty lines are sent.
                if (messages[i].Role == ChatRole.Assistant || string.IsNullOrWhiteSpace(messages[i].Content))
                    continue;

                if (builder.Length > 0) builder.Append("\n\n");
                builder.Append(messages[i].Content.Trim());
            }

            return builder.ToString();
        }

        /// <summary>
        /// The intro is shown once, as part of the first successful reply.
        /// </summary>
        private string WithIntro(string reply)
        {
            if (string.IsNullOrWhiteSpace(_introMessage)) return reply;

            string intro = _introMessage.Trim();
            // Cleared only once a reply has arrived, so a failed first request keeps the intro for
            // the retry.
            _introMessage = null;

            return $"{intro}\n\n{reply}";
        }
    }
}
