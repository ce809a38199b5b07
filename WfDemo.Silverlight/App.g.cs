// Written by hand in the form of the code that Silverlight's build generates from App.xaml.
namespace WfDemo.Silverlight {
    
    
    public partial class App : System.Windows.Application {
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/WfDemo.Silverlight;component/App.xaml", System.UriKind.Relative));
        }
    }
}
