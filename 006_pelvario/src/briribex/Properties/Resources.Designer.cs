namespace briribex.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("briribex.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.IO.UnmanagedMemoryStream reload_1911 {
            get {
                return ResourceManager.GetStream("reload_1911", resourceCulture);
            }
        }
        
        internal static System.IO.UnmanagedMemoryStream cash_register_purchase {
            get {
                return ResourceManager.GetStream("cash_register_purchase", resourceCulture);
            }
        }
        
        internal static System.IO.UnmanagedMemoryStream powerup {
            get {
                return ResourceManager.GetStream("powerup", resourceCulture);
            }
        }
        
        internal static System.IO.UnmanagedMemoryStream bell_counter {
            get {
                return ResourceManager.GetStream("bell_counter", resourceCulture);
            }
        }
        
        internal static System.IO.UnmanagedMemoryStream whistle {
            get {
                return ResourceManager.GetStream("whistle", resourceCulture);
            }
        }
        
        internal static System.IO.UnmanagedMemoryStream game_sound_correct {
            get {
                return ResourceManager.GetStream("game_sound_correct", resourceCulture);
            }
        }
        
        internal static System.IO.UnmanagedMemoryStream game_sound_wrong {
            get {
                return ResourceManager.GetStream("game_sound_wrong", resourceCulture);
            }
        }
        
        internal static System.IO.UnmanagedMemoryStream game_over_arcade {
            get {
                return ResourceManager.GetStream("game_over_arcade", resourceCulture);
            }
        }
        
        internal static byte[] Grab {
            get {
                object obj = ResourceManager.GetObject("Grab", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Grabbing {
            get {
                object obj = ResourceManager.GetObject("Grabbing", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
