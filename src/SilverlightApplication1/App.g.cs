#pragma warning disable 436

namespace SilverlightApplication1 {
    
    
    /// <summary>
    /// App
    /// </summary>
    partial class App : System.Windows.Application {
        
        private bool _contentLoaded;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/SilverlightApplication1;component/App.xaml", System.UriKind.Relative));
        }
    }
}

#pragma warning restore 436
