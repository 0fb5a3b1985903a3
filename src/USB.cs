using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace InnoLock
{
    class USB
    {
        public static void LockUsbKey( string drive, string password, FormLoading formLoading )
        {
            // The drive path must end with a separator (a backslash on Windows), since names are appended directly.
            if ( !Directory.Exists( drive + "innolock_data" ) ) Directory.CreateDirectory( drive + "innolock_data" );
            List<string> lstUsbEntries;

            try
            {
                lstUsbEntries = GetFilesRecursive( drive, drive, password, formLoading );
            }
            catch ( Exception ex )
            {
                throw new Exception( ex.Message );
            }

            // The launcher is copied only after every file is encrypted, so a failed run installs
            // no autorun.
            File.Copy( Global.AppDataPath + "\\bin\\InnoLock USB Standalone.exe", drive + "Autorun.exe", true );

            using ( FileStream fs = new FileStream( drive + "autorun.inf", FileMode.Create, FileAccess.Write ) )
            using ( StreamWriter sw = new StreamWriter( fs ) )
            {
                sw.WriteLine( "[autorun]" );
                sw.WriteLine( "open=Autorun.exe" );
                sw.WriteLine( "action=Run InnoLock USB" );
            }

            File.SetAttributes( drive + "autorun.inf", FileAttributes.Hidden );
        }

        public static long GetDriveSize( string path )
        {
            long total = 0;
            foreach ( string filename in Directory.GetFiles( path ) )
                total += (new FileInfo( filename ).Length);

            foreach ( string directory in Directory.GetDirectories( path ) )
                total += GetDriveSize( directory + Path.DirectorySeparatorChar );

            return total;
        }

        public static List<string> GetFilesRecursive( string path, string drive, string password, FormLoading formLoading )
        {
            List<string> lstUsbEntries = new List<string>();
            string dir_innolock_data = drive + "innolock_data" + Path.DirectorySeparatorChar;

            foreach ( string s in Directory.GetFiles( path ) )
            {
                // File is any file except the pendrive's autorun
                if ( s != ( drive + "autorun.inf" ) )
                {
                    // Read-only files stay in place unencrypted and are not listed.
                    bool isReadOnly = ( File.GetAttributes( s ) & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly;

                    // Check if file is ReadOnly and skip if so
                    if ( !isReadOnly )
                    {
                        // Encrypt file and replace with InnoLock format
                        formLoading.StatusText = "Encrypting file...";
                        formLoading.StatusTextEx = s.Substring( s.LastIndexOf( Path.DirectorySeparatorChar ) + 1 );
                        // The drive is expected as a three-character root such as "E:\", so
                        // Substring(3) gives the path relative to the drive, e.g. "E:\docs\a.txt"
                        // becomes "docs\a.txt.innolock" under innolock_data.
                        AES.Encrypt( s, dir_innolock_data + s.Substring( 3 ) + ".innolock", password, formLoading );
                        // The original is removed only after Encrypt returns, so an exception
                        // there leaves the plain file in place.
                        File.Delete( s );

                        lstUsbEntries.Add( s );
                    }
                }
            }
            foreach ( string s in Directory.GetDirectories( path ) )
            {
                // Directory is any directory except the innolock data directory
                if ( s != ( drive + "innolock_data" ) )
                {
                    bool isReadOnly = ( File.GetAttributes( s ) & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly;
                    
                    // Check if folder is ReadOnly and skip if so
                    if ( !isReadOnly )
                    {
                        // Create a duplicate directory structure in the innolock data folder
                        Directory.CreateDirectory( dir_innolock_data + s.Substring( 3 ) );

                        lstUsbEntries.AddRange( GetFilesRecursive( s, drive, password, formLoading ) );

                        try
                        {
                            // The folder is removed only once its files have been encrypted and it is
                            // empty; read-only files or folders left inside make this fail, and the error
                            // is ignored.
                            Directory.Delete( s );
                        }
                        catch { }
                    }
                }
            }

            return lstUsbEntries;
        }
    }
}
