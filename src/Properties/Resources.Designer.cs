namespace Keysight.ObtQuickTest.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Keysight.ObtQuickTest.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Bitmap copy {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("copy")));
            }
        }
        
        internal static global::System.Drawing.Bitmap FileOpen {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("FileOpen")));
            }
        }
        
        internal static global::System.Drawing.Bitmap Refresh {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Refresh")));
            }
        }
    }
}
