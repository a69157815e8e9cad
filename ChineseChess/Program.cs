/*
 * Starts the Windows Forms message loop with a new chess form as the main window.
 */
using System;
using System.Windows.Forms;

namespace ChineseChess
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new ChessForm());
        }
    }
}
