// Stands in for the phone platform: the console is the phone's screen and keyboard. This file records what
// the app and the device stand-ins print, notes when the app is reading a typed line, and counts HTTP
// requests in flight (so the phone can tell when the app has gone idle).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace PhoneStandIn
{
    /// <summary>Console.Out while the phone runs: records everything written, and echoes it if asked to.</summary>
    internal sealed class ConsoleTap : TextWriter
    {
        private readonly object gate = new object();
        private readonly StringBuilder record = new StringBuilder();
        public TextWriter Echo;

        public override Encoding Encoding => Encoding.UTF8;

        public override void Write(char value)
        {
            lock (gate)
            {
                if (value != '\r') record.Append(value);
                Echo?.Write(value);
            }
        }

        public override void Write(string value)
        {
            if (value == null) return;
            lock (gate)
            {
                record.Append(value.Replace("\r\n", "\n"));
                Echo?.Write(value);
            }
        }

        public override void WriteLine(string value) { Write((value ?? "") + "\n"); }
        public override void WriteLine() { Write("\n"); }
        public override void Flush() { lock (gate) { Echo?.Flush(); } }

        /// <summary>Everything recorded since the last call.</summary>
        public string Take()
        {
            lock (gate)
            {
                string text = record.ToString();
                record.Clear();
                return text;
            }
        }
    }

    /// <summary>Console.In while the phone runs: the same lines, but the phone knows while someone waits for one
    /// (a picker asking for a path), so it does not call the app idle meanwhile.</summary>
    internal sealed class ConsoleFeed : TextReader
    {
        private readonly TextReader inner;
        private readonly Action touched;
        private int reading;

        public ConsoleFeed(TextReader inner, Action touched)
        {
            this.inner = inner;
            this.touched = touched;
        }

        public bool IsReading => Volatile.Read(ref reading) > 0;

        private T Track<T>(Func<T> read)
        {
            Interlocked.Increment(ref reading);
            try { return read(); }
            finally
            {
                Interlocked.Decrement(ref reading);
                touched();
            }
        }

        public override string ReadLine() { return Track(() => inner.ReadLine()); }
        public override int Read() { return Track(() => inner.Read()); }
        public override int Read(char[] buffer, int index, int count) { return Track(() => inner.Read(buffer, index, count)); }
        public override string ReadToEnd() { return Track(() => inner.ReadToEnd()); }
        public override int Peek() { return inner.Peek(); }
    }

    /// <summary>Counts the HttpClient requests in flight, from the "HttpHandlerDiagnosticListener" Start/Stop events.</summary>
    internal sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>, IDisposable
    {
        private readonly List<IDisposable> subscriptions = new List<IDisposable>();
        private readonly Action touched;
        private int inFlight;

        public HttpWatch(Action touched)
        {
            this.touched = touched;
            subscriptions.Add(DiagnosticListener.AllListeners.Subscribe(this));
        }

        public int InFlight => Volatile.Read(ref inFlight);

        void IObserver<DiagnosticListener>.OnNext(DiagnosticListener listener)
        {
            if (listener.Name != "HttpHandlerDiagnosticListener") return;
            lock (subscriptions) { subscriptions.Add(listener.Subscribe(this, (name, a, b) => true)); }
        }

        void IObserver<KeyValuePair<string, object>>.OnNext(KeyValuePair<string, object> e)
        {
            if (e.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref inFlight);
            else if (e.Key == "System.Net.Http.HttpRequestOut.Stop") Interlocked.Decrement(ref inFlight);
            else return;
            touched();
        }

        public void OnCompleted() { }
        public void OnError(Exception error) { }

        public void Dispose()
        {
            lock (subscriptions)
            {
                foreach (var s in subscriptions) s.Dispose();
                subscriptions.Clear();
            }
        }
    }
}
