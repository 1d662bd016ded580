// Stand-in for DevExpress.Skins and DevExpress.LookAndFeel (WinForms skins): the called members only.
// A skin is a named table of colours; the look-and-feel names the active skin and tells when it changes.
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.LookAndFeel;

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        private string skinName = "Classic";

        public event EventHandler StyleChanged;

        public string SkinName
        {
            get { return skinName; }
            set { SetSkinStyle(value); }
        }

        public void SetSkinStyle(string name)
        {
            if (string.Equals(skinName, name, StringComparison.Ordinal)) { return; }
            skinName = name;
            StyleChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace DevExpress.Skins
{
    public static class SkinManager
    {
        /// <summary>
        /// Empty in this stub; in DevExpress it turns on skin painting of form title bars and
        /// borders.
        /// </summary>
        public static void EnableFormSkins() { }
    }

    public class SkinColors
    {
        private readonly Dictionary<string, Color> colors;

        internal SkinColors(Dictionary<string, Color> colors) { this.colors = colors; }

        public Color this[string name]
        {
            get { Color c; return colors.TryGetValue(name, out c) ? c : Color.Empty; }
        }
    }

    public class SkinElementColor
    {
        public Color BackColor { get; internal set; }
    }

    public class SkinElement
    {
        public SkinElementColor Color { get; } = new SkinElementColor();
    }

    public class Skin
    {
        private readonly Dictionary<string, SkinElement> elements = new Dictionary<string, SkinElement>();

        internal Skin(string name, Color control, Color controlText, Color highlight)
        {
            Name = name;
            Colors = new SkinColors(new Dictionary<string, Color>
            {
                { "Control", control }, { "ControlText", controlText }, { "Highlight", highlight }
            });
            var panel = new SkinElement();
            panel.Color.BackColor = control;
            elements[CommonSkins.SkinGroupPanel] = panel;
        }

        public string Name { get; }
        public SkinColors Colors { get; }

        public SkinElement this[string elementName]
        {
            get { SkinElement e; return elements.TryGetValue(elementName, out e) ? e : new SkinElement(); }
        }
    }

    public static class CommonSkins
    {
        public const string SkinGroupPanel = "GroupPanel";

        /// <summary>
        /// This stub holds only these five fixed skins, each with three named colours and one panel
        /// element, whereas DevExpress supplies skins with full colour and element tables.
        /// </summary>
        private static readonly Dictionary<string, Skin> skins = new Dictionary<string, Skin>(StringComparer.OrdinalIgnoreCase)
        {
            { "Classic", new Skin("Classic", SystemColors.Control, SystemColors.ControlText, SystemColors.Highlight) },
            { "Blue", new Skin("Blue", Color.FromArgb(214, 227, 242), Color.FromArgb(21, 66, 139), Color.FromArgb(51, 153, 255)) },
            { "Light", new Skin("Light", Color.FromArgb(243, 243, 243), Color.FromArgb(38, 38, 38), Color.FromArgb(0, 114, 198)) },
            { "Dark", new Skin("Dark", Color.FromArgb(45, 45, 48), Color.FromArgb(241, 241, 241), Color.FromArgb(0, 122, 204)) },
            { "Black", new Skin("Black", Color.FromArgb(20, 20, 20), Color.FromArgb(230, 230, 230), Color.FromArgb(255, 165, 0)) },
        };

        public static Skin GetSkin(UserLookAndFeel lookAndFeel)
        {
            Skin skin;
            return skins.TryGetValue(lookAndFeel.SkinName ?? "", out skin) ? skin : skins["Classic"];
        }
    }
}
