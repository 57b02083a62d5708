/*
 * Starts the parameter editor by running Form1 as its main window.
 */
using System;
using System.Windows.Forms;

namespace Frm_ParamEdit
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
