/*
 * Static helpers for the printing code: conversions between points, pixels, inches and millimetres
 * at 96 pixels per inch, regex match helpers that return null when nothing matches, and the
 * printable rectangle of the default page.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Text.RegularExpressions;

namespace xlsPrint
{
	class UserFunction
	{
		//Xls每英寸像素数96
		static int InchesToPiexls = 96;

		/// <summary>
		/// 将计算的磅值转为像素
		/// </summary>
		/// <param name="x">磅值</param>
		public static float ScalePointToPixels(float x)
		{
			// 15 points give 15 / 72 * 96 = 20 pixels.
			return x / 72 * InchesToPiexls;				
		}

		/// <summary>
		/// 将英寸转成毫米
		/// </summary>
		/// <param name="Inches">英寸值</param>
		public static int InchesTomm(float Inches)
		{
			// Rounds to whole millimetres: 1 inch gives 25.
			return (int)Math.Round((Inches * 25.4f), MidpointRounding.AwayFromZero);
		}

        public static float mmToInches(float mm)
        {
            return mm / 25.4f;
        }

		/// <summary>
		/// 将毫米转成英寸;	1毫米=十分之一厘米  1英寸=2.54厘米
		/// </summary>
		/// <param name="mm">毫米</param>
		public static int mmToInches100(int mm)
		{
			// Returns hundredths of an inch: 10 mm gives 393.7, rounded to 394.
			return (int)Math.Round(mm * 10f / 2.54f, 0);
		}

		/// <summary>
		/// 千分之25.4毫米等于一英寸，一英寸等于96个像素8.46667f
		/// </summary>
		/// <param name="mm"></param>
		/// <returns></returns>
		public static int mmToPiexls(int mm)
		{
			float x = mm / 25.4f;//毫米转英寸
            // 25.4 mm is one inch, so it gives 96 pixels.
            return (int)Math.Round(x * InchesToPiexls, MidpointRounding.AwayFromZero);
		}


		public static string[] regMatchs(string s, Regex regX)
		{
			MatchCollection theMC1 = regX.Matches(s);
			// No match gives null rather than an empty array, so callers must test for null.
			if (theMC1.Count > 0)
			{
				string[] theStrs = new string[theMC1.Count];
				int m = 0;
				foreach (Match m1 in theMC1)
				{
					theStrs[m] = m1.Value;
					m++;
				}
				return theStrs;
			}
			return null;
		}

		public static string regMatch(string s, Regex regX)
		{
			MatchCollection theMC1 = regX.Matches(s);
			if (theMC1.Count > 0)
			{
				return theMC1[0].Value;
			}
			return null;
		}
        /// <summary>
        /// 获取可打印范围
        /// </summary>
		public static Rectangle GetPrintClip()
        {
            // Margins and Bounds are both in hundredths of an inch, so k = 1 keeps them in that
            // unit. For a page 850 by 1100 with 100 margins on every side, the result is (100,
            // 100, 650, 900).
            float k = 1;        ////单位的值 1|土或真正的像素        1/ 每英寸像素数 土| 像素/每英寸
            Margins myMargins = Printer.pd.DefaultPageSettings.Margins;//页边距
            //原点坐标
            int x = (int)Math.Round((myMargins.Left * k), 0);
            int y = (int)Math.Round((myMargins.Top * k), 0);

           System.Drawing.Rectangle thePrintArea = Printer.pd.DefaultPageSettings.Bounds;//页面的尺寸
            //剪裁的宽度
            int w = thePrintArea.Width - (int)Math.Round((myMargins.Right * k), 0, MidpointRounding.AwayFromZero) - x;
            //剪裁的高度
            int h = Printer.pd.DefaultPageSettings.Bounds.Height - (int)Math.Round((myMargins.Bottom * k), 0, MidpointRounding.AwayFromZero) - y;

			return new Rectangle(x , y, w, h);
        }

        }
}
