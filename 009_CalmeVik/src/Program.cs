using System;
using System.Windows.Forms;

namespace CalmeVik
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点: 托盘窗体 Sevice
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The program ends when the Sevice form closes.
            Application.Run(new Sevice());
        }
    }
}
