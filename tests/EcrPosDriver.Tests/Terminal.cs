using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.dramemex.EcrPosDriver;

namespace EcrPosDriver.Tests
{
    /// <summary>The terminal stand-in from stubs/PosTerminal, started on a free localhost port.</summary>
    public sealed class Terminal : IDisposable
    {
        private readonly Process _process;
        private readonly StringWriter _output = new StringWriter();

        public Terminal()
            : this(new string[0])
        {
        }

        internal Terminal(params string[] options)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _process = Start("--port " + Port + " " + string.Join(" ", options), _output);
            var end = DateTime.Now.AddSeconds(20);
            while (!_output.ToString().Contains("PosTerminal on") && DateTime.Now < end)
                Thread.Sleep(50);
        }

        public int Port { get; }

        /// <summary>What the terminal printed: "<- " lines it received, "-> " lines it sent.</summary>
        public string Output => _output.ToString();

        public static Process Start(string arguments, StringWriter output)
        {
            // The path climbs five levels from the test output folder to the stub's Debug build.
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/PosTerminal/bin/Debug/net48/PosTerminal.exe");
            var process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.GetFullPath(exe) + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Output lines arrive on a background thread; the lock keeps writes from overlapping.
            // At end of stream e.Data is null, which writes an empty line.
            process.OutputDataReceived += (s, e) =>
            {
                lock (output)
                    output.WriteLine(e.Data);
            };
            // Without this call OutputDataReceived is never raised.
            process.BeginOutputReadLine();
            return process;
        }

        public void Dispose()
        {
            if (!_process.HasExited)
                _process.Kill();
            _process.Dispose();
        }
    }

    /// <summary>Collects a driver's events; an optional reaction runs on the driver's worker thread.</summary>
    public sealed class Events : IEcrPosEventListener
    {
        private readonly BlockingCollection<EcrPosEvent> _events = new BlockingCollection<EcrPosEvent>();

        public Action<EcrPosEvent> React { get; set; }

        public void eventReceived(EcrPosEvent ecrPosEvent)
        {
            // React runs before the event is queued, so a reaction has finished by the time Until
            // can return that event.
            React?.Invoke(ecrPosEvent);
            _events.Add(ecrPosEvent);
        }

        /// <summary>Events up to and including the first of the given type (that fits).</summary>
        public EcrPosEvent[] Until(EcrPosEventType type, Func<EcrPosEvent, bool> fits = null, int seconds = 20)
        {
            var seen = new System.Collections.Generic.List<EcrPosEvent>();
            var end = DateTime.Now.AddSeconds(seconds);
            // Each take waits only for the time left; Math.Max turns an overdue deadline into a
            // zero wait instead of a negative one. Every event taken is removed from the queue,
            // even one that does not match.
            while (_events.TryTake(out var next, Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds)))
            {
                seen.Add(next);
                if (next.getEventType() == type && (fits == null || fits(next)))
                    return seen.ToArray();
            }
            // The message lists the types of every event consumed, which makes a wrong sequence
            // visible.
            throw new TimeoutException("no " + type + " among " + string.Join(", ", seen.Select(e => e.getEventType().name())));
        }
    }
}
