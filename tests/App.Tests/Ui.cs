/*
 * Shared test fixtures: a TradingForm shown on its own STA thread with a message loop, and a
 * broker program built and started once as a child process whose output lines are collected.
 * Static field initializers run in textual order, so Folder exists before ShowMainWindow makes it
 * the current directory, and Broker.Url is set only after the broker prints "listening". Tests
 * reach the form through Run, which marshals work onto the UI thread. Reflection helpers read,
 * write and call its non-public members. Broker helpers poll the locked Lines list, and xunit
 * assertions end each wait on timeout.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using App.Monitoring;
using WebSocket4Net;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests;

// The main window, shown once for all tests on a UI thread with its own message loop, as Program.Main runs it.
// Closing it would end the process (its FormClosing kills it), so no test closes it here.
static class Ui
{
    public static readonly string Folder = NewFolder();

    public static readonly TradingForm Form = ShowMainWindow();

    /// <summary>
    /// Every reflection helper uses these flags, so private and static members are found as well as
    /// public ones.
    /// </summary>
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static string NewFolder()
    {
        // The "N" format gives 32 hex digits without dashes, so each call yields a new folder
        // name.
        string folder = Path.Combine(Path.GetTempPath(), "app-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    static TradingForm ShowMainWindow()
    {
        // This changes the current directory for the whole process, so relative paths the form
        // uses resolve inside the temporary folder.
        Directory.SetCurrentDirectory(Folder);
        TradingForm form = null;
        // Blocks the caller until the form is shown, so the returned form is never null.
        var shown = new ManualResetEvent(false);
        var thread = new Thread(() =>
        {
            Program.MainForm = form = new TradingForm();
            form.Show();
            shown.Set();
            // Run without a form keeps pumping messages after Show and does not stop when this
            // form closes.
            Application.Run();
        });
        // WinForms controls need a single-threaded apartment, and a background thread does not
        // keep the test process alive.
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;
        thread.Start();
        shown.WaitOne();
        return form;
    }

    /// <summary>
    /// Invoke runs the delegate on the UI thread and waits; an exception it throws comes back to
    /// the caller.
    /// </summary>
    public static T Run<T>(Func<T> function) => (T)Form.Invoke(function);

    public static void Run(Action action) => Form.Invoke(action);

    /// <summary>
    /// If no field has that name, GetField returns null and the read throws NullReferenceException.
    /// </summary>
    public static T Get<T>(string name) => Run(() => (T)typeof(TradingForm).GetField(name, Members).GetValue(Form));

    public static void Set(string name, object value) => Run(() => typeof(TradingForm).GetField(name, Members).SetValue(Form, value));

    /// <summary>
    /// This runs on the calling thread, not through Run, so handlers called by Feed execute off the
    /// UI thread as a socket callback would.
    /// </summary>
    public static object Call(object target, string method, params object[] arguments) =>
        target.GetType().GetMethod(method, Members).Invoke(target, arguments);

    // Hands a message to one of the form's socket handlers from another thread, as the socket does.
    public static void Feed(string handler, string message) =>
        Call(Form, handler, Form.NewSocket, new MessageReceivedEventArgs(message));

    // As Feed, with controls refusing changes from that thread, as the framework makes them under a debugger.
    public static void FeedCheckingThreads(string handler, string message)
    {
        // The flag is process-wide, so the finally block resets it even when the handler throws.
        Control.CheckForIllegalCrossThreadCalls = true;
        try
        {
            Feed(handler, message);
        }
        finally
        {
            Control.CheckForIllegalCrossThreadCalls = false;
        }
    }

    public static void WaitFor(Func<bool> condition, int milliseconds = 10000)
    {
        var clock = Stopwatch.StartNew();
        // The condition is evaluated on the UI thread; with the 10000 ms default and 50 ms sleeps,
        // it is checked about 200 times before the assertion fails.
        while (!Run(condition))
        {
            Assert.True(clock.ElapsedMilliseconds < milliseconds, "timed out");
            Thread.Sleep(50);
        }
    }

    public static string Log => Run(() => Form.LogBox.Text);

    public static int FreePort()
    {
        // Port 0 makes the OS choose an unused loopback port, which is read back and then released
        // for the broker to bind.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public static string RepoFile(string path)
    {
        var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        // Walks up from the test binaries until a folder containing stubs appears; if none does,
        // Parent eventually becomes null and the loop throws.
        while (!Directory.Exists(Path.Combine(folder.FullName, "stubs")))
        {
            folder = folder.Parent;
        }
        return Path.Combine(folder.FullName, path);
    }

    // What a window manager sees and does on the test's display.
    public static string[] Windows(string command = "list", string pattern = "") => Output("/usr/bin/python3", $"\"{Built("window.py")}\" {command} \"{pattern}\"", null);

    public static string Built(string file) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);

    public static string[] Output(string file, string arguments, string folder)
    {
        // With UseShellExecute off, an empty WorkingDirectory means the current directory, which
        // is the temporary folder set by Ui.
        var process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = folder ?? "" });
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        // Output ending in a newline leaves an empty last element.
        return output.Split('\n');
    }
}

// The broker stand-in from stubs/Broker, started once on a free port with two accounts.
static class Broker
{
    public const string SignalToken = "signal-token";

    public const string ClientToken = "client-token";

    /// <summary>
    /// Holds every output line of the broker; it is appended on the event thread, so every reader
    /// locks the list itself.
    /// </summary>
    public static readonly List<string> Lines = new();

    public static readonly string Url = Start();

    static string Start()
    {
        int port = Ui.FreePort();
        Ui.Output("dotnet", $"build -v q \"{Ui.RepoFile("stubs/Broker")}\"", null);
        // timeout ends the broker after 600 seconds even if the ProcessExit handler never runs.
        var process = Process.Start(new ProcessStartInfo("timeout", $"600 dotnet \"{Ui.RepoFile("stubs/Broker/bin/Debug/net10.0/Broker.dll")}\" {port} {SignalToken}=CHF:1000 {ClientToken}=CHF:200")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
        });
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => process.Kill();
        List<string> lines = Lines;
        process.OutputDataReceived += (sender, e) =>
        {
            lock (lines)
            {
                // e.Data is null when the stream closes, which is why every reader skips null
                // lines.
                lines.Add(e.Data);
            }
        };
        process.BeginOutputReadLine();
        var clock = Stopwatch.StartNew();
        while (!Printed(line => line.Contains("listening")))
        {
            Assert.True(clock.Elapsed.TotalSeconds < 30, "the stand-in did not start");
            Thread.Sleep(100);
        }
        return $"ws://127.0.0.1:{port}/websockets/v3";
    }

    public static bool Printed(Func<string, bool> match)
    {
        lock (Lines)
        {
            return Lines.Any(line => line != null && match(line));
        }
    }

    public static string[] Requests(string connection)
    {
        lock (Lines)
        {
            // For connection "3", the line "3 {\"ping\":1}" yields {"ping":1}; the trailing space
            // keeps lines of connection "31" from matching.
            return Lines.Where(line => line != null && line.StartsWith(connection + " ")).Select(line => line.Substring(connection.Length + 1)).ToArray();
        }
    }

    // The number of the stand-in's newest connection.
    public static string Newest()
    {
        lock (Lines)
        {
            // Lines beginning with a digit carry a connection number; given lines "3 ..." and "12
            // ..." this returns "12", and "0" before any connection.
            return Lines.Where(line => line != null && char.IsDigit(line[0])).Select(line => int.Parse(line.Split(' ')[0])).DefaultIfEmpty(0).Max().ToString();
        }
    }

    // A socket of the test's own to the stand-in, for the form to send on, and the number the stand-in gives it.
    public static (WebSocket Socket, string Connection) Open()
    {
        var socket = new WebSocket(Url);
        var opened = new ManualResetEvent(false);
        socket.Opened += (sender, e) => opened.Set();
        socket.Open();
        Assert.True(opened.WaitOne(10000), "no connection to the stand-in");
        // The ping makes the broker print a line for this socket; the first number above before is
        // taken as this socket's number.
        int before = int.Parse(Newest());
        socket.Send("{\"ping\":1}");
        var clock = Stopwatch.StartNew();
        while (int.Parse(Newest()) == before)
        {
            Assert.True(clock.Elapsed.TotalSeconds < 10, "the stand-in did not answer");
            Thread.Sleep(50);
        }
        return (socket, Newest());
    }

    // Waits until the stand-in has printed at least that many requests for the connection.
    public static string[] WaitForRequests(string connection, int count)
    {
        var clock = Stopwatch.StartNew();
        while (Requests(connection).Length < count)
        {
            Assert.True(clock.Elapsed.TotalSeconds < 10, "the stand-in did not get the requests");
            Thread.Sleep(50);
        }
        // Reads again after the loop, so the result can hold more than count requests.
        return Requests(connection);
    }

}
