namespace MXWatcher.Properties {
    
    /// <summary>
    /// The logos of the main window, from Resources.resx.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("MXWatcher.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Bitmap RaldarenLogo3 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("RaldarenLogo3"))); }
        }
        
        internal static global::System.Drawing.Bitmap NORVEVOLogo {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("NORVEVOLogo"))); }
        }
        
        internal static global::System.Drawing.Bitmap ZALREFENLogo {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ZALREFENLogo"))); }
        }
        
        internal static global::System.Drawing.Bitmap LANVELIOLogo {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("LANVELIOLogo"))); }
        }
        
        internal static global::System.Drawing.Bitmap Zenvovik_V1 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Zenvovik_V1"))); }
        }
        
        internal static global::System.Drawing.Bitmap Minerex_32_Red {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Minerex_32_Red"))); }
        }
    }
}
