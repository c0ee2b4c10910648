/*
 * Runs the message loop with Main as the application's main form.
 */
using System.Windows.Forms;

namespace winmo_hyves
{
    static class Program
    {
        static void Main()
        {
            Application.Run(new Main());
        }
    }
}
