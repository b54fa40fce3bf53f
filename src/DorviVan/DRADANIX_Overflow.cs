/*
 * Tests whether a byte image has non-zero cells inside border strips that lie outside configured
 * margins or shift areas, and records the answer for each edge in public boolean fields. Each
 * public entry point first turns its inputs into dots with the frame's horizontal DPI, then
 * divides by m_DotSize to get array cells, then scans rectangular strips with
 * CheckRectArrangeArray. CheckOverflow rounds up through ToRoundUp and sets the four m_bOutSide
 * flags. CheckOverflow_Clip rounds down through ToRoundDown and sets the same flags, while
 * CheckOverflowShift sets m_bShift flags only for positive shifts. The returned bool reports
 * conversion success, not overflow, so callers read the fields afterwards.
 */
using System;
using System.Windows.Media.Imaging;
using AdviceWarnInternal;

namespace DorviVan
{
	public class DRADANIX_Overflow : DRADANIX_Util
	{
		#region		--- field ---

		/// <summary>
		/// Set by CheckOveflowEachArea and CheckArrangeArray_Clip; every call of either overwrites
		/// all four, so they hold the result of the most recent margin check.
		/// </summary>
		public bool m_bOutSideTop;
		public bool m_bOutSideBottom;
		public bool m_bOutSideLeft;
		public bool m_bOutSideRight;

		/// <summary>
		/// Set by CheckOveflowEachAreaShift only for shift entries greater than zero; an entry of
		/// zero or less leaves its flag at false or at the value from an earlier call.
		/// </summary>
		public bool m_bShiftTop;
		public bool m_bShiftBottom;
		public bool m_bShiftLeft;
		public bool m_bShiftRight;

		/// <summary>
		/// Dots per array cell: every dot count is divided by this to get a cell index, so it must
		/// be non-zero for a finite quotient.
		/// </summary>
		private int m_DotSize;
		/// <summary>
		/// Height and width bound every scan and must match byResult, whose first index is the row;
		/// larger values make the scan index past the array and throw.
		/// </summary>
		private int m_ArrayHeight;
		private int m_ArrayWidth;

		#endregion	--- field ---

		#region		--- constructor ---

		//コンストラクター
		public DRADANIX_Overflow(int iAreaSize, int iArrayH, int iArrayW)
		{
			m_DotSize = iAreaSize;
			m_ArrayHeight = iArrayH;
			m_ArrayWidth = iArrayW;

		}

		#endregion	--- constructor ---

		#region		--- method ---

		//オーバーフロー判定
		public bool CheckOverflow(BitmapFrame frame, byte[,] byResult, int[] iMargin)
		{
			bool bResult = true;

			int[] intMarginDot = new int[4];
			// Margins are in the order left, top, right, bottom; for example a top margin of 10 at
			// 192 DPI gives 10 × 192 / 96 = 20 dots.
			bResult = ConvertSpi2Dot(frame.DpiX, iMargin, ref intMarginDot);

			int[] intMarginUnit = new int[4];
			// The second array is all zeros, so nothing is added; the returned array holds cell
			// counts, e.g. 20 dots with m_DotSize 8 is 2.5, rounded up to 3 cells.
			int[] intMarginHasu = ConvertMetric2Unit(intMarginDot, intMarginUnit);

			CheckOveflowEachArea(byResult, intMarginHasu);


			// The result only reports the unit conversion; overflow findings are left in the
			// m_bOutSide fields.
			return bResult;
		}

		//配列をチェックして外に印字されていたら、True配列に入れる
		private void CheckOveflowEachArea(byte[,] in_byIamge, int[] in_iMargin)
		{
			Console.Write(StringTable.TextAt1686());

			int iOutStartX = 0;
			int iOutEndX = 0;
			int iOutStartY = 0;
			int iOutEndY = 0;

			//---- 上の余白 チェック ---	

			iOutStartY = 0;
			// Top strip: rows 0 up to but not including the top margin (index 1), across the full
			// width.
			iOutEndY = in_iMargin[1];

			iOutStartX = 0;
			iOutEndX = m_ArrayWidth;

			Console.Write(StringTable.TextAt0(), iOutStartX, iOutEndX, iOutStartY, iOutEndY);

			m_bOutSideTop = CheckRectArrangeArray(in_byIamge, iOutStartY, iOutEndY, iOutStartX, iOutEndX);

			//---- 下の余白 チェック ---

			iOutStartY = m_ArrayHeight - in_iMargin[3];
			iOutEndY = m_ArrayHeight;

			iOutStartX = 0;
			iOutEndX = m_ArrayWidth;

			Console.Write(StringTable.TextAt0(), iOutStartX, iOutEndX, iOutStartY, iOutEndY);

			m_bOutSideBottom = CheckRectArrangeArray(in_byIamge, iOutStartY, iOutEndY, iOutStartX, iOutEndX);

			//---- 左の余白 チェック ---

			iOutStartY = in_iMargin[1] + 1;
			// Left and right strips span rows margin[1]+1 through m_ArrayHeight-margin[3]-2, so
			// with height 100 and top and bottom margins 3 they cover rows 4 to 95.
			iOutEndY = m_ArrayHeight - in_iMargin[3] - 1;

			iOutStartX = 0;
			iOutEndX = in_iMargin[0];

			Console.Write(StringTable.TextAt0(), iOutStartX, iOutEndX, iOutStartY, iOutEndY);

			m_bOutSideLeft = CheckRectArrangeArray(in_byIamge, iOutStartY, iOutEndY, iOutStartX, iOutEndX);

			//---- 右の余白 チェック ---

			iOutStartY = in_iMargin[1] + 1;
			iOutEndY = m_ArrayHeight - in_iMargin[3] - 1;

			// Right strip: the last margin[2] columns; a margin wider than the array can make the
			// start negative and the scan throw.
			iOutStartX = m_ArrayWidth - in_iMargin[2];
			iOutEndX = m_ArrayWidth;

			Console.Write(StringTable.TextAt0(), iOutStartX, iOutEndX, iOutStartY, iOutEndY);

			m_bOutSideRight = CheckRectArrangeArray(in_byIamge, iOutStartY, iOutEndY, iOutStartX, iOutEndX);

			Console.Write(StringTable.TextAt446());
		}


		public bool CheckOverflowShift(BitmapFrame frame, byte[,] byResult, int[] iShift, int[] iMargin)
		{
			bool bResult = true;

			int[] intShiftDot = new int[4];
			int[] intMarginDot = new int[4];

			// Each shift goes through the single-int overload, which multiplies by the DPI without
			// dividing by 96; the margins below use the array overload, which does divide. Only
			// the last conversion's outcome reaches the caller, since each call overwrites
			// bResult.
			bResult = ConvertSpi2Dot(frame.DpiX, iShift[0], ref intShiftDot[0]);
			bResult = ConvertSpi2Dot(frame.DpiX, iShift[1], ref intShiftDot[1]);
			bResult = ConvertSpi2Dot(frame.DpiX, iShift[2], ref intShiftDot[2]);
			bResult = ConvertSpi2Dot(frame.DpiX, iShift[3], ref intShiftDot[3]);

			bResult = ConvertSpi2Dot(frame.DpiX, iMargin, ref intMarginDot);

			CheckOveflowEachAreaShift(byResult, intShiftDot, intMarginDot);

			return bResult;
		}

		/// <summary>
		/// Rounds iSpi times dbRes up to a whole number and stores it in iDot; a result beyond the
		/// int range makes Convert.ToInt32 throw, which is logged and returned as false with iDot
		/// unchanged.
		/// </summary>
		private bool ConvertSpi2Dot(double dbRes, int iSpi, ref int iDot)
		{
			bool bResult = true;

			double dbX = 0;

			try
			{
				dbX = ToRoundUp(iSpi * dbRes, 0);
				iDot = Convert.ToInt32(dbX);
			}
			catch (System.Exception e)
			{
				Console.WriteLine("エラー内容: " + e);
				bResult = false;
			}

			return bResult;
		}

		//SPIの値をdotに変換
		private bool ConvertSpi2Dot(double dbRes, int[] iSpi, ref int[] iDot)
		{
			bool bResult = true;

			double dbX = 0;
			double dbDots = 0;

			try
			{
				for (int i = 0; i < iSpi.Length; i++)
				{
					dbX = iSpi[i] * dbRes;

					// For example 7 at 144 DPI is 1008 / 96 = 10.5, rounded up to 11 dots; iDot
					// must be at least as long as iSpi.
					dbDots = ToRoundUp(dbX / 96d, 0);	//小数点以下切り上げ

					iDot[i] = Convert.ToInt32(dbDots);
				}
			}
			catch (System.Exception e)
			{
				Console.WriteLine("エラー内容: " + e);
				bResult = false;
			}

			return bResult;
		}


		//配列をチェックして外に印字されていたら、True配列に入れる
		private void CheckOveflowEachAreaShift(byte[,] in_byIamge, int[] in_iShift, int[] in_iMargin)
		{

			// Each cell count is (shift dots + margin dots) / m_DotSize rounded up, so the checked
			// strip also covers the margin.
			int[] intMarginUnit = ConvertMetric2Unit(in_iShift, in_iMargin);		//dot to unit & cal hasu

			int iOutStartX = 0;
			int iOutEndX = 0;
			int iOutStartY = 0;
			int iOutEndY = 0;

			//---- 左シフト領域 チェック ---


			if (in_iShift[0] > 0)
			{
				iOutStartY = 0;
				iOutEndY = m_ArrayHeight;

				// Shift index 0 sets m_bShiftLeft from the rightmost intMarginUnit[0] columns over
				// the full height.
				iOutStartX = (m_ArrayWidth - intMarginUnit[0]);
				iOutEndX = m_ArrayWidth;

				Console.Write("{0}, {1}, {2}, {3}", iOutStartX, iOutEndX, iOutStartY, iOutEndY);

				m_bShiftLeft = CheckRectArrangeArray(in_byIamge, iOutStartY, iOutEndY, iOutStartX, iOutEndX);
			}


			//---- 上シフト領域 チェック ---

			if (in_iShift[1] > 0)
			{
				// Shift index 1 sets m_bShiftTop from the bottom intMarginUnit[1] rows.
				iOutStartY = m_ArrayHeight - intMarginUnit[1];
				iOutEndY = m_ArrayHeight;

				iOutStartX = 0;
				iOutEndX = m_ArrayWidth;

				Console.Write("{0}, {1}, {2}, {3}", iOutStartX, iOutEndX, iOutStartY, iOutEndY);

				m_bShiftTop = CheckRectArrangeArray(in_byIamge, iOutStartY, iOutEndY, iOutStartX, iOutEndX);
			}


			//---- 右シフト領域 チェック ---

			if (in_iShift[2] > 0)
			{
				iOutStartY = 0;
				iOutEndY = m_ArrayHeight;

				iOutStartX = 0;
				// Shift index 2 sets m_bShiftRight from the leftmost columns.
				iOutEndX = (iOutStartX + intMarginUnit[2]);

				Console.Write("{0}, {1}, {2}, {3}", iOutStartX, iOutEndX, iOutStartY, iOutEndY);

				m_bShiftRight = CheckRectArrangeArray(in_byIamge, iOutStartY, iOutEndY, iOutStartX, iOutEndX);
			}

			//---- 下シフト領域 チェック ---

			if (in_iShift[3] > 0)
			{
				iOutStartY = 0;
				// Shift index 3 sets m_bShiftBottom from the topmost rows.
				iOutEndY = (iOutStartY + intMarginUnit[3]);

				iOutStartX = 0;
				iOutEndX = m_ArrayWidth;

				Console.Write("{0}, {1}, {2}, {3}", iOutStartX, iOutEndX, iOutStartY, iOutEndY);

				m_bShiftBottom = CheckRectArrangeArray(in_byIamge, iOutStartY, iOutEndY, iOutStartX, iOutEndX);
			}

			Console.Write("m_bShiftTop:{0}, m_bShiftBottom:{1}, m_bShiftLeft:{2}, m_bShiftRight:{3}",
				m_bShiftTop,
				m_bShiftBottom,
				m_bShiftLeft,
				m_bShiftRight);
		}

		//dotからユニットに変換
		private int[] ConvertMetric2Unit(int[] iMetric, int[] iHasu)
		{
			Console.Write(StringTable.TextAt5948());

			// iHasu must be at least as long as iMetric, and the log below reads four entries, so
			// iMetric needs at least four.
			int[] iUnit = new int[iMetric.Length];
			double dbUnit = 0;

			for (int i = 0; i < iMetric.Length; i++)
			{
				// For example 20 dots plus 0 in a 6-dot cell is 3.33, rounded up to 4 cells.
				dbUnit = ToRoundUp(Convert.ToDouble(iMetric[i] + iHasu[i]) / m_DotSize, 0);

				iUnit[i] = Convert.ToInt32(dbUnit);
			}

			Console.Write("余白(Left:{0} Top:{1} Right:{2} Bottom:{3})", iUnit[0], iUnit[1], iUnit[2], iUnit[3]);
			Console.Write(StringTable.TextAt4676());
			return iUnit;
		}


		//配列に印字がされているかのチェック
		private bool CheckRectArrangeArray(byte[,] in_byIamge, int in_iStartY, int in_iEndY, int in_iStartX, int in_iEndX)
		{
			bool bResult = false;
			// Rows run from in_iStartY and columns from in_iStartX up to but not including the end
			// values; an empty or inverted range returns false, and the first non-zero byte ends
			// both loops.
			for (int y = in_iStartY; y < in_iEndY; y++)
			{
				for (int x = in_iStartX; x < in_iEndX; x++)
				{
					if (in_byIamge[y, x] != 0)
					{
						bResult = true;
						break;
					}
				}
				if (bResult == true)
				{
					break;
				}
			}
			Console.Write("外印字：" + bResult);
			return bResult;
		}


		//オーバーフロー判定
		public bool CheckOverflow_Clip(BitmapFrame frame, byte[,] byResult, double dbTop, double dbBottom, double dbLeft, double dbRight)
		{
			// Same margin check as CheckOverflow, but each edge is rounded down at both steps, so
			// a strip never covers a partial cell, and the left and right strips span the full
			// height.
			bool bResult = true;
			int iOutTop = 0;
			int iOutBottom = 0;
			int iOutLeft = 0;
			int iOutRight = 0;

			// As in CheckOverflowShift, bResult keeps only the last conversion's outcome.
			bResult = ConvertSpi2Dot(frame.DpiX, dbTop, ref iOutTop);
			bResult = ConvertSpi2Dot(frame.DpiX, dbBottom, ref iOutBottom);
			bResult = ConvertSpi2Dot(frame.DpiX, dbLeft, ref iOutLeft);
			bResult = ConvertSpi2Dot(frame.DpiX, dbRight, ref iOutRight);

			int iHasuTop = ConvertMetric2UnitClip(iOutTop, 0);
			int iHasuBottom = ConvertMetric2UnitClip(iOutBottom, 0);
			int iHasuLeft = ConvertMetric2UnitClip(iOutLeft, 0);
			int iHasuRight = ConvertMetric2UnitClip(iOutRight, 0);

			CheckArrangeArray_Clip(byResult, iHasuTop, iHasuBottom, iHasuLeft, iHasuRight);

			return bResult;
		}

		//dotの切り捨て
		private bool ConvertSpi2Dot(double dbRes, double dbSpi, ref int iDot)
		{
			Console.Write(StringTable.TextAt1856());

			bool bResult = true;

			double dbX = 0;

			try
			{
				// For example 10.9 at 96 DPI gives 10.9 dots, rounded down to 10.
				dbX = ToRoundDown(dbSpi * dbRes / 96d, 0);
				iDot = Convert.ToInt32(dbX);
			}
			catch (System.Exception e)
			{
				Console.WriteLine("エラー内容: " + e);
				bResult = false;
			}

			Console.Write(StringTable.TextAt696(), dbSpi, iDot);

			return bResult;
		}

		//dotからユニットに変換
		private int ConvertMetric2UnitClip(int iMetric, int iHasu)
		{
			Console.Write(StringTable.TextAt5948());

			int iUnit = 0;
			double dbUnit = 0;

			// For example 10 dots with m_DotSize 4 is 2.5, rounded down to 2, so the top strip
			// checks rows 0 and 1.
			dbUnit = ToRoundDown(Convert.ToDouble(iMetric + iHasu) / m_DotSize, 0);
			iUnit = Convert.ToInt32(dbUnit);

			Console.Write("余白Ctrip({0})", iUnit);
			Console.Write(StringTable.TextAt4676());

			return iUnit;
		}

		//配列をチェックして外に印字されていたら、True配列に入れる
		private void CheckArrangeArray_Clip(byte[,] in_byIamge, int in_iTop, int in_iBottom, int in_iLeft, int in_iRight)
		{
			Console.Write(StringTable.TextAt1686());

			int iOutStartX = 0;
			int iOutEndX = 0;
			int iOutStartY = 0;
			int iOutEndY = 0;

			//---- 上の余白 チェック ---	

			iOutStartY = 0;
			iOutEndY = in_iTop;

			iOutStartX = 0;
			iOutEndX = m_ArrayWidth;

			Console.Write(StringTable.TextAt0(), iOutStartX, iOutEndX, iOutStartY, iOutEndY);

			m_bOutSideTop = CheckRectArrangeArray(in_byIamge, iOutStartY, iOutEndY, iOutStartX, iOutEndX);


			//---- 下の余白 チェック ---

			iOutStartY = m_ArrayHeight - in_iBottom;
			iOutEndY = m_ArrayHeight;

			iOutStartX = 0;
			iOutEndX = m_ArrayWidth;

			Console.Write(StringTable.TextAt0(), iOutStartX, iOutEndX, iOutStartY, iOutEndY);

			m_bOutSideBottom = CheckRectArrangeArray(in_byIamge, iOutStartY, iOutEndY, iOutStartX, iOutEndX);


			//---- 左の余白 チェック ---

			iOutStartY = 0;
			// Unlike CheckOveflowEachArea, the left and right strips here run over every row, so
			// the corners are scanned twice.
			iOutEndY = m_ArrayHeight;

			iOutStartX = 0;
			iOutEndX = in_iLeft;

			Console.Write(StringTable.TextAt0(), iOutStartX, iOutEndX, iOutStartY, iOutEndY);

			m_bOutSideLeft = CheckRectArrangeArray(in_byIamge, iOutStartY, iOutEndY, iOutStartX, iOutEndX);


			//---- 右の余白 チェック ---

			iOutStartY = 0;
			iOutEndY = m_ArrayHeight;

			iOutStartX = m_ArrayWidth - in_iRight;
			iOutEndX = m_ArrayWidth;

			Console.Write(StringTable.TextAt0(), iOutStartX, iOutEndX, iOutStartY, iOutEndY);

			m_bOutSideRight = CheckRectArrangeArray(in_byIamge, iOutStartY, iOutEndY, iOutStartX, iOutEndX);

			Console.Write(StringTable.TextAt446());
		}

		#endregion	--- method ---
	}
}
