using System;
using System.Windows;

namespace nxpstest1
{
    public partial class App : Application
    {
        public static string srcFile;
        public static string destDir;

        void Application_Startup(object sender, StartupEventArgs e)
        {
            if (2 != e.Args.Length)
            {
                MessageBox.Show("invalid arguments");
                this.Shutdown(1);
                return;
            }
            srcFile = e.Args[0];
            destDir = e.Args[1];
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            this.Startup += new System.Windows.StartupEventHandler(this.Application_Startup);
            this.StartupUri = new System.Uri("Window1.xaml", System.UriKind.Relative);
        }

        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.STAThreadAttribute()]
        public static void Main()
        {
            nxpstest1.App app = new nxpstest1.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
