using System;
using System.Reflection;
using System.Windows.Forms;
using MideTec;

namespace PriveTix
{
    /// <summary>
    /// The program's embedded web browser: a WebBrowser whose page can be zoomed. Zooming uses the
    /// optical zoom of the Windows browser control; elsewhere it does nothing.
    /// </summary>
    public class WebBrowserClass : WebBrowser
    {
        /// <summary>
        /// Set once a document is loaded, so that a zoom can be applied.
        /// </summary>
        public bool ZoomPossible { get; set; }

        /// <summary>
        /// The zoom of the page in percent.
        /// </summary>
        public int ActualZoomValue { get; set; }

        public WebBrowserClass()
        {
            ActualZoomValue = 100;
        }

        public void Zoom(int percent)
        {
            if (WebweaverConfigurationClass.osVersion == "Windows")
            {
                ZoomWindows(percent);
            }
        }

        private void ZoomWindows(int percent)
        {
            try
            {
                // IWebBrowser2.ExecWB(OLECMDID_OPTICAL_ZOOM = 63, OLECMDEXECOPT_DONTPROMPTUSER = 2, percent)
                object browser = ActiveXInstance;
                browser.GetType().InvokeMember("ExecWB", BindingFlags.InvokeMethod, null, browser, new object[] { 63, 2, percent, IntPtr.Zero });
            }
            catch (Exception)
            {
            }
        }
    }
}
