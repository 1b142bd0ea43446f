namespace _680xAssembler.Properties
{
    /// <summary>
    /// Typed access to Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("_680xAssembler.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static byte[] CursorHand
        {
            get { return (byte[])ResourceManager.GetObject("CursorHand"); }
        }

        internal static byte[] Splsh16_bmp
        {
            get { return (byte[])ResourceManager.GetObject("Splsh16_bmp"); }
        }

        internal static byte[] VisualStudio2010Logo_bmp
        {
            get { return (byte[])ResourceManager.GetObject("VisualStudio2010Logo_bmp"); }
        }
    }
}
