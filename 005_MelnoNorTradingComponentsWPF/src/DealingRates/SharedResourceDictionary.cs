/*
 * Lazily loads the MergedDictionary.xaml resource dictionary from the
 * MelnoNor.Trading.Components.WPF assembly on first access and keeps it in a static field, so
 * later calls return that same instance. If loading throws, the exception is swallowed, the getter
 * returns null, and the next access tries again.
 */
using System;
using System.Windows;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    /// <summary>
    /// A shared resource dictionary.
    /// </summary>
    internal static class SharedResourceDictionary
    {
        /// <summary>
        /// The shared dictionary.
        /// </summary>
        private static ResourceDictionary _sharedDictionary;

        /// <summary>
        /// Gets the shared dictionary.
        /// </summary>
        /// <value>The shared dictionary.</value>
        internal static ResourceDictionary SharedDictionary
        {
            get
            {
                if (_sharedDictionary == null)
                {
                    try
                    {
                        // The relative pack form "/{assembly};component/{path}" points at a XAML
                        // resource compiled into the named assembly.
                        var uri = new Uri(string.Format("/{0};component/DealingRates/MergedDictionary.xaml",
                                          "MelnoNor.Trading.Components.WPF"), UriKind.Relative);
                        var resourceDictionary = new ResourceDictionary {Source = uri};
                        // The field is assigned only after setting Source succeeds, so a failed
                        // load leaves it null.
                        _sharedDictionary = resourceDictionary;
                    }
                    catch (Exception)
                    {
                    }
                }

                return _sharedDictionary;
            }
        }
    }
}
