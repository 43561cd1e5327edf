/*
 * Chat request outcome: none, not configured, request failed, or cancelled.
 */
namespace Chat
{
    public enum ChatFailure
    {
        None = 0,
        NotConfigured = 1,
        RequestFailed = 2,
        Cancelled = 3,
    }
}
