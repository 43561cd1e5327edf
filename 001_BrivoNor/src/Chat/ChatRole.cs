/*
 * Speaker roles for chat messages: system, user or assistant.
 */
namespace Chat
{
    public enum ChatRole
    {
        System = 0,
        User = 1,
        Assistant = 2,
    }
}
