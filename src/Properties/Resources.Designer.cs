namespace SyreDex.Properties
{
    /// <summary>
    /// Strongly typed access to the images in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("SyreDex.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap update_arrow
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("update_arrow"); }
        }

        internal static global::System.Drawing.Bitmap layout_tile
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("layout_tile"); }
        }
    }
}
