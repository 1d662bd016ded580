using System.Globalization;
using System.Resources;
using MelnoNor.Trading.ApplicationResources;

namespace MelnoNor.Trading.Localization
{
    /// <summary>
    /// Gives the platform's strings in the current UI culture, read from the string resources of the
    /// application's resource assembly, which <see cref="ResourceFinder"/> locates.
    /// </summary>
    public class AppLocalizer
    {
        /// <summary>The name of the string resources in <see cref="ResourceFinder.Assembly"/>.</summary>
        public const string ResourceName = "MelnoNor.Trading.ApplicationResources.Strings";

        private readonly ResourceManager resources;

        public AppLocalizer(ResourceManager resources) { this.resources = resources; }

        public static AppLocalizer Default { get; } = new AppLocalizer(new ResourceManager(ResourceName, ResourceFinder.Assembly));

        /// <summary>The culture of the strings; null for the current UI culture.</summary>
        public CultureInfo Culture { get; set; }

        /// <summary>The id's string; the id's name when the resources have none, and "" for an invalid id.</summary>
        public string GetString(LocalizationId id)
        {
            if (!LocalizationIdEx.IsValid(id)) { return string.Empty; }
            string name = id.ToString();
            return resources.GetString(name, Culture) ?? name;
        }

        public string GetString(uint id) { return GetString((LocalizationId)id); }
    }
}
