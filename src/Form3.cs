/*
 * Shows a fixed-size Register dialog whose label reports whether regclass.reg is set, and so which
 * themes are offered. The OK button is the accept button and closes the dialog with
 * DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace dialpad_maker_v2
{
	/// <summary>
	/// The dialog of Help > Register: tells whether this copy is registered. It makes no key and
	/// changes nothing; the copy is registered only when the file "ka" is in the working folder.
	/// </summary>
	public class Form3 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;

		private System.ComponentModel.Container components = null;

		public Form3()	{
			InitializeComponent();
			// The flag is read only once, here, so a later change to regclass.reg shows only in a
			// new Form3. InitializeComponent must run first because it creates label1.
			if (regclass.reg)
				label1.Text = "This copy is registered: every theme under template is offered.";
			else
				label1.Text = "This copy is not registered: only the \"Default Blue\" theme is offered.";
		}
		protected override void Dispose( bool disposing )		{
			if( disposing )	{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(260, 40);
			this.label1.TabIndex = 0;
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(100, 64);
			this.button1.Name = "button1";
			this.button1.TabIndex = 1;
			this.button1.Text = "OK";
			// 
			// Form3
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 104);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form3";
			this.Text = "Register";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
