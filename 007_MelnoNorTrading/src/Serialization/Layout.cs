using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.Layouts;

namespace MelnoNor.Trading.Serialization
{
    /// <summary>A component open in a layout and its saved state.</summary>
    [Serializable]
    public class LayoutItem
    {
        public LayoutItem(TradingComponent component, ComponentSerializationInfo info)
        {
            Component = component;
            Info = info;
        }

        public TradingComponent Component { get; }
        public ComponentSerializationInfo Info { get; }
    }

    /// <summary>
    /// The layout of the platform: the components open and their serialization info, saved when the
    /// program closes and restored when it starts. Without a saved layout the default layout applies,
    /// the resource Default.layout beside <see cref="LayoutFinder"/>.
    /// </summary>
    public static class Layout
    {
        public const string DefaultLayoutName = "Default.layout";

        /// <summary>The user's layout file.</summary>
        public static string UserLayoutPath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    Settings.ApplicationConfiguration.ApplicationTitle ?? "MelnoNor", "Layout.layout");
            }
        }

        public static void Save(string path, LayoutItem[] items)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            using (var stream = File.Create(path)) { new BinaryFormatter().Serialize(stream, items); }
        }

        public static LayoutItem[] Load(Stream stream)
        {
            return (LayoutItem[])new BinaryFormatter().Deserialize(stream);
        }

        /// <summary>The layout saved at the path, else the default layout, else none.</summary>
        public static LayoutItem[] Load(string path)
        {
            if (File.Exists(path))
            {
                using (var stream = File.OpenRead(path)) { return Load(stream); }
            }
            using (var stream = LayoutFinder.Type.Assembly.GetManifestResourceStream(LayoutFinder.Type, DefaultLayoutName))
            {
                return stream == null ? new LayoutItem[0] : Load(stream);
            }
        }
    }
}
