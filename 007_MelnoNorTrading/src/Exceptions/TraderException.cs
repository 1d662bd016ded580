using System;
using MelnoNor.Trading.Localization;

namespace MelnoNor.Trading.Exceptions
{
    /// <summary>A refusal shown to the trader, in the localized string of its id.</summary>
    public class TraderException : Exception
    {
        public TraderException(LocalizationId id) : base(AppLocalizer.Default.GetString(id)) { Id = id; }

        public TraderException(string message) : base(message) { }

        public LocalizationId Id { get; }
    }
}
