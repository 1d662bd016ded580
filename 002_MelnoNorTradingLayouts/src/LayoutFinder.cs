/*
 * Exposes the LayoutFinder Type object through a static read-only property.
 */
using System;
using System.Web;

namespace MelnoNor.Trading.Layouts
{
    public class LayoutFinder
    {
        private static Type type = typeof(LayoutFinder);
        public static Type Type { get { return type; } }
    }
}
