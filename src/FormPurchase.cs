/*
 * Reads a serial number from the dialog and pairs it with the physical address of the first
 * Ethernet or Wi-Fi adapter that is up. It posts both to the activation URL held in resources. A
 * reply of exactly "true" upgrades the license for that address and sets DialogResult to OK. Any
 * other reply, or an exception's message, is shown in an error box and the dialog stays open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using InnoLock.Properties;

namespace InnoLock
{
    public partial class FormPurchase : Form
    {
        private string serial;
        private string address;
        
        public string Serial { get => serial; set => serial = value; }
        public string Address { get => address; set => address = value; }

        private IContainer components = null;

        public FormPurchase()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Serial = txtSerial.Text;
            
            // Retrieve the MAC address of the machine
            string sAddress = "";
            NetworkInterface nic;
            // Get all network interfaces
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            
            // Take the physical address (usually a MAC) of the first
            // ethernet or wifi interface that is up
            for (int i = 0; i < nics.Length; i++)
            {
                nic = nics[i];
                // Get real ethernet or wifi interface
                if (nic.NetworkInterfaceType == NetworkInterfaceType.Ethernet || 
                    nic.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    if (nic.OperationalStatus == OperationalStatus.Up)
                    {
                        // PhysicalAddress.ToString gives the bytes as hex digits with no
                        // separators, and this exact string is both sent and passed to
                        // License.Upgrade.
                        sAddress = nic.GetPhysicalAddress().ToString();
                        break;
                    }
                }
            }
            
            // If no adapter matched, Address is stored, and sent, as an empty string.
            Address = sAddress;

            try
            {
                string response = HTTP.HttpPost(Resources.strActivationUrl, "serial=" + Serial + "&address=" + sAddress);
                
                // This is an exact ordinal comparison, so any other reply text, such as "True",
                // counts as a failure and is displayed as the error message.
                if (response == "true")
                {
                    License.Upgrade(sAddress);
                    MessageBox.Show("Thank you!\n\nYour copy of InnoLock has been successfully activated.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Setting DialogResult on a form shown modally closes it, so the caller can
                    // read Serial and Address afterwards.
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show(response, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void FormPurchase_Load(object sender, EventArgs e)
        {
            txtSerial.Focus();
            txtSerial.Select();
        }

        private void lnkPurchaseLicense_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (System.Diagnostics.Process process = new System.Diagnostics.Process())
            {
                // The label's visible text is the launch target, so editing that text changes what
                // opens.
                process.StartInfo.FileName = lnkPurchaseLicense.Text;
                process.Start();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
