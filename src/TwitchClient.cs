using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads the channel's IRC chat on a background thread and hands lines to the main thread through a
/// locked list. Each viewer's !hit or !bonus then reaches the player at most once per cooldown.
/// </summary>
public class TwitchClient : MonoBehaviour
{
    private bool runThread = true;
    private TcpClient twitchClient;

    private StreamReader reader;
    private StreamWriter writer;
    private List<string> messagesToHandle = new List<string>();
    public PlayerBonusMalusManager impactReceiver;

    public GameObject twitchUi;
    public Text chatBox1;
    public Text chatBox2;
    public Text chatBox3;
    public Text chatBox4;
    public Text chatBox5;
    public Text chatBox6;
    public Text chatBox7;
    public Text totalMessageText;

    public static TwitchClient currentTwitchClient = null;
    public static bool solo = false;
    public static string serverUrl = "irc.chat.twitch.tv";
    public static int serverPort = 6667;
    /// <summary>
    /// The current second is the suffix, so the nick ends in 0 to 59.
    /// </summary>
    public static string username = "justinfan" + DateTime.Now.Second;
    public static string password = "password";
    public static string channelName = "rensavio";

    public string damgeMessage = "!hit";
    public string bonusMessage = "!bonus";
    private Dictionary<string, long> playerMessages = new Dictionary<string, long>();
    private double minUserMessageInterval = 60;

    public Color bonusColor;
    public Color malusColor;

    public ParticleSystem bonusParticle;
    public ParticleSystem malusParticle;

    private int totalMessage;

    private void Start()
    {
        StartGameScript.initTwitchSettings();
        // Only one client is kept. The previous one has its read loop flagged to stop and its
        // socket closed before this one takes the static slot.
        if (currentTwitchClient != null)
        {
            currentTwitchClient.stop();
        }

        currentTwitchClient = this;

        // In solo mode no thread starts, so the list stays empty and ReadChat does nothing each
        // frame.
        if (solo)
        {
            twitchUi.SetActive(false);
            return;
        }

        // ReadLine blocks, so reading runs off the main thread. Unity objects are touched only in
        // ReadChat, on the main thread.
        Thread thread = new Thread(ReadMessage);
        thread.Start();
    }

    private void Update()
    {
        ReadChat();
    }

    /*
     * Connecte sur l'ircServeur de twitch, envoi un mot de passe , un pseudo, et un nick.
     */
    // The settings screen reconnects from the main thread while the read thread may reconnect too:
    // one at a time, so neither leaves a socket open or writes into the other's connection.
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void Connect()
    {
        // init: the previous connection is closed first, so a reconnect leaves no socket open.
        Disconnect();
        twitchClient = new TcpClient(serverUrl, serverPort);
        reader = new StreamReader(twitchClient.GetStream());
        writer = new StreamWriter(twitchClient.GetStream());
        

        // IRC registration sends PASS before NICK and USER, and JOIN comes after them. One Flush
        // sends all four lines together.
        writer.WriteLine("PASS " + password);
        writer.WriteLine("NICK " + username);
        writer.WriteLine("USER " + username + " 8 * :" + username);
        writer.WriteLine("JOIN #" + channelName);
        writer.Flush();
    }

    /*
     * lit les message de twitch.
     * si le message contient "PRIVMSG", alors c'est un message envoyé par un utilsiateur
     */
    private void ReadChat()
    {
        List<string> messageLocalList;
        ///on lock car on lit la liste une fois par frame (tandist que readMessage peux l'utiliser)
        lock (messagesToHandle)
        {
            //on copie la liste vite fait.
            messageLocalList = new List<string>(messagesToHandle);
            messagesToHandle.Clear();
        }

        // One timestamp, in whole seconds, serves the whole batch.
        long currentTime = DateTimeOffset.Now.ToUnixTimeSeconds();
        foreach (var message in messageLocalList)
        {
            Debug.Log("debug message " + message);
            if (message.Contains("PRIVMSG"))
            {
                //on recupere le nom de l'utilisateur de la ligne du message
                int splitPoint = message.IndexOf("!", 1);
                string user = message.Substring(0, splitPoint);

                user = user.Substring(1);
                //on recupere le contenu du message
                splitPoint = message.IndexOf(":", 1);
                string userMessage = message.Substring(splitPoint + 1);

                string userText = string.Format("{0}: {1}", user, userMessage);


                totalMessage++;
                // The user count only includes viewers whose command was accepted, not everyone
                // who chatted.
                totalMessageText.text = "tot msg=" + totalMessage + " , tot user=" + playerMessages.Count + " -> " +
                                        userText;

                long lastMessageTime = 0;
                bool alreadyHasUserMessage = playerMessages.TryGetValue(user, out lastMessageTime);
                Debug.Log("last user message = " + (currentTime - lastMessageTime) + "sec");
                if (userMessage != null)
                {
                    // A viewer's time is stored only when a command is accepted, so plain chat
                    // never restarts the cooldown. If the last command came at 1000, the next one
                    // is taken from 1061.
                    if (!alreadyHasUserMessage || currentTime - lastMessageTime > minUserMessageInterval)
                    {
                        // The command may appear anywhere in the text. !hit is tested first, so a
                        // message holding both counts as a malus.
                        if (userMessage.Contains(damgeMessage))
                        {
                            playerMessages[user] = currentTime;
                            impactReceiver.pushMalus(currentTime);
                            addMessage(userText, malusColor);
                            malusParticle.Play();
                        }
                        else if (userMessage.Contains(bonusMessage))
                        {
                            playerMessages[user] = currentTime;
                            impactReceiver.pushBonus(currentTime);
                            addMessage(userText, bonusColor);
                            bonusParticle.Play();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shifts the seven boxes up by one. Box 7 gets the newest line and box 1's old line is
    /// dropped.
    /// </summary>
    private void addMessage(string message, Color color)
    {
        chatBox1.text = chatBox2.text;
        chatBox1.color = chatBox2.color;

        chatBox2.text = chatBox3.text;
        chatBox2.color = chatBox3.color;

        chatBox3.text = chatBox4.text;
        chatBox3.color = chatBox4.color;

        chatBox4.text = chatBox5.text;
        chatBox4.color = chatBox5.color;

        chatBox5.text = chatBox6.text;
        chatBox5.color = chatBox6.color;

        chatBox6.text = chatBox7.text;
        chatBox6.color = chatBox7.color;

        chatBox7.text = message;
        chatBox7.color = color;
    }

    /*
     * appeler à la fin du jeu
     * déconnecte le client twitch
     */
    public void Disconnect()
    {
        if (twitchClient != null)
        {
            // A client that has dropped or been closed has no stream left to close.
            if (twitchClient.Connected)
            {
                twitchClient.GetStream().Close();
            }
            twitchClient.Close();
        }
    }

    /*
     * Stop le thread de lecture des messages et déconnecte le client twitch
     */
    public void stop()
    {
        Debug.Log("stop twitch client");
        // The flag is only read at the top of the loop. Closing the stream releases a ReadLine
        // that is blocked on it.
        runThread = false;
        Disconnect();
    }

    private void OnApplicationQuit()
    {
        Debug.Log("OnApplicationQuit");
        stop();
        currentTwitchClient = null;
    }

    /*
     * thread
     * envoi un ping pour
     * tant que l'utilisateur n'est pas déco : 
     * lit les message en continue
     */
    public void ReadMessage()
    {
        long lastConnection = 0;
        long lastPing = 0;
        while (runThread)
        {
            long currentTime = DateTimeOffset.Now.ToUnixTimeSeconds();

            try
            {
                // Connects on the first pass and whenever the socket drops. Both timers restart so the
                // checks below don't fire at once.
                if (twitchClient == null || !twitchClient.Connected)
                {
                    lastConnection = currentTime;
                    lastPing = currentTime;
                    Connect();
                }

                // lastConnection moves on every line received, so this fires after 180 s of silence.
                if (currentTime - lastConnection > 180)
                {
                    Debug.Log("Not message for 180 sec, reconnect");
                    lastConnection = currentTime;
                    /// last ping time too ot avoid three reconnection in a row
                    lastPing = currentTime;
                    Connect();
                }
            }
            catch (Exception e)
            {
                // No chat server answered: the next pass tries again, a second later.
                Debug.Log(e.Message);
                Thread.Sleep(1000);
                continue;
            }

            // Sends a PONG every 120 s even when the server has not sent a PING.
            if (currentTime - lastPing > 120)
            {
                if (writer != null)
                {
                    Debug.Log("Pong server");
                    lastPing = currentTime;
                    try
                    {
                        writer.WriteLine("PONG ");
                        writer.Flush();
                    }
                    catch (Exception ioe)
                    {
                        Debug.Log(ioe.Message);
                    }
                }
            }

            try
            {
                string message = reader.ReadLine();
                if (message != null)
                {
                    // Any server line counts as activity, not only chat.
                    lastConnection = currentTime;
                    lock (messagesToHandle)
                    {
                        messagesToHandle.Add(message);
                    }
                }

                // No line: the server closed the connection, which is dropped so the next pass reconnects.
                if (message == null)
                {
                    Disconnect();
                }
                // The server's PING is answered by echoing its payload back with PONG.
                else if (message.StartsWith("PING :"))
                {
                    Debug.Log("Pong server");
                    lastPing = currentTime;
                    try
                    {
                        writer.WriteLine(message.Replace("PING", "PONG"));
                        writer.Flush();
                    }
                    catch (Exception ioe)
                    {
                        Debug.Log(ioe.Message);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
        }
    }
}
