using System;
using System.Diagnostics;

namespace MelnoNor.Trading.Errors
{
    /// <summary>Reports the errors a class catches, named by the class and the place, to the trace log.</summary>
    public class ErrorNotifier
    {
        private readonly Type owner;

        public ErrorNotifier(Type owner) { this.owner = owner; }

        public void HandleError(string place, Exception ex)
        {
            Trace.TraceError("{0}.{1} {2}", owner.Name, place, ex);
        }
    }
}
