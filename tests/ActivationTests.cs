/*
 * Covers the purchase side. The dialog's header image must load, and the activation URL's refusal
 * must name the serial and leave no license file. Posting where nothing listens must raise
 * WebException, and License.Upgrade must write the address to license.dat.
 */
using System.IO;
using System.Net;
using System.Windows.Forms;
using InnoLock.Properties;
using Xunit;

namespace InnoLock.Tests
{
    // Needs the activation server's stand-in (stubs/ActivationServer) listening, as .ci/run starts it
    public class ActivationTests
    {
        private static readonly string LicenseFile = Path.Combine( Global.AppDataPath, "license.dat" );

        [Fact]
        public void PurchaseDialogShowsItsHeaderImage()
        {
            using ( FormPurchase form = new FormPurchase() )
            {
                Assert.NotNull( ( ( PictureBox ) form.Controls.Find( "imgHeader", true )[0] ).Image );
            }
        }

        [Fact]
        public void ActivationIsRefusedAndWritesNoLicense()
        {
            string response = HTTP.HttpPost( Resources.strActivationUrl, "serial=ABC123&address=00AABBCCDDEE" );

            Assert.NotEqual( "true", response );
            Assert.Contains( "ABC123", response );
            // A refused activation must not create license.dat in the data folder.
            Assert.False( File.Exists( LicenseFile ) );
        }

        [Fact]
        public void HttpPostToNoServerThrows()
        {
            // Nothing listens on port 1, so the connection fails and WebClient raises
            // WebException.
            Assert.Throws<WebException>( () => HTTP.HttpPost( "http://localhost:1/activate", "serial=ABC123" ) );
        }

        [Fact]
        public void UpgradeRecordsTheAddress()
        {
            try
            {
                License.Upgrade( "00AABBCCDDEE" );
                Assert.Equal( "00AABBCCDDEE", File.ReadAllText( LicenseFile ) );
            }
            finally
            {
                // The file is deleted in finally, so a failed assertion still leaves no license
                // for the refusal test to trip over.
                File.Delete( LicenseFile );
            }
        }
    }
}
