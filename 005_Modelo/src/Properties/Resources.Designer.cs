namespace draterio.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx, as the designer writes it.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("draterio.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap gif_bot_22x86
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("gif_bot_22x86"); }
        }
    }
}
