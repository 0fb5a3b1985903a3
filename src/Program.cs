/*
 * With two arguments, Main locks the drive named by the first and uses the second as the password,
 * behind a status window, and shows any exception in a message box. With any other count it opens
 * the purchase dialog.
 */
using System;
using System.Windows.Forms;

namespace InnoLock
{
    static class Program
    {
        [STAThread]
        static void Main( string[] args )
        {
            if ( args.Length == 2 )
            {
                // InnoLock.exe E:\ secret: lock the drive E:\ with the password "secret"
                FormLoading formLoading = new FormLoading();
                formLoading.Show();

                try
                {
                    USB.LockUsbKey( args[0], args[1], formLoading );
                }
                catch ( Exception ex )
                {
                    MessageBox.Show( ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand );
                }

                // This is reached both after success and after a reported failure.
                formLoading.Close();
            }
            else
            {
                Application.Run( new FormPurchase() );
            }
        }
    }
}
