/*
 * Declares the WPF application class, whose constructor adds no startup logic.
 */
using System.Windows;

namespace TTFileConverter {
    
    /// <summary>
    /// App
    /// </summary>
    public partial class App : Application {
        
        public App() {
        }
    }
}
