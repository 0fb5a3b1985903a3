/*
 * A small status window whose two labels callers set through StatusText and StatusTextEx during a
 * long job.
 */
using System.Windows.Forms;

namespace InnoLock
{
    public partial class FormLoading : Form
    {
        public string StatusText { get => lblStatus.Text; set => lblStatus.Text = value; }
        public string StatusTextEx { get => lblStatusEx.Text; set => lblStatusEx.Text = value; }

        public FormLoading()
        {
            InitializeComponent();
        }
    }
}
