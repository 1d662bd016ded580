/*
 * Lazily loads a resource dictionary from a fixed component path in the named assembly and caches
 * it for all later callers.
 */
using System;
using System.Windows;

namespace MelnoNor.Trading.Components.WPF.PriceTicker
{
    static internal class SharedTickerResourceDictionary
    {
        static ResourceDictionary _sharedDictionary;

        internal static ResourceDictionary SharedDictionary
        {
            get
            {
                if (_sharedDictionary == null)
                {
                    try
                    {
                        // The pack-style relative URI addresses the XAML resource compiled into
                        // that assembly.
                        string packUri = string.Format("/{0};component/PriceTicker/MergedDictionary.xaml", "MelnoNor.Trading.Components.WPF");

                        Uri uri = new Uri(packUri, UriKind.Relative);
                        // Assigning Source is what loads and parses the XAML.
                        ResourceDictionary shared = new ResourceDictionary() { Source = uri };
                        _sharedDictionary = shared;
                    }
                    catch
                    {
                    }
                }
                // If loading threw, the error is swallowed and null is returned. The field stays
                // null, so the next access tries again.
                return _sharedDictionary;
            }
        }
    }
}
