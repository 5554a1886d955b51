/*
 * Drives the running main form through Ui, either against the Broker on loopback or against bare
 * TCP listeners. The tests check how the signal and client connections start, authorize, stop,
 * retry and go through a proxy. Each test first points BROKER_URL at its target and sets the
 * connect button's text, and often its color, so the click starts a connection and a later wait
 * for red or green proves a change.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using App.Monitoring;
using IniParser.Model;
using SuperSocket.ClientEngine.Proxy;
using WebSocket4Net;
using Xunit;

namespace App.Tests;

public class ConnectionTests
{
    /// <summary>
    /// Gathers the names of the methods subscribed to the socket's private MessageReceived handler
    /// fields. A field with no subscriber is null and adds nothing.
    /// </summary>
    static string[] Handlers(WebSocket socket) =>
        typeof(WebSocket).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
            .Where(field => field.FieldType == typeof(EventHandler<MessageReceivedEventArgs>))
            .SelectMany(field => ((Delegate)field.GetValue(socket))?.GetInvocationList() ?? new Delegate[0])
            .Select(handler => handler.Method.Name).ToArray();

    /// <summary>
    /// Broker.Newest gives the latest connection number as text. Waiting until the click raises it
    /// makes the test follow the connection that this click opened.
    /// </summary>
    static string StartAndWaitForFirstRequest(string button)
    {
        int before = int.Parse(Broker.Newest());
        Ui.Run(() => Ui.Get<Button>(button).PerformClick());
        Ui.WaitFor(() => int.Parse(Broker.Newest()) > before);
        return Broker.Newest();
    }

    // The first line sent on the first of the listener's connections that sends one (the connection check sends none).
    static string FirstRequestLine(TcpListener listener)
    {
        // Each accept waits at most 10 s. A client whose first line is empty or missing is
        // disposed, and the loop accepts the next one.
        while (true)
        {
            var accepted = listener.AcceptTcpClientAsync();
            Assert.True(accepted.Wait(10000), "no connection came");
            using TcpClient client = accepted.Result;
            string line = new StreamReader(client.GetStream()).ReadLine();
            if (!string.IsNullOrEmpty(line))
            {
                return line;
            }
        }
    }

    [Fact]
    public void SignalAccountConnectsAuthorizesAndStops()
    {
        Environment.SetEnvironmentVariable("BROKER_URL", Broker.Url);
        Ui.Run(() =>
        {
            Ui.Form.TokenBox.Text = Broker.SignalToken;
            Ui.Get<Button>("ConnectButton").Text = "START";
        });
        string connection = StartAndWaitForFirstRequest("ConnectButton");
        Assert.Single(Broker.WaitForRequests(connection, 1));
        Assert.Equal(WebSocketState.Open, Ui.Form.NewSocket.State);
        // The new socket must be open and must be listening through OnMessageReceived.
        Assert.Contains("OnMessageReceived", Handlers(Ui.Form.NewSocket));
        Assert.True(Ui.Form.IsRestarting);
        // An authorize answer fed to that handler must turn the button into a green STOP. A second
        // click must then bring back a red START, free the token box and close the connection at
        // the Broker.
        Ui.FeedCheckingThreads("OnMessageReceived", "{\"authorize\":{\"balance\":1000,\"currency\":\"CHF\",\"loginid\":\"CR1000\"},\"echo_req\":{\"authorize\":\"" + Broker.SignalToken + "\"},\"msg_type\":\"authorize\"}");
        Assert.Equal("STOP", Ui.Run(() => Ui.Get<Button>("ConnectButton").Text));
        Assert.Equal(Color.Green, Ui.Run(() => Ui.Get<Button>("ConnectButton").BackColor));
        Ui.Run(() => Ui.Get<Button>("ConnectButton").PerformClick());
        Ui.WaitFor(() => Ui.Get<Button>("ConnectButton").Text == "START" && Ui.Get<Button>("ConnectButton").BackColor == Color.Red && Ui.Form.TokenBox.Enabled);
        Ui.WaitFor(() => Broker.Requests(connection).Contains("closed"));
    }

    [Fact]
    public void ClientAccountConnectsAndItsHandlerGetsTheAnswer()
    {
        Environment.SetEnvironmentVariable("BROKER_URL", Broker.Url);
        Ui.Run(() =>
        {
            Ui.Form.ClientTokenBox.Text = Broker.ClientToken;
            Ui.Get<Button>("ClientConnectButton").Text = "START";
            // Reset so the later wait for red cannot be met by a color that an earlier test left.
            Ui.Get<Button>("ClientConnectButton").BackColor = SystemColors.Control;
        });
        string connection = StartAndWaitForFirstRequest("ClientConnectButton");
        Assert.NotEmpty(Broker.WaitForRequests(connection, 1));
        string[] handlers = Handlers(Ui.Form.ActiveSocket);
        Assert.Contains("OnSocketMessageReceived", handlers);
        Assert.DoesNotContain("OnMessageReceived", handlers);
        // The stand-in refuses what the hidden strings make of the authorize request; the client's handler then closes the socket.
        Ui.WaitFor(() => Ui.Get<Button>("ClientConnectButton").Text == "START" && Ui.Get<Button>("ClientConnectButton").BackColor == Color.Red && Ui.Form.ClientTokenBox.Enabled);
        Assert.Contains("Connection Lost...Reconnect....", Ui.Log);
        Ui.WaitFor(() => Broker.Requests(connection).Contains("closed"));
        // Even when fed after the socket has closed, an authorize answer still turns the client
        // button green and locks its token box.
        Ui.FeedCheckingThreads("OnSocketMessageReceived", "{\"authorize\":{\"balance\":200,\"currency\":\"CHF\",\"loginid\":\"CR2000\"},\"echo_req\":{\"authorize\":\"" + Broker.ClientToken + "\"},\"msg_type\":\"authorize\"}");
        Assert.True(Ui.Run(() => Ui.Get<Button>("ClientConnectButton").BackColor == Color.Green && !Ui.Form.ClientTokenBox.Enabled));
        // Its retry, 30 s on, would find START and open connections in later tests.
        Ui.Run(() => Ui.Get<Button>("ClientConnectButton").Text = "STOP");
    }

    [Fact]
    public void WithoutAConnectionStartShowsStartInRedAndRetriesWhenTheBrokerIsBack()
    {
        int port = Ui.FreePort();
        // Nothing listens on this free port, so the start fails. LogBox is cleared first so that
        // only this attempt's lines can match the waits below.
        Environment.SetEnvironmentVariable("BROKER_URL", $"ws://127.0.0.1:{port}/websockets/v3");
        Ui.Run(() =>
        {
            Ui.Get<Button>("ConnectButton").Text = "START";
            Ui.Get<Button>("ConnectButton").BackColor = SystemColors.Control;
            Ui.Form.LogBox.Clear();
            Ui.Get<Button>("ConnectButton").PerformClick();
        });
        Ui.WaitFor(() => Ui.Get<Button>("ConnectButton").BackColor == Color.Red);
        Ui.WaitFor(() => Ui.Form.LogBox.Text.Contains("trying to reconnection after 30 seconds"));
        Assert.Contains(StringDecoder.Decode("կɟ߇ލ߷ڤݠ്ۖ ԒլՕޱࣜૄక ܨĉӅদૐૅବ ܸӳڢȄجஞష"), Ui.Log);
        Assert.Equal("START", Ui.Run(() => Ui.Get<Button>("ConnectButton").Text));
        Assert.True(Ui.Run(() => Ui.Form.TokenBox.Enabled));
        // The old socket is kept so the wait can see the retry replace it. The 40 s limit covers
        // the 30 s delay, and the retry's first line must be the websocket upgrade request.
        WebSocket before = Ui.Form.NewSocket;
        var broker = new TcpListener(IPAddress.Loopback, port);
        broker.Start();
        try
        {
            Ui.WaitFor(() => Ui.Form.NewSocket != before, 40000);
            Assert.StartsWith("GET /websockets/v3 HTTP/1.1", FirstRequestLine(broker));
        }
        finally
        {
            broker.Stop();
        }
    }

    [Fact]
    public void AProxyInTheSettingsCarriesTheSignalSocket()
    {
        Environment.SetEnvironmentVariable("BROKER_URL", Broker.Url);
        // Port 0 lets the system pick a free port. This listener never answers; it only records
        // what the form sends.
        var proxy = new TcpListener(IPAddress.Loopback, 0);
        proxy.Start();
        var settings = Ui.Get<IniData>("IniSettings");
        try
        {
            Ui.Run(() =>
            {
                settings["ProxySignal"]["ip"] = "127.0.0.1";
                settings["ProxySignal"]["port"] = ((IPEndPoint)proxy.LocalEndpoint).Port.ToString();
                Ui.Get<Button>("ConnectButton").Text = "START";
                Ui.Get<Button>("ConnectButton").PerformClick();
            });
            // Through the proxy, the signal socket must first ask for an HTTP CONNECT tunnel to
            // the Broker's port, and WebSocket4Net must hold an HttpConnectProxy.
            Assert.StartsWith("CONNECT 127.0.0.1:" + new Uri(Broker.Url).Port, FirstRequestLine(proxy));
            Assert.IsType<HttpConnectProxy>(Ui.Form.NewSocket.Proxy);
        }
        finally
        {
            // Runs even after a failed assertion, so the proxy address written above does not stay
            // in the shared settings.
            Ui.Run(() => settings["ProxySignal"]["ip"] = "");
            proxy.Stop();
        }
    }
}
