using System;
using System.Windows.Forms;

namespace BossManager
{
    /// <summary>
    /// The game logon: user id, auth key and server address, prefilled from the /uid:, /auth: and
    /// /ip: switches. OK checks them by asking the server for the profile (getInfo) and keeps the
    /// reply in xml for MainForm.Load. Nothing is stored.
    /// </summary>
    public partial class Logon : Form
    {
        public bool UseVKAPI;
        public string AuthKey;
        public string ID;
        public string IP;
        public string xml;

        public Logon()
        {
            InitializeComponent();
            txtID.Text = Program.cmdUID;
            txtAuthKey.Text = Program.cmdAuth;
            txtIP.Text = String.IsNullOrEmpty(Program.cmdIP) ? MainForm.ip : Program.cmdIP;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // /autologon presses OK once; after a failed check the dialog waits for the user.
            if (Program.bAutoLogon)
                btnOK.PerformClick();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            UseVKAPI = chkUseVKAPI.Checked;
            ID = txtID.Text;
            AuthKey = txtAuthKey.Text;
            IP = txtIP.Text;

            xml = MainForm.Post(String.Format("http://{0}/prison/universal.php?getInfo", IP), String.Format("method=getInfo&key={0}&user={1}", AuthKey, ID));
            if (String.IsNullOrEmpty(xml))
            {
                MessageBox.Show("Ошибка соеденения с тюрягой", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
