using System;
using System.IO;
using System.Windows.Forms;

namespace BririMex
{
    /// <summary>
    /// Asks for the name of a new folder under the location it is given and creates it.
    /// str2Return holds the full path of the folder made, or "" when the user cancels or the
    /// folder cannot be made.
    /// </summary>
    public class frmGetText : Form
    {
        public string str2Return = "";
        private string mstrLocation;
        private TextBox txtText;
        private Button btnOK;
        private Button btnCancel;

        public frmGetText(string strLocation, string strCaption)
        {
            mstrLocation = strLocation;
            Text = strCaption;
            Label lblPrompt = new Label { Text = "New folder under " + strLocation + ":", Left = 10, Top = 10, Width = 360 };
            txtText = new TextBox { Name = "txtText", Left = 10, Top = 35, Width = 360 };
            btnOK = new Button { Name = "btnOK", Text = "OK", Left = 214, Top = 65 };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 295, Top = 65, DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { lblPrompt, txtText, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(380, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtText.Text.Trim() != "")
            {
                try
                {
                    str2Return = Directory.CreateDirectory(Path.Combine(mstrLocation, txtText.Text.Trim())).FullName;
                }
                catch (Exception ex)
                {
                    SS_UI.DisplayMsg(ex.Message, SS_UI.Msg_Problem);
                    str2Return = "";
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}
