/*
 * Builds a fixed-size dialog in code that shows the application's product name and version, with
 * an OK button to close it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace excel2fmt
{
	/// <summary>
	/// バージョン情報ダイアログ(プログラム名とバージョン、OK)
	/// </summary>
	public class ForVersion : Form
	{
		private Label labelName;
		private Label labelVersion;
		private Button buttonOK;

		public ForVersion()
		{
			labelName = new Label();
			labelVersion = new Label();
			buttonOK = new Button();

			labelName.AutoSize = true;
			labelName.Location = new Point(20, 20);
			labelName.Text = Application.ProductName;

			labelVersion.AutoSize = true;
			labelVersion.Location = new Point(20, 45);
			labelVersion.Text = "バージョン " + Application.ProductVersion;

			buttonOK.Location = new Point(180, 75);
			buttonOK.Size = new Size(75, 25);
			buttonOK.Text = "OK";
			// With DialogResult set, the button closes the form when it is shown through
			// ShowDialog, and AcceptButton lets Enter press it.
			buttonOK.DialogResult = DialogResult.OK;

			AcceptButton = buttonOK;
			ClientSize = new Size(270, 110);
			Controls.Add(labelName);
			Controls.Add(labelVersion);
			Controls.Add(buttonOK);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "バージョン情報";
		}
	}
}
