namespace Pelralix.PridaNia.Global.DFT
{
    public partial class WebServiceRequest
    {
        /// <summary>
        /// The shared client the main window's scrip list request is sent through (MainWindow.GetLoadScripList);
        /// each send keeps its own state, so one instance serves every caller.
        /// </summary>
        public static WebServiceRequest Instance { get; } = new WebServiceRequest();
    }
}
