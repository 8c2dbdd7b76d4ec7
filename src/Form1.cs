/*
 * Builds a phone dialpad skin from a user picture and a chosen theme. The picture is stretched to
 * the preview box, and the theme's GIFs for the dialpad base and four buttons are blended over it
 * at the trackbar opacity. Changing the mode, theme or opacity recomposes the preview from the
 * same picture file. Generating renders the pressed and ending button states too, crops the
 * dialpad and each button into GIFs in the start folder, copies the theme's call-log icons there,
 * runs a per-mode batch file and moves the CAB it leaves to a path the user picks. The current
 * Mode supplies every size and position, so all renders and crops must use the same mode.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Diagnostics;

namespace dialpad_maker_v2
{
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.TrackBar trackBar1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.PictureBox dlrBox;
		private System.Windows.Forms.PictureBox missBox;
		private System.Windows.Forms.PictureBox inBox;
		private System.Windows.Forms.PictureBox outBox;
		private System.Windows.Forms.PictureBox speedBox;
		private System.Windows.Forms.PictureBox clrBox;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.MenuItem menuItem2;

		/// <summary>
		/// Stays null until a picture is chosen; refreshPreview draws nothing while it is null.
		/// </summary>
		private string filenameMain = null;
		/// <summary>
		/// The Mode menu switches curMode among these three; Form1_Load starts with m1 to match the
		/// Portrait item, which the designer marks as checked.
		/// </summary>
		private Mode m1 = new Mode(1, 156, 164, 84, 41, 52, 40, 156, 0, 156, 41, 156, 82, 156, 123, "");
		private Mode m2 = new Mode(2, 210, 128, 110, 32, 52, 40, 210, 0, 210, 32, 210, 64, 210, 96, "_land");
		private Mode m3 = new Mode(3, 156, 128, 84, 32, 52, 38, 156, 0, 156, 32, 156, 64, 156, 96, "_sqre");
		private Mode curMode = null;
		/// <summary>
		/// imageMain1 is the picture as loaded, imageMain2 is that picture stretched to dlrBox, and
		/// imageMain3 and imageMain4 are fresh copies used as backgrounds for the pressed and
		/// ending renders.
		/// </summary>
		private Image imageMain1 = null;
		private Image imageMain2 = null;
		private Image imageMain3 = null;
		private Image imageMain4 = null;
		/// <summary>
		/// Composites for the normal, pressed and ending states; splitImage crops its output GIFs
		/// from these three.
		/// </summary>
		private Bitmap bitmapTemp1 = null;
		private Bitmap bitmapTemp2 = null;
		private Bitmap bitmapTemp3 = null;
		private Image imageClr = null;
		private Image imageClrd = null;
		/// <summary>
		/// Captured once when the form is built; the template folders, the ka file, the batch
		/// files, the generated GIFs and the CAB are all found or written under it.
		/// </summary>
		private string strTempPath = Environment.CurrentDirectory;
		public regclass rc = new regclass();
		
		private System.ComponentModel.Container components = null;

		public Form1()	{
			InitializeComponent();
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.dlrBox = new System.Windows.Forms.PictureBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.missBox = new System.Windows.Forms.PictureBox();
			this.inBox = new System.Windows.Forms.PictureBox();
			this.outBox = new System.Windows.Forms.PictureBox();
			this.speedBox = new System.Windows.Forms.PictureBox();
			this.clrBox = new System.Windows.Forms.PictureBox();
			this.button1 = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1,
																					  this.menuItem4,
																					  this.menuItem8});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem3});
			this.menuItem1.Text = "File";
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 0;
			this.menuItem3.Text = "Exit";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem5,
																					  this.menuItem6,
																					  this.menuItem7});
			this.menuItem4.Text = "Mode";
			// 
			// menuItem5
			// 
			this.menuItem5.Checked = true;
			this.menuItem5.Index = 0;
			this.menuItem5.RadioCheck = true;
			this.menuItem5.Text = "Portrait (240 x 164)";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 1;
			this.menuItem6.RadioCheck = true;
			this.menuItem6.Text = "Landscape (320 x 128)";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 2;
			this.menuItem7.RadioCheck = true;
			this.menuItem7.Text = "Square (240 x 128)";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 2;
			this.menuItem8.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem2,
																					  this.menuItem9});
			this.menuItem8.Text = "Help";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.Text = "Register";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 1;
			this.menuItem9.Text = "About";
			this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
			// 
			// dlrBox
			// 
			this.dlrBox.BackColor = System.Drawing.Color.White;
			this.dlrBox.Location = new System.Drawing.Point(20, 6);
			this.dlrBox.Name = "dlrBox";
			this.dlrBox.Size = new System.Drawing.Size(200, 118);
			this.dlrBox.TabIndex = 0;
			this.dlrBox.TabStop = false;
			this.dlrBox.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(373, 6);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(160, 21);
			this.comboBox1.TabIndex = 1;
			this.comboBox1.Text = "comboBox1";
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// trackBar1
			// 
			this.trackBar1.Location = new System.Drawing.Point(367, 40);
			this.trackBar1.Maximum = 100;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(213, 34);
			this.trackBar1.SmallChange = 5;
			this.trackBar1.TabIndex = 2;
			this.trackBar1.TickFrequency = 5;
			this.trackBar1.Value = 70;
			this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
			// 
			// missBox
			// 
			this.missBox.BackColor = System.Drawing.Color.White;
			this.missBox.Location = new System.Drawing.Point(24, 240);
			this.missBox.Name = "missBox";
			this.missBox.Size = new System.Drawing.Size(44, 35);
			this.missBox.TabIndex = 3;
			this.missBox.TabStop = false;
			// 
			// inBox
			// 
			this.inBox.BackColor = System.Drawing.Color.White;
			this.inBox.Location = new System.Drawing.Point(104, 240);
			this.inBox.Name = "inBox";
			this.inBox.Size = new System.Drawing.Size(44, 35);
			this.inBox.TabIndex = 4;
			this.inBox.TabStop = false;
			// 
			// outBox
			// 
			this.outBox.BackColor = System.Drawing.Color.White;
			this.outBox.Location = new System.Drawing.Point(200, 240);
			this.outBox.Name = "outBox";
			this.outBox.Size = new System.Drawing.Size(44, 35);
			this.outBox.TabIndex = 5;
			this.outBox.TabStop = false;
			// 
			// speedBox
			// 
			this.speedBox.BackColor = System.Drawing.Color.White;
			this.speedBox.Location = new System.Drawing.Point(280, 240);
			this.speedBox.Name = "speedBox";
			this.speedBox.Size = new System.Drawing.Size(44, 38);
			this.speedBox.TabIndex = 6;
			this.speedBox.TabStop = false;
			// 
			// clrBox
			// 
			this.clrBox.BackColor = System.Drawing.Color.White;
			this.clrBox.Location = new System.Drawing.Point(368, 240);
			this.clrBox.Name = "clrBox";
			this.clrBox.Size = new System.Drawing.Size(44, 29);
			this.clrBox.TabIndex = 7;
			this.clrBox.TabStop = false;
			// 
			// button1
			// 
			this.button1.Enabled = false;
			this.button1.Location = new System.Drawing.Point(368, 120);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(187, 32);
			this.button1.TabIndex = 8;
			this.button1.Text = "Generate Cab File";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "Image Files(*.BMP;*.JPG;*.GIF;*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG";
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.Filter = "Cab File(*.cab)|*.cab";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(599, 313);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.clrBox);
			this.Controls.Add(this.speedBox);
			this.Controls.Add(this.outBox);
			this.Controls.Add(this.inBox);
			this.Controls.Add(this.missBox);
			this.Controls.Add(this.trackBar1);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.dlrBox);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "Dialpad Maker Deluxe v2.0";
			this.Load += new System.EventHandler(this.Form1_Load);
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Windows Forms needs a single-threaded apartment for the common file dialogs.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}
		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}
		/// <summary>
		/// Clicking the preview box is the only way shown to pick a picture; cancelling keeps the
		/// previous one.
		/// </summary>
		private void pictureBox1_Click(object sender, System.EventArgs e)
		{
			DialogResult ret;
			ret = openFileDialog1.ShowDialog();
			if (ret == DialogResult.OK)
			{
				filenameMain = openFileDialog1.FileName;
				refreshPreview(filenameMain);
			}
		}
		/// <summary>
		/// The mode handlers check only their own item, resize the boxes and recompose, so the
		/// preview always matches curMode.
		/// </summary>
		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			curMode = m1;
			menuItem5.Checked = true;
			menuItem6.Checked = false;
			menuItem7.Checked = false;
			resetAll(curMode.ModeNo);
			refreshPreview(filenameMain);
		}
		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			curMode = m2;
			menuItem6.Checked = true;
			menuItem5.Checked = false;
			menuItem7.Checked = false;
			resetAll(curMode.ModeNo);
			refreshPreview(filenameMain);
		}
		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			curMode = m3;
			menuItem7.Checked = true;
			menuItem6.Checked = false;
			menuItem5.Checked = false;
			resetAll(curMode.ModeNo);
			refreshPreview(filenameMain);
		}
		/// <summary>
		/// dlrBox becomes dlr_w plus btn_w wide, so refreshPreview stretches the picture under both
		/// the dialpad and the button area at their positions.
		/// </summary>
		private void resetAll(int cMode)
		{
			dlrBox.Width=curMode.dlr_w+curMode.btn_w;
			dlrBox.Height=curMode.dlr_h;
			clrBox.Width=curMode.clr_w;
			clrBox.Height=curMode.clr_h;
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			curMode = m1;			
			
			// regclass.reg is set only by whether a file named ka exists in the start folder.
			String filename = strTempPath+"\\ka";

			if (System.IO.File.Exists(filename))
			{
				regclass.reg = true;
			}
			else
			{
				regclass.reg = false;
			}

			String[] themeFoldersName;
			// The directory listing is read in both branches, so the template folder must exist
			// even when only the default theme is offered.
			themeFoldersName = System.IO.Directory.GetDirectories(strTempPath+"\\template\\");

			
			
			if (regclass.reg)
			{
			//目錄名稱
			int index;
			// Each entry is the last path segment, which refreshPreview appends to the template
			// path to locate the theme's GIFs.
			foreach (String dirs in themeFoldersName)
			{
				index = dirs.LastIndexOf('\\');
				comboBox1.Items.Add(dirs.Substring(index+1));
			}
			}
			else
			{
				comboBox1.Items.Add("Default Blue");
			}
			// This needs at least one entry; it raises SelectedIndexChanged, but refreshPreview
			// returns at once because no picture has been chosen yet.
			comboBox1.SelectedIndex = 0;
			resetAll(curMode.ModeNo);
			
			// These four boxes keep fixed sizes in every mode, and their theme GIFs are shown
			// without resizing.
			missBox.Width=44;
			missBox.Height=35;
			inBox.Width=44;
			inBox.Height=35;
			outBox.Width=44;
			outBox.Height=35;
			speedBox.Width=44;
			speedBox.Height=38;
		}
		/// <summary>
		/// Stretches img to exactly w by h without keeping its aspect ratio and returns a new
		/// bitmap; the source is left undisposed.
		/// </summary>
		public Image fitToSize(Image img, int w, int h)
		{
			Rectangle imgSize = new Rectangle(0, 0, w, h);
			Bitmap newImg = new Bitmap(w, h);
			Graphics g = Graphics.FromImage(newImg); 
			g.DrawImage(img, imgSize);  
			g.Dispose();
			return newImg;
		}
		/// <summary>
		/// Returns a new bitmap the size of img2 with img1 drawn over it at (img1_x, img1_y),
		/// img1's alpha scaled by the trackbar; neither input is changed.
		/// </summary>
		public Image combine_pic (Image img1, Image img2, int img1_x, int img1_y)
		{
			decimal trans = trackBar1.Value;

			Bitmap d = new Bitmap(img2.Width, img2.Height);
			Graphics g = Graphics.FromImage(d);
			g.DrawImage(img2,0,0);

			Bitmap img1Copy = new Bitmap(img1.Width, img1.Height);
			Graphics g2 = Graphics.FromImage(img1Copy);
			g2.DrawImage(img1,0,0);

			// Only the alpha row is scaled: at the default trackbar value of 70, a fully opaque
			// pixel of img1 is drawn at alpha 0.7, and at 0 the overlay vanishes.
			float[][] matrixItems = new float[5][]
				{
					new float[] {1.0f, 0.0f, 0.0f, 0.0f, 0.0f},
					new float[] {0.0f, 1.0f, 0.0f, 0.0f, 0.0f},
					new float[] {0.0f, 0.0f, 1.0f, 0.0f, 0.0f},
					new float[] {0.0f, 0.0f, 0.0f, (float)trans / 100, 0.0f},
					new float[] {0.0f, 0.0f, 0.0f, 0.0f, 1.0f}
				};
			ColorMatrix alphaMatrix = new ColorMatrix(matrixItems);
			ImageAttributes imgattr = new ImageAttributes();
			imgattr.SetColorMatrix(alphaMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
			g.DrawImage(d,0,0);

			int dim_w = d.Width;
			int dim_h = d.Height;

			// The source and destination rectangles are both the size of d, so img1 is placed
			// unscaled, and whatever falls past d's edge is clipped.
			g.DrawImage(img1Copy, new Rectangle(img1_x,img1_y,dim_w,dim_h), 0.0f, 0.0f, dim_w, dim_h, GraphicsUnit.Pixel, imgattr);
			g.Dispose();
			g2.Dispose();
			return d;

		}
		/// <summary>
		/// Layers the dialpad base at the origin, then the three plain buttons and the talk button
		/// at their mode positions, and shows the result in dlrBox.
		/// </summary>
		private void refreshPreview(string fname)			//load the image and generate the full buttons for preview
		{
			object objSelItem;
			
			// Only imageMain1 is disposed before reloading; the other images are replaced on each
			// refresh.
			if (imageMain1 != null)
				imageMain1.Dispose();

			if (filenameMain != null)
			{
			imageMain1 = new Bitmap(filenameMain);
			imageMain2 = fitToSize(imageMain1, dlrBox.Width, dlrBox.Height);
			
			objSelItem = comboBox1.SelectedItem;
			
			string curThemePath = strTempPath+"/template/"+objSelItem.ToString();

			// Theme files carry the mode number in their names, for example dlr_2.gif in landscape
			// mode.
			Image imageBase = new Bitmap(curThemePath+"/dlr_"+curMode.ModeNo+".gif");
			imageBase = fitToSize(imageBase, curMode.dlr_w, curMode.dlr_h);
			
			bitmapTemp1 = (Bitmap)imageMain2.Clone();
			
			// Each combine_pic call returns a new bitmap that replaces bitmapTemp1, so the layers
			// pile up in call order.
			bitmapTemp1 = (Bitmap)combine_pic(imageBase, bitmapTemp1, 0, 0);
					
			Image imageRight = new Bitmap(curThemePath+"/rightBase_"+curMode.ModeNo+".gif");
			Image imageRightTalk = new Bitmap(curThemePath+"/rightBaseTalk_"+curMode.ModeNo+".gif");
			imageRight = fitToSize(imageRight, curMode.btn_w, curMode.btn_h);
			imageRightTalk = fitToSize(imageRightTalk, curMode.btn_w, curMode.btn_h);

			bitmapTemp1 = (Bitmap)combine_pic(imageRight, bitmapTemp1, curMode.btn1_pos_x, curMode.btn1_pos_y);
			bitmapTemp1 = (Bitmap)combine_pic(imageRight, bitmapTemp1, curMode.btn2_pos_x, curMode.btn2_pos_y);
			bitmapTemp1 = (Bitmap)combine_pic(imageRight, bitmapTemp1, curMode.btn3_pos_x, curMode.btn3_pos_y);
			bitmapTemp1 = (Bitmap)combine_pic(imageRightTalk, bitmapTemp1, curMode.btn4_pos_x, curMode.btn4_pos_y);
			
			dlrBox.Image = bitmapTemp1;			

			imageClr = new Bitmap(curThemePath+"/dlrclr_"+curMode.ModeNo+".gif");
			imageClr = fitToSize(imageClr, curMode.clr_w, curMode.clr_h);
			clrBox.Image = imageClr;

			Image SpotsMiss = new Bitmap(curThemePath+"/clg_miss.gif");
			missBox.Image = SpotsMiss;

			Image SpotsOut = new Bitmap(curThemePath+"/clg_out.gif");
			outBox.Image = SpotsOut;

			Image SpotsInc = new Bitmap(curThemePath+"/clg_in.gif");
			inBox.Image = SpotsInc;

			Image Speedl = new Bitmap(curThemePath+"/spd_lst.gif");
			speedBox.Image = Speedl;

			// Generating is enabled only after a complete normal composite exists, which
			// refreshPressed and refreshEnding rely on through imageMain2.
			button1.Enabled = true;
			}
		}
		/// <summary>
		/// Same layering as refreshPreview, but with the pressed button art and an end button in
		/// the fourth slot, and it builds no dialpad base layer; the pressed color image goes to
		/// imageClrd.
		/// </summary>
		private void refreshPressed()	//High Light Dialpad
		{
			imageMain3 = fitToSize(imageMain2, dlrBox.Width, dlrBox.Height);
			object objSelItem = comboBox1.SelectedItem;
			
			string curThemePath = strTempPath+"/template/"+objSelItem.ToString();


			bitmapTemp2 = (Bitmap)imageMain3.Clone();
			
			Image imageRight = new Bitmap(curThemePath+"/rightBased_"+curMode.ModeNo+".gif");
			Image imageRightEnd = new Bitmap(curThemePath+"/rightBaseEnd_"+curMode.ModeNo+".gif");
			imageRight = fitToSize(imageRight, curMode.btn_w, curMode.btn_h);
			imageRightEnd = fitToSize(imageRightEnd, curMode.btn_w, curMode.btn_h);
			
			
			bitmapTemp2 = (Bitmap)combine_pic(imageRight, bitmapTemp2, curMode.btn1_pos_x, curMode.btn1_pos_y);
			bitmapTemp2 = (Bitmap)combine_pic(imageRight, bitmapTemp2, curMode.btn2_pos_x, curMode.btn2_pos_y);
			bitmapTemp2 = (Bitmap)combine_pic(imageRight, bitmapTemp2, curMode.btn3_pos_x, curMode.btn3_pos_y);

			bitmapTemp2 = (Bitmap)combine_pic(imageRightEnd, bitmapTemp2, curMode.btn4_pos_x, curMode.btn4_pos_y);

			imageClrd = new Bitmap(curThemePath+"/dlrclrd_"+curMode.ModeNo+".gif");
			imageClrd = fitToSize(imageClrd, curMode.clr_w, curMode.clr_h);
		}
		/// <summary>
		/// Only the fourth button is drawn, using the ending art, over a plain copy of the
		/// stretched picture.
		/// </summary>
		private void refreshEnding()
		{
			imageMain4 = fitToSize(imageMain2, dlrBox.Width, dlrBox.Height);
			object objSelItem = comboBox1.SelectedItem;
			
			string curThemePath = strTempPath+"/template/"+objSelItem.ToString();

			bitmapTemp3 = (Bitmap)imageMain4.Clone();
			
			

			Image imageRightEnd = new Bitmap(curThemePath+"/rightBaseEnding_"+curMode.ModeNo+".gif");
			imageRightEnd = fitToSize(imageRightEnd, curMode.btn_w, curMode.btn_h);


			bitmapTemp3 = (Bitmap)combine_pic(imageRightEnd, bitmapTemp3, curMode.btn4_pos_x, curMode.btn4_pos_y);
		}
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			refreshPreview(filenameMain);
		}

		private void trackBar1_Scroll(object sender, System.EventArgs e)
		{
			refreshPreview(filenameMain);
		}

		/// <summary>
		/// The order matters: splitImage crops bitmapTemp2 and bitmapTemp3, which only the first
		/// two calls build.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			refreshPressed();
			refreshEnding();
			splitImage();
			// splitImage waits for the batch file, so saveCabFile moves the whole archive.
			saveCabFile();
		}
		/// <summary>
		/// Crops the composites with rectangles from curMode and writes each crop to the start
		/// folder under a name ending in curMode.post.
		/// </summary>
		private void splitImage()	//wait for cutting image and save
		{
			Bitmap cutImage;
			string dlr_normal;
			string dlr_pressed;

			// The dialpad crop starts at the origin and is dlr_w by dlr_h, so the button column to
			// its right is left out.
			Rectangle cloneRect = new Rectangle(0, 0, curMode.dlr_w, curMode.dlr_h);
			cutImage = bitmapTemp1.Clone(cloneRect, PixelFormat.DontCare);
			dlr_normal = strTempPath+"/dlr"+curMode.post+".gif";
			cutImage.Save(dlr_normal, ImageFormat.Gif); 

			// For each button the normal crop comes from bitmapTemp1 and the pressed crop from
			// bitmapTemp2, at the same rectangle.
			cloneRect.X = curMode.btn1_pos_x;
			cloneRect.Y = curMode.btn1_pos_y;
			cloneRect.Width = curMode.btn_w;
			cloneRect.Height = curMode.btn_h;
			cutImage = bitmapTemp1.Clone(cloneRect, PixelFormat.DontCare);
			dlr_normal = strTempPath+"/clg_dlrbtn"+curMode.post+".gif";
			cutImage.Save(dlr_normal, ImageFormat.Gif); 
			
			cutImage = bitmapTemp2.Clone(cloneRect, PixelFormat.DontCare);
			dlr_pressed = strTempPath+"/clg_dlrbtnd"+curMode.post+".gif";
			cutImage.Save(dlr_pressed, ImageFormat.Gif); 

			cloneRect.X = curMode.btn2_pos_x;
			cloneRect.Y = curMode.btn2_pos_y;
			cloneRect.Width = curMode.btn_w;
			cloneRect.Height = curMode.btn_h;
			

			cutImage = bitmapTemp1.Clone(cloneRect, PixelFormat.DontCare);
			dlr_normal = strTempPath+"/spd_dlrbtn"+curMode.post+".gif";
			cutImage.Save(dlr_normal, ImageFormat.Gif); 

			cutImage = bitmapTemp2.Clone(cloneRect, PixelFormat.DontCare);
			dlr_pressed = strTempPath+"/spd_dlrbtnd"+curMode.post+".gif";
			cutImage.Save(dlr_pressed, ImageFormat.Gif); 

			cloneRect.X = curMode.btn3_pos_x;
			cloneRect.Y = curMode.btn3_pos_y;
			cloneRect.Width = curMode.btn_w;
			cloneRect.Height = curMode.btn_h;

			cutImage = bitmapTemp1.Clone(cloneRect, PixelFormat.DontCare);
			dlr_normal = strTempPath+"/hld_dlrbtn"+curMode.post+".gif";
			cutImage.Save(dlr_normal, ImageFormat.Gif); 

			cutImage = bitmapTemp2.Clone(cloneRect, PixelFormat.DontCare);
			dlr_pressed = strTempPath+"/hld_dlrbtnd"+curMode.post+".gif";
			cutImage.Save(dlr_pressed, ImageFormat.Gif); 

			cloneRect.X = curMode.btn4_pos_x;
			cloneRect.Y = curMode.btn4_pos_y;
			cloneRect.Width = curMode.btn_w;
			cloneRect.Height = curMode.btn_h;

			// The fourth slot's normal crop is saved as both the send button and the pressed end
			// button, and its pressed crop below as the pressed send and the normal end button.
			cutImage = bitmapTemp1.Clone(cloneRect, PixelFormat.DontCare);
			dlr_normal = strTempPath+"/snd_dlrbtn"+curMode.post+".gif";
			cutImage.Save(dlr_normal, ImageFormat.Gif); 
			dlr_normal = strTempPath+"/end_dlrbtnd"+curMode.post+".gif";
			cutImage.Save(dlr_normal, ImageFormat.Gif); 
			
			cutImage = bitmapTemp2.Clone(cloneRect, PixelFormat.DontCare);
			dlr_pressed = strTempPath+"/snd_dlrbtnd"+curMode.post+".gif";
			cutImage.Save(dlr_pressed, ImageFormat.Gif); 
			dlr_pressed = strTempPath+"/end_dlrbtn"+curMode.post+".gif";
			cutImage.Save(dlr_pressed, ImageFormat.Gif); 

			cutImage = bitmapTemp3.Clone(cloneRect, PixelFormat.DontCare);
			dlr_normal = strTempPath+"/ending_dlrbtn"+curMode.post+".gif";
			cutImage.Save(dlr_normal, ImageFormat.Gif); 

			// The color images are saved at the clr size that refreshPreview and refreshPressed
			// fitted them to.
			dlr_normal = strTempPath+"/dlrclr"+curMode.post+".gif";
			imageClr.Save(dlr_normal, ImageFormat.Gif);

			dlr_normal = strTempPath+"/dlrclrd"+curMode.post+".gif";
			imageClrd.Save(dlr_normal, ImageFormat.Gif);

			// The four call-log and speed-list icons are copied unchanged from the theme,
			// overwriting earlier copies.
			object objSelItem = comboBox1.SelectedItem;
			
			string curThemePath = strTempPath+"\\template\\"+objSelItem.ToString();

			string sourceFile = curThemePath+"\\clg_in.gif";
			string destFile = strTempPath+"/clg_in.gif";

			System.IO.File.Copy(sourceFile, destFile, true);

			sourceFile = curThemePath+"\\clg_out.gif";
			destFile = strTempPath+"/clg_out.gif";

			System.IO.File.Copy(sourceFile, destFile, true);

			sourceFile = curThemePath+"\\clg_miss.gif";
			destFile = strTempPath+"/clg_miss.gif";

			System.IO.File.Copy(sourceFile, destFile, true);

			sourceFile = curThemePath+"\\spd_lst.gif";
			destFile = strTempPath+"/spd_lst.gif";

			System.IO.File.Copy(sourceFile, destFile, true);
			
			// Resets the current directory to the start folder before the batch file runs, since
			// the file dialogs can change it.
			System.IO.Directory.SetCurrentDirectory(strTempPath);

			string makecabname;
            makecabname = strTempPath + "/Makecab_" + curMode.ModeNo + ".bat";
			// The batch file is chosen by mode number, and this call blocks the form until it
			// exits.
			Process.Start(makecabname).WaitForExit();
		}

		/// <summary>
		/// Cancelling leaves the generated archive in the start folder.
		/// </summary>
		private void saveCabFile()
		{
			DialogResult ret;

			ret = saveFileDialog1.ShowDialog();
			if (ret == DialogResult.OK)
			{
				string cabpath = saveFileDialog1.FileName;
				string origcab = strTempPath+"\\Dialpad_Maker_"+curMode.ModeNo+".sa.CAB";
				if (System.IO.File.Exists(cabpath))
				{
					// A read-only target has its attributes replaced with Archive so the delete
					// that follows can remove it.
					if ((System.IO.File.GetAttributes(cabpath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
					{
						System.IO.File.SetAttributes(cabpath, FileAttributes.Archive);
					}
					System.IO.File.Delete(cabpath);
				}
				// Directory.Move also moves a single file, so the archive is renamed to the chosen
				// path rather than copied.
				System.IO.Directory.Move(origcab, cabpath);
				MessageBox.Show("Please copy the cab file to your PPC Phone and run it in the File Explorer", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Both help items open their forms modally, so the main form waits until they close.
		/// </summary>
		private void menuItem9_Click(object sender, System.EventArgs e)
		{
			Form2 ff = new Form2();
			ff.ShowDialog();
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			Form3 ff = new Form3();
			ff.ShowDialog();
		}



		private void button2_Click(object sender, System.EventArgs e)
		{
			refreshPreview(filenameMain);
		}
	}
}
