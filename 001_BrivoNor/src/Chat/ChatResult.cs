namespace Chat
{
    /// <summary>
    /// The outcome of one exchange with the coach. There is no error string: every way the panel words it to the
    /// player lives in one <see cref="ChatTexts"/>, so nothing user facing comes out of the service to translate.
    /// </summary>
    public readonly struct ChatResult
    {
        public readonly string Reply;
        public readonly ChatFailure Failure;

        /// <summary>Whether the AI cut the conversation off, which ends the level.</summary>
        public readonly bool LevelFinished;

        /// <summary>
        /// Built only through Ok and Failed, so Reply is null exactly when Failure is not None.
        /// </summary>
        private ChatResult(string reply, ChatFailure failure, bool levelFinished)
        {
            Reply = reply;
            Failure = failure;
            LevelFinished = levelFinished;
        }

        public bool Success => Failure == ChatFailure.None;

        public static ChatResult Ok(string reply, bool levelFinished) => new ChatResult(reply, ChatFailure.None, levelFinished);
        /// <summary>
        /// A failure never ends the level, so the composer stays.
        /// </summary>
        public static ChatResult Failed(ChatFailure failure) => new ChatResult(null, failure, false);
    }
}
