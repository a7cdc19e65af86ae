using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser; // Required for HtmlPage

namespace AnimationTemplate
{
    public partial class App : Application
    {

        public App()
        {
            // Handlers are attached before InitializeComponent so they are in place before any
            // startup work runs.
            this.Startup += this.OnStartup;
            this.Exit += this.OnExit;
            this.UnhandledException += this.Application_UnhandledException;

            this.InitializeComponent();
        }

        private void OnStartup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new Page();
        }

        private void OnExit(object sender, EventArgs e)
        {
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception to
            // the hosting page.
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                // NOTE: This will allow the application to continue running after an exception has been thrown
                // but not handled.
                e.Handled = true;
                // Deferred through the dispatcher so the page script is called after the exception
                // handler has returned.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }
        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + "\n" + e.ExceptionObject.StackTrace;
                // Backslashes are escaped first; escaping quotes first would have their added
                // backslashes doubled again. Line breaks become \n so the text stays inside one
                // script string literal.
                errorMsg = errorMsg.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");

                // Throwing inside the page script makes the message show up as a script error in
                // the browser.
                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
    
}
