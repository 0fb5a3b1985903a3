/*
 * Encrypts one file with AES under a key derived from a password. The output begins with the
 * 16-byte salt and then the IV, followed by the ciphertext, and the tests' Decrypt helper reads it
 * back in that order. The input is read in 64 KiB pieces.
 */
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace InnoLock
{
    class AES
    {
        // Writes the salt and the IV, then the file encrypted with a key derived from the password
        public static void Encrypt( string source, string destination, string password, FormLoading formLoading )
        {
            // Giving a salt size of 16 makes a new random salt on each call, so the same password
            // yields a different key for each file.
            using ( Rfc2898DeriveBytes key = new Rfc2898DeriveBytes( password, 16 ) )
            using ( Aes aes = Aes.Create() )
            using ( FileStream input = new FileStream( source, FileMode.Open, FileAccess.Read ) )
            using ( FileStream output = new FileStream( destination, FileMode.Create, FileAccess.Write ) )
            {
                // 32 bytes selects AES-256, and the key must be set before CreateEncryptor uses
                // it.
                aes.Key = key.GetBytes( 32 );
                output.Write( key.Salt, 0, key.Salt.Length );
                output.Write( aes.IV, 0, aes.IV.Length );

                // Disposing the CryptoStream writes the final padded block while output is still
                // open, because output's using encloses this one.
                using ( CryptoStream crypto = new CryptoStream( output, aes.CreateEncryptor(), CryptoStreamMode.Write ) )
                {
                    byte[] buffer = new byte[65536];
                    int read;
                    while ( ( read = input.Read( buffer, 0, buffer.Length ) ) > 0 )
                    {
                        crypto.Write( buffer, 0, read );
                        // Keep the loading window responsive
                        Application.DoEvents();
                    }
                }
            }
        }
    }
}
