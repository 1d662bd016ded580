using System.Drawing;

namespace MelnoNor.Trading.Data
{
    public static class ColorExtensions
    {
        /// <summary>True for a colour that was never set or is fully transparent.</summary>
        public static bool IsColorEmpty(this Color color)
        {
            return color.IsEmpty || color.A == 0;
        }
    }
}
