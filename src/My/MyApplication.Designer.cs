namespace bin2pal.My
{
    // Application class defintion.
    // This class controls application events & object creation.
    internal class MyApplication : Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase
    {
        /// <summary>
        /// Application entry point
        /// </summary>
        [System.STAThread]
        internal static void Main(string[] Args)
        {
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(UseCompatibleTextRendering);
            MyProject.Application.Run(Args);
        }

        /// <summary>
        /// Creates application
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public MyApplication()
            // Sets the Authentication Mode. Windows as default.
            : base(Microsoft.VisualBasic.ApplicationServices.AuthenticationMode.Windows)
        {
            this.IsSingleInstance = false;
            // Set this property to true to have all display forms use
            // the visual styles available in the operating system.
            this.EnableVisualStyles = true;
            // Set the save my application settings property to true.
            this.SaveMySettingsOnExit = true;
            // Set shutdonw style to main form closes
            this.ShutdownStyle = Microsoft.VisualBasic.ApplicationServices.ShutdownMode.AfterMainFormCloses;
        }

        /// <summary>
        /// Overrides WindowsFormsApplicationBase method for creates main form
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        protected override void OnCreateMainForm()
        {
            this.MainForm = MyProject.Forms.Form1;
        }
    }
}
