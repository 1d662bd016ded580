namespace MelbeLor.Properties
{
    /// <summary>
    /// A strongly-typed resource class for looking up the program's images.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("MelbeLor.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Icon ApplicationIcon
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("ApplicationIcon"); }
        }

        internal static global::System.Drawing.Bitmap Company_Logo_Big
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Company_Logo_Big"); }
        }
    }
}
