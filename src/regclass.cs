using System;

namespace dialpad_maker_v2
{
	/// <summary>
	/// Whether this copy is registered; Form1_Load sets it from the file "ka" in the working folder.
	/// </summary>
	public class regclass
	{
		public static bool reg = false;
	}
}
