/*
 * Tests USB locking on a fresh temporary folder for each test, made the current directory so that
 * the relative root "ud/" points into it. The launcher is placed under the data folder's bin, and
 * the tests expect its exact bytes on the drive as Autorun.exe. Decrypt reverses AES.Encrypt's
 * layout.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

// Forms are made on one thread at a time: Mono's drawing library crashes when two threads make them at once
[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace InnoLock.Tests
{
    public class USBTests
    {
        // A drive is a folder here: its root is passed as "ud/", three characters ending in a separator
        private const string Drive = "ud/";
        private static readonly string Launcher = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "InnoLock USB Standalone.exe" );

        public USBTests()
        {
            string dir = Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() );
            Directory.CreateDirectory( Path.Combine( dir, "ud", "docs", "deep" ) );
            // The current directory is process-wide, so this relies on tests not running in
            // parallel.
            Directory.SetCurrentDirectory( dir );
            Directory.CreateDirectory( Path.Combine( Global.AppDataPath, "bin" ) );
            File.Copy( Launcher, Path.Combine( Global.AppDataPath, "bin", "InnoLock USB Standalone.exe" ), true );
        }

        private static string Decrypt( string file, string password )
        {
            byte[] data = File.ReadAllBytes( file );
            // The first 16 bytes are the salt Encrypt wrote, and with the same password they give
            // the same key.
            using ( Rfc2898DeriveBytes key = new Rfc2898DeriveBytes( password, data.Take( 16 ).ToArray() ) )
            using ( Aes aes = Aes.Create() )
            {
                aes.Key = key.GetBytes( 32 );
                // Bytes 16 to 31 hold the 16-byte IV.
                aes.IV = data.Skip( 16 ).Take( 16 ).ToArray();
                // Ciphertext starts at offset 32, and TransformFinalBlock strips the padding. For
                // example, "alpha" (5 bytes) pads to one 16-byte block, so its file is 48 bytes.
                return Encoding.UTF8.GetString( aes.CreateDecryptor().TransformFinalBlock( data, 32, data.Length - 32 ) );
            }
        }

        [Fact]
        public void LockUsbKeyEncryptsEveryFileAndInstallsTheAutorun()
        {
            File.WriteAllText( "ud/a.txt", "alpha" );
            File.WriteAllText( "ud/docs/b.txt", "beta" );
            // 100000 bytes needs two reads of AES.Encrypt's 65536-byte buffer.
            File.WriteAllText( "ud/docs/deep/c.txt", new string( 'c', 100000 ) );
            File.WriteAllText( "ud/ro.txt", "read-only" );
            // The read-only file and folder are expected to stay as plain files in place.
            File.SetAttributes( "ud/ro.txt", FileAttributes.ReadOnly );
            Directory.CreateDirectory( "ud/keep/ro" );
            File.WriteAllText( "ud/keep/ro/d.txt", "delta" );
            File.SetAttributes( "ud/keep/ro", FileAttributes.ReadOnly );
            FormLoading formLoading = new FormLoading();

            USB.LockUsbKey( Drive, "secret", formLoading );

            Assert.Equal( "alpha", Decrypt( "ud/innolock_data/a.txt.innolock", "secret" ) );
            Assert.Equal( "beta", Decrypt( "ud/innolock_data/docs/b.txt.innolock", "secret" ) );
            Assert.Equal( new string( 'c', 100000 ), Decrypt( "ud/innolock_data/docs/deep/c.txt.innolock", "secret" ) );
            Assert.False( File.Exists( "ud/a.txt" ) );
            Assert.False( Directory.Exists( "ud/docs" ) );
            Assert.Equal( "read-only", File.ReadAllText( "ud/ro.txt" ) );
            Assert.False( File.Exists( "ud/innolock_data/ro.txt.innolock" ) );
            Assert.Equal( "delta", File.ReadAllText( "ud/keep/ro/d.txt" ) );
            Assert.Equal( File.ReadAllBytes( Launcher ), File.ReadAllBytes( "ud/Autorun.exe" ) );
            Assert.Equal( new[] { "[autorun]", "open=Autorun.exe", "action=Run InnoLock USB" }, File.ReadAllLines( "ud/autorun.inf" ) );
            Assert.Equal( "Encrypting file...", formLoading.StatusText );
            // The final status is expected to name c.txt, the file in the deepest folder.
            Assert.Equal( "c.txt", formLoading.StatusTextEx );
        }

        [Fact]
        public void LockUsbKeyThatFailsKeepsThePlainFileAndInstallsNoAutorun()
        {
            File.WriteAllText( "ud/a.txt", "alpha" );
            // A folder at the encrypted file's target path makes writing that file fail.
            Directory.CreateDirectory( "ud/innolock_data/a.txt.innolock" );

            // Assert.Throws matches only the exact type Exception, not a subclass.
            Assert.Throws<Exception>( () => USB.LockUsbKey( Drive, "secret", new FormLoading() ) );

            Assert.Equal( "alpha", File.ReadAllText( "ud/a.txt" ) );
            Assert.False( File.Exists( "ud/Autorun.exe" ) );
            Assert.False( File.Exists( "ud/autorun.inf" ) );
        }

        [Fact]
        public void GetDriveSizeSumsNestedFiles()
        {
            File.WriteAllText( "ud/a.txt", "12345" );
            File.WriteAllText( "ud/docs/b.txt", "12" );
            File.WriteAllText( "ud/docs/deep/c.txt", "123" );

            // 5 + 2 + 3 bytes over three folder levels gives 10.
            Assert.Equal( 10, USB.GetDriveSize( Drive ) );
        }
    }
}
