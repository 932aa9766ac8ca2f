namespace Updater.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Updater.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string CounterSendError {
            get {
                return ResourceManager.GetString("CounterSendError", resourceCulture);
            }
        }
        
        public static string UpdateError {
            get {
                return ResourceManager.GetString("UpdateError", resourceCulture);
            }
        }
        
        public static string UpdateLoadInfo {
            get {
                return ResourceManager.GetString("UpdateLoadInfo", resourceCulture);
            }
        }
        
        public static string UpdateLoadUpdate {
            get {
                return ResourceManager.GetString("UpdateLoadUpdate", resourceCulture);
            }
        }
        
        public static string UpdateNoUpdates {
            get {
                return ResourceManager.GetString("UpdateNoUpdates", resourceCulture);
            }
        }
        
        public static string UpdateUnpackingArchive {
            get {
                return ResourceManager.GetString("UpdateUnpackingArchive", resourceCulture);
            }
        }
    }
}
