/*
 * Immutable chat entry pairing a role with its text, where RoleName maps every role except System
 * and Assistant to "user".
 */
namespace Chat
{
    public readonly struct ChatMessage
    {
        public readonly ChatRole Role;
        public readonly string Content;

        public ChatMessage(ChatRole role, string content)
        {
            Role = role;
            Content = content;
        }

        public string RoleName => Role switch
        {
            ChatRole.System => "system",
            ChatRole.Assistant => "assistant",
            _ => "user",
        };
    }
}
