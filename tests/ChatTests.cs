/*
 * Runs the game's chat client against a local TCP server and checks what reaches the screen. Each
 * test creates the ChatServer before LoadLevel(false), because its constructor points the client's
 * static settings at the listener's port. Accept takes the connection and the login lines, Send
 * feeds IRC lines in, and Until steps frames until the UI shows the result.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChatTests : GameTest
{
    /// <summary>The chat server of the tests: a listener on 127.0.0.1 that the game's client is pointed at.</summary>
    private sealed class ChatServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, and the constructor copies the chosen port into
        /// TwitchClient.serverPort.
        /// </summary>
        public TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public StreamReader reader;
        private StreamWriter writer;

        public ChatServer()
        {
            listener.Start();
            TwitchClient.serverUrl = "127.0.0.1";
            TwitchClient.serverPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            TwitchClient.channelName = "chan";
            TwitchClient.username = "justinfan7";
            TwitchClient.password = "password";
        }

        public string[] Accept()
        {
            // Waits at most 5 s for the client; on a timeout, Result throws and fails the test.
            TcpClient client = listener.AcceptTcpClientAsync().WaitAsync(TimeSpan.FromSeconds(5)).Result;
            client.ReceiveTimeout = 5000;
            reader = new StreamReader(client.GetStream());
            writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
            // Reads exactly four login lines, which the tests expect as PASS, NICK, USER and JOIN
            // in that order.
            return Enumerable.Range(0, 4).Select(i => reader.ReadLine()).ToArray();
        }

        public string Send(string line)
        {
            writer.WriteLine(line);
            return line;
        }

        public string ReadLine() => reader.ReadLine();

        public void Dispose()
        {
            Application.Quit();
            Thread.Sleep(100);
            listener.Stop();
        }
    }

    private static void Until(Func<bool> condition)
    {
        // Polls up to 300 times, sleeping 10 ms and stepping one 0.1 s frame each time. If the
        // condition never holds it gives up without failing and leaves that to the next assertion.
        for (int i = 0; i < 300 && !condition(); i++)
        {
            Thread.Sleep(10);
            Frames(1);
        }
        Frames(1);
    }

    private static string Chat(int box) => Get<Text>("Chat" + box).text;

    [Fact]
    public void ViewersPushTheLevelsOncePerCooldownAndPingIsAnswered()
    {
        using ChatServer server = new ChatServer();
        LoadLevel(false);
        Assert.Equal(new[] { "PASS password", "NICK justinfan7", "USER justinfan7 8 * :justinfan7", "JOIN #chan" }, server.Accept());
        TwitchClient client = Get<TwitchClient>("TwitchClient");

        server.Send(":viewer!viewer@host PRIVMSG #chan :!hit");
        Until(() => Chat(7) != "");
        Assert.Equal(("viewer: !hit", client.malusColor), (Chat(7), Get<Text>("Chat7").color));
        Assert.Equal("2\n0/2", Get<Text>("MalusInfo").text);

        // The command counts even after other words. The earlier line is expected to move up from
        // Chat7 to Chat6 with its colour.
        server.Send(":other!other@host PRIVMSG #chan :gg !bonus");
        Until(() => Chat(7) == "other: gg !bonus");
        Assert.Equal(("viewer: !hit", client.malusColor), (Chat(6), Get<Text>("Chat6").color));
        Assert.Equal(client.bonusColor, Get<Text>("Chat7").color);
        Assert.Equal("2\n0/2", Get<Text>("BonusInfo").text);

        // Neither the repeated !bonus nor the plain message is expected in the boxes or in
        // BonusInfo, but the total line counts all four messages.
        server.Send(":other!other@host PRIVMSG #chan :!bonus");
        server.Send(":third!third@host PRIVMSG #chan :hello");
        Until(() => Get<Text>("ChatTotal").text.StartsWith("tot msg=4"));
        Assert.Equal("tot msg=4 , tot user=2 -> third: hello", Get<Text>("ChatTotal").text);
        Assert.Equal("2\n0/2", Get<Text>("BonusInfo").text);
        Assert.Equal("other: gg !bonus", Chat(7));

        server.Send("PING :tmi.twitch.tv");
        Assert.Equal("PONG :tmi.twitch.tv", server.ReadLine());
    }

    [Fact]
    public void TheClientRetriesUntilTheServerAnswersAndReconnectsWhenItHangsUp()
    {
        using ChatServer server = new ChatServer();
        // Stopping the listener first makes the client's first connection attempt fail, so a later
        // accept on the same port shows that it tried again.
        server.listener.Stop();
        LoadLevel(false);
        Thread.Sleep(200);
        server.listener = new TcpListener(IPAddress.Loopback, TwitchClient.serverPort);
        server.listener.Start();
        server.Accept();
        // Closing the reader closes the connection, after which the client is expected to connect
        // again and send its login ending with JOIN.
        server.reader.Close();
        Assert.Equal("JOIN #chan", server.Accept()[3]);
    }

    [Fact]
    public void ChatSettingsShowTheCurrentValuesAndApplyingThemReconnectsTheLiveClient()
    {
        using ChatServer server = new ChatServer();
        LoadLevel(false);
        server.Accept();
        Pause.displaySettings();
        Frames(1);
        SettingsMenu settings = Get<SettingsMenu>("Settings");
        settings.displayChatIrcOptPanel();
        string[] fields = { "IrcServer", "IrcChannel", "Login", "Password" };
        Assert.Equal(new[] { "127.0.0.1", "chan", "justinfan7", "password" }, fields.Select(f => Get<TMP_InputField>(f).text));

        Get<TMP_InputField>("IrcChannel").text = "other";
        Get<TMP_InputField>("Login").text = "viewer2";
        // Keeps the first connection's reader, which must reach end of stream (null) once applying
        // the settings drops that connection.
        StreamReader first = server.reader;
        settings.updateIRCConfiguration();
        Assert.Equal(("other", "viewer2"), (TwitchClient.channelName, TwitchClient.username));
        Assert.Null(first.ReadLine());
        Assert.Equal(new[] { "PASS password", "NICK viewer2", "USER viewer2 8 * :viewer2", "JOIN #other" }, server.Accept());
    }
}
