using System;

namespace dialpad_maker_v2
{
	/// <summary>
	/// One screen mode: its number, the sizes of the dial area, the buttons and the clear button,
	/// where the four buttons sit, and the file name suffix used by splitImage.
	/// </summary>
	public class Mode
	{
		public int ModeNo;
		public int dlr_w;
		public int dlr_h;
		public int btn_w;
		public int btn_h;
		public int clr_w;
		public int clr_h;
		public int btn1_pos_x;
		public int btn1_pos_y;
		public int btn2_pos_x;
		public int btn2_pos_y;
		public int btn3_pos_x;
		public int btn3_pos_y;
		public int btn4_pos_x;
		public int btn4_pos_y;
		public string post;

		public Mode(int modeNo, int dlrW, int dlrH, int btnW, int btnH, int clrW, int clrH,
			int btn1X, int btn1Y, int btn2X, int btn2Y, int btn3X, int btn3Y, int btn4X, int btn4Y, string postfix)
		{
			ModeNo = modeNo;
			dlr_w = dlrW;
			dlr_h = dlrH;
			btn_w = btnW;
			btn_h = btnH;
			clr_w = clrW;
			clr_h = clrH;
			btn1_pos_x = btn1X;
			btn1_pos_y = btn1Y;
			btn2_pos_x = btn2X;
			btn2_pos_y = btn2Y;
			btn3_pos_x = btn3X;
			btn3_pos_y = btn3Y;
			btn4_pos_x = btn4X;
			btn4_pos_y = btn4Y;
			post = postfix;
		}
	}
}
