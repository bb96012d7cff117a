namespace RadiusDemo.Properties {
    /// <summary>
    ///   A strongly-typed resource class for the images in Resources.resx.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = new global::System.Resources.ResourceManager("RadiusDemo.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Bitmap greenball {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("greenball")));
            }
        }
    }
}
