// Stand-in for ColaLib's sign-in service: signs in the operating system's account, or a name typed in. No password, no server, no stored accounts.
using System;
using System.Windows.Forms;

namespace ColaLib {
    public class LoginForm:Form {
        private readonly TextBox txtUsername = new TextBox { Name = "txtUsername", Dock = DockStyle.Top };
        public string Username { get; private set; }

        public LoginForm(string application, string version) {
            var btnOk = new Button { Name = "btnOk", Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(txtUsername);
            Controls.Add(btnOk);
            AcceptButton = btnOk;
            ClientSize = new System.Drawing.Size(260, 60);
            Text = $"{application} {version}";
        }
        public bool ExecuteAutoLogin() {
            Username = Environment.UserName;
            return !string.IsNullOrEmpty(Username);
        }
        public bool ExecuteManualLogin() {
            txtUsername.Text = Username;
            ActiveControl = txtUsername;
            if(ShowDialog()!=DialogResult.OK||txtUsername.Text.Length==0) {
                return false;
            }
            Username = txtUsername.Text;
            return true;
        }
    }
}
