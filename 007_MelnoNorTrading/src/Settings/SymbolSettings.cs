using System.Collections.Generic;
using System.Drawing;

namespace MelnoNor.Trading.Settings
{
    /// <summary>A trading session of a symbol, shown in its colour.</summary>
    public class SessionSetting
    {
        public string Name { get; set; }
        public Color Color { get; set; }
    }

    /// <summary>The order limits and margin of a symbol for an account group.</summary>
    public class SymbolSetting
    {
        public double MinOrderQuantity { get; set; }
        public double MaxOrderQuantity { get; set; }
        public double OrderQuantityStep { get; set; }
        /// <summary>The margin needed per unit.</summary>
        public double InitialMargin { get; set; }
    }

    /// <summary>An account group: the symbols it trades, each with its settings.</summary>
    public class Group
    {
        private readonly Dictionary<int, SymbolSetting> settings = new Dictionary<int, SymbolSetting>();

        public string Name { get; set; }

        public void SetGroupSettings(int symbolId, SymbolSetting setting) { settings[symbolId] = setting; }

        public bool Contains(int symbolId) { return settings.ContainsKey(symbolId); }

        /// <summary>The settings of the symbol; throws when the group doesn't trade it.</summary>
        public SymbolSetting GetGroupSettings(int symbolId) { return settings[symbolId]; }

        /// <summary>The settings of the symbol, or null when the group doesn't trade it.</summary>
        public SymbolSetting TryGetGroupSettings(int symbolId)
        {
            SymbolSetting s;
            return settings.TryGetValue(symbolId, out s) ? s : null;
        }
    }
}
