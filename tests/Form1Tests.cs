using System;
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
				string name = f.Substring(app.Length).TrimStart('/');
				if (name.StartsWith("template/") || name.StartsWith("Makecab_") || name.EndsWith(".inf"))
				{
					Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, name)));
					File.Copy(f, Path.Combine(dir, name));
				}
			}
			Directory.CreateDirectory(Path.Combine(dir, "template", "Other"));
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
			return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		void Call(string name, params object[] args)
		{
			typeof(Form1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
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
	}
}
