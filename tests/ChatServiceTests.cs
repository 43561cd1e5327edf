/*
 * Plays three turns of the level coach chat through the harness. The first send creates the chat,
 * and a turn refused with 401 comes out as NotConfigured. The refused text is then sent again with
 * the next turn.
 */
using System.Collections.Generic;
using System.Threading;
using Chat;
using TranslationSupport;
using Xunit;

public class ChatServiceTests
{
    [Fact]
    public void TheFirstSendCreatesTheChatAFailedTurnIsSentAgainAnd401ReadsAsNotConfigured()
    {
        using var host = new BackendHarness();
        host.SignIn();
        TranslationManager.Instance.SetLanguage(1);
        var service = new RethinkChatService(2, "Well-being: above average", "Greet me");
        var history = new List<ChatMessage> { new ChatMessage(ChatRole.User, "Greet me") };

        var first = BackendHarness.Run(service.SendAsync(history, CancellationToken.None));

        Assert.True(first.Success);
        Assert.StartsWith("Bună, Ana! Sunt antrenorul tău pentru nivelul 2.\n\nTurn 1 of 3. You wrote: \"Greet me\".", first.Reply);
        Assert.Contains("Your level 2 results (1): Well-being: above average.", first.Reply);

        history.Add(new ChatMessage(ChatRole.Assistant, first.Reply));
        history.Add(new ChatMessage(ChatRole.User, "I felt calm"));
        var key = host.Server.Settings.SigningKey;
        // Tokens signed with the game's key fail under this key, so the server answers 401. The
        // key is restored before the next send.
        host.Server.Settings.SigningKey = "a key the game's tokens were not signed with";
        var rejected = BackendHarness.Run(service.SendAsync(history, CancellationToken.None));
        host.Server.Settings.SigningKey = key;
        history.Add(new ChatMessage(ChatRole.User, "and rested"));
        var second = BackendHarness.Run(service.SendAsync(history, CancellationToken.None));

        Assert.Equal(ChatFailure.NotConfigured, rejected.Failure);
        // The refused turn did not count: it is sent again together with the new message, joined
        // by a blank line, as turn 2.
        Assert.StartsWith("Turn 2 of 3. You wrote: \"I felt calm\n\nand rested\".", second.Reply);
        Assert.False(second.LevelFinished);
    }
}
