/*
 * Tests Form1 through reflection, reading its private fields and calling its private handlers by
 * name. The constructor copies the build folder's templates, Makecab files and .inf files into a
 * new temporary folder, makes that the working folder and shows a fresh Form1, so each test works
 * on its own files. Dispose puts the old working folder back and deletes the copy. PickPicture
 * stands for choosing a picture, and AssertBlend checks preview pixels against an alpha mix.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace dialpad_maker_v2.Tests
{
	/// <summary>
	/// Each test starts Form1 as Main does, in a working folder of its own that holds what the
	/// program's folder holds.
	/// </summary>
	public class Form1Tests : IDisposable
	{
		readonly string oldDir = Environment.CurrentDirectory;
		readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		readonly Form1 form;

		public Form1Tests()
		{
			string app = AppDomain.CurrentDomain.BaseDirectory;
			foreach (string f in Directory.GetFiles(app, "*", SearchOption.AllDirectories))
			{
				// Cuts each path down to one relative to the build folder and drops any leading
				// '/', so "template/Default Blue/dlr_1.gif" matches the prefix test below. The
				// prefix tests assume '/' separators.
				string name = f.Substring(app.Length).TrimStart('/');
				if (name.StartsWith("template/") || name.StartsWith("Makecab_") || name.EndsWith(".inf"))
				{
					Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, name)));
					File.Copy(f, Path.Combine(dir, name));
				}
			}
			// An empty extra theme folder, which the startup test expects to stay unlisted while
			// unregistered.
			Directory.CreateDirectory(Path.Combine(dir, "template", "Other"));
			// Form1 is created only after the switch, so it reads its templates from this copy,
			// and the test then looks for its output files here.
			Environment.CurrentDirectory = dir;
			form = new Form1();
			form.Show();
		}

		public void Dispose()
		{
			form.Dispose();
			Environment.CurrentDirectory = oldDir;
			Directory.Delete(dir, true);
		}

		T Get<T>(string name)
		{
			// If no private instance field has that name, GetField returns null and the test fails
			// with NullReferenceException.
			return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		void Call(string name, params object[] args)
		{
			typeof(Form1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
		}

		// What pictureBox1_Click does once the open dialog returns OK, with a picture of one colour.
		void PickPicture()
		{
			string pic = Path.Combine(dir, "pic.png");
			using (Bitmap b = new Bitmap(8, 8))
			{
				using (Graphics g = Graphics.FromImage(b))
					g.Clear(Color.Red);
				b.Save(pic);
			}
			typeof(Form1).GetField("filenameMain", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, pic);
			Call("refreshPreview", pic);
		}

		// The preview pixel at (x, y) is the theme file's flat colour over the red picture at alpha percent.
		void AssertBlend(int x, int y, string themeFile, int percent)
		{
			Color over;
			using (Bitmap b = new Bitmap(Path.Combine(dir, "template", "Default Blue", themeFile)))
				over = b.GetPixel(4, 4);
			Color seen = ((Bitmap)Get<PictureBox>("dlrBox").Image).GetPixel(x, y);
			int[,] channels = { { seen.R, over.R, 255 }, { seen.G, over.G, 0 }, { seen.B, over.B, 0 } };
			for (int i = 0; i < 3; i++)
			{
				// Integer mix of the theme colour and pure red (255, 0, 0). For example, a red
				// channel of 0 in the theme at 70 percent gives (0·70 + 255·30) / 100 = 76, so 73
				// to 79 is accepted.
				int mixed = (channels[i, 1] * percent + channels[i, 2] * (100 - percent)) / 100;
				Assert.InRange(channels[i, 0], mixed - 3, mixed + 3);
			}
		}

		[Fact]
		public void StartOffersOnlyDefaultBlueUnregisteredInPortrait()
		{
			Assert.False(regclass.reg);
			Assert.Equal(new object[] { "Default Blue" }, Get<ComboBox>("comboBox1").Items.Cast<object>().ToArray());
			Assert.True(Get<MenuItem>("menuItem5").Checked);
			Assert.Equal(new Size(240, 164), Get<PictureBox>("dlrBox").Size);
			Assert.False(Get<Button>("button1").Enabled);
		}

		[Fact]
		public void PickedPictureIsBlendedWithTheThemeAtTheTrackBarAlpha()
		{
			PickPicture();
			AssertBlend(78, 82, "dlr_1.gif", 70);
			AssertBlend(198, 20, "rightBase_1.gif", 70);
			AssertBlend(198, 102, "rightBase_1.gif", 70);
			AssertBlend(198, 143, "rightBaseTalk_1.gif", 70);
			foreach (string box in new string[] { "clrBox", "missBox", "inBox", "outBox", "speedBox" })
				Assert.NotNull(Get<PictureBox>(box).Image);
			Assert.True(Get<Button>("button1").Enabled);
		}

		[Fact]
		public void ModeHandlersResizeTheBoxesCheckOneItemAndRedraw()
		{
			PickPicture();
			string[] items = { "menuItem5", "menuItem6", "menuItem7" };
			// Each row holds a menu item index, the expected dial box size and the expected clear
			// box size. Portrait (index 0) comes last, to check that switching back restores
			// 240×164.
			foreach (object[] mode in new object[][] {
				new object[] { 1, new Size(320, 128), new Size(52, 40) },
				new object[] { 2, new Size(240, 128), new Size(52, 38) },
				new object[] { 0, new Size(240, 164), new Size(52, 40) } })
			{
				Call(items[(int)mode[0]] + "_Click", null, EventArgs.Empty);
				for (int i = 0; i < 3; i++)
					Assert.Equal(i == (int)mode[0], Get<MenuItem>(items[i]).Checked);
				Assert.Equal(mode[1], Get<PictureBox>("dlrBox").Size);
				// The preview image must match the new box size, so the handler has to redraw it,
				// not only resize the box.
				Assert.Equal(mode[1], Get<PictureBox>("dlrBox").Image.Size);
				Assert.Equal(mode[2], Get<PictureBox>("clrBox").Size);
			}
		}

		[Fact]
		public void TrackBarRedrawsThePreviewAtTheNewAlpha()
		{
			PickPicture();
			Get<TrackBar>("trackBar1").Value = 20;
			Call("trackBar1_Scroll", null, EventArgs.Empty);
			AssertBlend(78, 82, "dlr_1.gif", 20);
		}

		[Fact]
		public void GenerateStepsPackTheModeImagesIntoTheCab()
		{
			// Landscape is chosen before the picture, so the images built afterwards use that
			// mode. splitImage runs last, after both refresh steps.
			Call("menuItem6_Click", null, EventArgs.Empty);
			PickPicture();
			Call("refreshPressed");
			Call("refreshEnding");
			Call("splitImage");
			string cab = Path.Combine(dir, "Dialpad_Maker_2.sa.CAB");
			Assert.True(File.Exists(cab));
			// Needs gcab on the PATH. The -t option lists the cabinet's entries, one name per
			// line.
			Process gcab = Process.Start(new ProcessStartInfo("gcab", "-t " + cab) { UseShellExecute = false, RedirectStandardOutput = true });
			string[] packed = gcab.StandardOutput.ReadToEnd().Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
			gcab.WaitForExit();
			string[] written = Directory.GetFiles(dir, "*.gif").Select(Path.GetFileName).ToArray();
			// The four names checked below plus 14 names ending in "_land.gif", each starting with
			// the GIF signature. The CAB must list exactly these names.
			Assert.Equal(18, written.Length);
			foreach (string f in written)
				Assert.StartsWith("GIF8", File.ReadAllText(Path.Combine(dir, f)));
			Assert.Equal(new string[] { "clg_in.gif", "clg_miss.gif", "clg_out.gif", "spd_lst.gif" }, written.Where(f => !f.EndsWith("_land.gif")).OrderBy(f => f));
			Assert.Equal(written.OrderBy(f => f), packed.OrderBy(f => f));
		}
	}
}
