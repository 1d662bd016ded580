using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using MelnoNor.Trading.Components.Common;
using MelnoNor.Trading.Templates;

namespace MelnoNor.Trading.Components.Templates
{
    /// <summary>Keeps the saved data templates as files in a folder, one folder per template type.</summary>
    public class DataTemplatesManager
    {
        public DataTemplatesManager(string folder) { Folder = folder; }

        public string Folder { get; }

        private string PathOf(DataTemplateType type, string name)
        {
            return Path.Combine(Folder, type.ToString(), name + ".template");
        }

        public void Save(DataTemplate template)
        {
            string path = PathOf(template.TemplateType, template.TemplateName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var stream = File.Create(path)) { new BinaryFormatter().Serialize(stream, template); }
        }

        /// <summary>The saved template, or null when there is none of the name.</summary>
        public DataTemplate Load(DataTemplateType type, string name)
        {
            string path = PathOf(type, name);
            if (!File.Exists(path)) { return null; }
            using (var stream = File.OpenRead(path)) { return (DataTemplate)new BinaryFormatter().Deserialize(stream); }
        }

        public IEnumerable<string> GetTemplateNames(DataTemplateType type)
        {
            string folder = Path.Combine(Folder, type.ToString());
            return Directory.Exists(folder)
                ? Directory.GetFiles(folder, "*.template").Select(Path.GetFileNameWithoutExtension)
                : Enumerable.Empty<string>();
        }
    }

    /// <summary>Saves a component's current data as a named template through the manager.</summary>
    public abstract class DataTemplatesController
    {
        private readonly DataTemplatesManager manager;

        protected DataTemplatesController(DataTemplatesManager manager, TradingUserControl control)
        {
            this.manager = manager;
            Control = control;
        }

        public TradingUserControl Control { get; }

        /// <summary>A new, empty template of the component's type.</summary>
        protected abstract DataTemplate CreateDataTemplateInfo(string templateName);

        /// <summary>Fills the template with the component's current data.</summary>
        protected virtual DataTemplate GetCurrentDataTemplateInfo(DataTemplate templateInfo)
        {
            return templateInfo;
        }

        public DataTemplate SaveTemplate(string templateName)
        {
            DataTemplate template = GetCurrentDataTemplateInfo(CreateDataTemplateInfo(templateName));
            manager.Save(template);
            return template;
        }
    }
}
