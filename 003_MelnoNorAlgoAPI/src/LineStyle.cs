namespace MelnoNor.Algo.API
{
    /// <summary>
    /// Specifies what kind of line style to be applied to the plotted series.
    /// </summary>
    public enum LineStyle
    {
        /// <summary>
        /// plotted series line style is Solid.
        /// </summary>
        Solid,

        /// <summary>
        /// plotted series line style is Dash.
        /// </summary>
        Dash,

        /// <summary>
        /// plotted series line style is Dot.
        /// </summary>
        Dot,

        /// <summary>
        /// plotted series line style is DashDot.
        /// </summary>
        DashDot,

        /// <summary>
        /// plotted series line style is DashDotDot.
        /// </summary>
        DashDotDot,

        /// <summary>
        /// Same as Dot.
        /// </summary>
        Dotted = Dot
    }
}
