/*
 * Runs the game in a using block so it is disposed after Run returns, and shows any exception
 * escaping the game in a Windows Forms message box instead of leaving it unhandled.
 */
using System;
using System.Windows.Forms;

namespace Transformer
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        public static void Main()
        {
            try
            {
                using (Transformer game = new Transformer())
                {
                    game.Run();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Exception" + ex.ToString());
            }
        }
    }
}
