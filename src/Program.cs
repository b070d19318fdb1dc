using System;
using System.Windows.Forms;

namespace galnerel
{
    static class Program
    {
        /// <summary>
        /// Form1 loads the text and index. When biblos has reported a critical error, the program
        /// ends without showing the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Form1 mainForm = new Form1();
            if (biblos.critical)
                return;
            Application.Run(mainForm);
        }
    }
}
