namespace VALLAREX.Windows.Properties {
    using System;
    
    /// <summary>
    ///   Strongly typed access to the images of Resources.resx.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("VALLAREX.Windows.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Image of the calculator's "F6 = Riporta Valore" button.
        /// </summary>
        internal static global::System.Drawing.Bitmap element_next {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("element_next", resourceCulture)));
            }
        }
    }
}
