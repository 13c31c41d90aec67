namespace SQLNotify.App.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to Properties/Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("SQLNotify.App.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap analysis => (Bitmap)ResourceManager.GetObject("analysis", Culture);

        internal static Bitmap delete_button => (Bitmap)ResourceManager.GetObject("delete_button", Culture);

        internal static Bitmap save => (Bitmap)ResourceManager.GetObject("save", Culture);

        internal static Bitmap export => (Bitmap)ResourceManager.GetObject("export", Culture);
    }
}
