#pragma warning disable 1591

namespace Quanotia.Mobile.Installer.App.Droid {
    
    
    public partial class Resource {
        
        public partial class Style {
            
            static Style() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
    }
}
#pragma warning restore 1591
