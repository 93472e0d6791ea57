using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace GALLAVAN.Tests
{
    /// <summary>
    /// Starts the program on the stand-in device (stubs/AndroidHost), as the README's start
    /// command does, on its own data folder, and drives it through the device's commands.
    /// </summary>
    public sealed class Device : IDisposable
    {
        readonly Process Process;
        public string Data { get; }
        public string Last_Screen { get; private set; } = "";

        /// <param name="time_zone">The device's time zone (TZ), where the test needs one other than this machine's.</param>
        public Device(string data = null, string server = null, string time_zone = null)
        {
            Data = data ?? Temp_Folder();
            string host = Path.Combine(AppContext.BaseDirectory, "AndroidHost.dll");
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
            start.ArgumentList.Add(host);
            start.ArgumentList.Add("--data");
            start.ArgumentList.Add(Data);
            if (server != null) { start.ArgumentList.Add("--server"); start.ArgumentList.Add(server); }
            if (time_zone != null) start.Environment["TZ"] = time_zone;
            Process = Process.Start(start);
            Process.ErrorDataReceived += (s, e) => { if (e.Data != null) Errors.AppendLine(e.Data); };
            Process.BeginErrorReadLine();
            Read_Until_Prompt();
        }

        public StringBuilder Errors { get; } = new StringBuilder();

        public static string Temp_Folder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "gallavan-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        string Read_Until_Prompt()
        {
            var text = new StringBuilder();
            var watch = Stopwatch.StartNew();
            while (true)
            {
                int c = Process.StandardOutput.Read();
                if (c < 0) break;
                text.Append((char)c);
                if (text.Length >= 2 && text[text.Length - 1] == ' ' && text[text.Length - 2] == '>' && (text.Length == 2 || text[text.Length - 3] == '\n')) { text.Length -= 2; break; }
                if (watch.Elapsed > TimeSpan.FromSeconds(90)) throw new TimeoutException(text.ToString());
            }
            return text.ToString().TrimEnd();
        }

        /// <summary>One device command; returns what the device printed.</summary>
        public string Send(string command)
        {
            Process.StandardInput.WriteLine(command);
            Process.StandardInput.Flush();
            string output = Read_Until_Prompt();
            if (command == "show") Last_Screen = output;
            return output;
        }

        public string Show() => Send("show");

        /// <summary>
        /// For an effect that arrives through a timer or another thread: repeats `wait 1` and `show`
        /// until the screen holds the text (or, with present false, no longer holds it), for up to 30 s.
        /// Returns the last screen, for the test's own assertions.
        /// </summary>
        public string Show_Until(string text, bool present = true)
        {
            var watch = Stopwatch.StartNew();
            string screen = Show();
            while (screen.Contains(text) != present && watch.Elapsed < TimeSpan.FromSeconds(30))
            {
                Send("wait 1");
                screen = Show();
            }
            return screen;
        }

        /// <summary>The number of the first element on screen whose line contains the text.</summary>
        public int Find(string text, int skip = 0)
        {
            var match = Last_Screen.Split('\n').Select(l => Regex.Match(l, @"^\s*\[(\d+)\] (.*)$")).Where(m => m.Success && m.Groups[2].Value.Contains(text)).Skip(skip).FirstOrDefault();
            Assert.True(match != null, "not on screen: " + text + "\n" + Last_Screen);
            return int.Parse(match.Groups[1].Value);
        }

        /// <summary>Shows the screen and taps the element with the text.</summary>
        public string Tap(string text, int skip = 0) { Show(); return Send("tap " + Find(text, skip)); }

        public string Type(string label_text, string words, int skip = 0) { Show(); return Send("type " + Find(label_text, skip) + " " + words); }

        public int Exit_Code()
        {
            Process.WaitForExit(30000);
            return Process.ExitCode;
        }

        public void Dispose()
        {
            try
            {
                if (!Process.HasExited) { Process.StandardInput.WriteLine("quit"); Process.WaitForExit(10000); }
                if (!Process.HasExited) Process.Kill(true);
            }
            catch (InvalidOperationException) { }
        }
    }
}
