/*
 * Keeps a script's messages as timestamped lines and raises Written with each one. The trade,
 * info, warning and error writers all go through the private Write, which formats the line,
 * appends it under a lock on the list and then raises the event outside that lock.
 */
using System;
using System.Collections.Generic;
using MelnoNor.Algo.API.Internals;

namespace MelnoNor.Algo
{
    /// <summary>The messages of a script: kept, and raised (on the script's thread) for the window that shows them.</summary>
    public class MessageLog : IAlgoMessageWriter
    {
        private readonly List<string> messages = new List<string>();

        public event Action<LogMessageType, string> Written;

        /// <summary>
        /// Copies the list while holding its lock, so the caller's list does not change as later
        /// lines arrive.
        /// </summary>
        public IList<string> Messages { get { lock (messages) { return messages.ToArray(); } } }

        public void WriteTrade(string tradeMessage) { Write(LogMessageType.Trading, tradeMessage); }

        public void WriteInfo(string message) { Write(LogMessageType.Info, message); }

        public void WriteWarning(string message) { Write(LogMessageType.Warning, message); }

        public void WriteError(string message, Exception ex)
        {
            Write(LogMessageType.Error, ex == null ? message : message + ": " + ex.GetBaseException().GetType().Name + ": " + ex.GetBaseException().Message);
        }

        private void Write(LogMessageType type, string message)
        {
            string line = DateTime.Now.ToString("HH:mm:ss") + " " + type + " " + message;
            lock (messages) { messages.Add(line); }
            Written?.Invoke(type, line);
        }
    }
}
