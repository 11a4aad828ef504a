/*
 * Runs the PlaylistMover form as the application's main window on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace Playlist_mover_form_end_c_sharp
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new PlaylistMover());
        }
    }
}
