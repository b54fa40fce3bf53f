/*
 * Groups three advice results into one object: WarningResult takes one instance of each result
 * interface at construction and exposes them through get-only properties. The nested
 * CBlankAdviceResult, COutsidePrintAdviceResult and CSmallCharPrintAdviceResult classes implement
 * those interfaces by storing the constructor arguments unchanged; only the font size can be
 * changed afterwards.
 */
using System;
using System.Windows;
using DorviVan;

namespace DorviVan
{
	public class WarningResult : IWarningResult
	{
		#region --- field and property ---
		private IBlankAdviceResult _iblankadviceresult;							// implementation of IBlankAdviceResult
		private IOutsidePrintAdviceResult _ioutsideprintadviceresult;			// implementation of IOutsidePrintAdviceResult
		private ISmallCharPrintAdviceResult _ismallcharprintadviceresult;		// implementation of ISmallCharPrintAdviceResult

		#endregion --- field ---

		#region -- constructor --

		//DriverSetting.dllでは宛先別設定の値が取得できないのでコンストラクタで受け取るようにしました。
		public WarningResult(	IBlankAdviceResult iblankadviceresult, 
								IOutsidePrintAdviceResult ioutsideprintadviceresult, 
								ISmallCharPrintAdviceResult ismallcharprintadviceresult)
		{
			try
			{
				// Arguments are stored as given, so a null one makes the matching property return
				// null.
				_iblankadviceresult = iblankadviceresult;
				_ioutsideprintadviceresult = ioutsideprintadviceresult;
				_ismallcharprintadviceresult = ismallcharprintadviceresult;
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
		}

		#endregion -- constructor --

		#region -- interface IWarningResult --
		public IBlankAdviceResult BlankAdviceResult
		{
			get
			{
				return _iblankadviceresult;
			}
		}

		public IOutsidePrintAdviceResult OutsidePrintAdviceResult
		{
			get
			{
				return _ioutsideprintadviceresult;
			}
		}

		/// <summary>
		/// Returns the instance passed in, so a font size set through it is seen by everyone
		/// holding this result.
		/// </summary>
		public ISmallCharPrintAdviceResult SmallCharPrintAdviceResult
		{
			get
			{
				return _ismallcharprintadviceresult;
			}
		}
		#endregion -- interface IWarningResult --




		/* checkerの結果で使用する警告表示用のクラスの定義*/

		#region -- 白紙警告の結果クラス定義 --
		public class CBlankAdviceResult : IBlankAdviceResult
		{
			#region -- field --
			/// <summary>
			/// Stores the result value and rate exactly as passed; no range is checked on the rate.
			/// </summary>
			private BlankResultEnum _iblankresult;
			private double _dbblankrate;
			#endregion -- field --

			#region -- constructor --
			public CBlankAdviceResult(BlankResultEnum iblankresult, double dbblankrate)
			{
				try
				{
					_iblankresult = iblankresult;
					_dbblankrate = dbblankrate;
				}
				catch (System.Exception ex)
				{
					throw ex;
				}
			}
			#endregion -- constructor --

			#region -- interface IBlankAdviceResult --
			public BlankResultEnum iBlankResult
			{
				get
				{
					return _iblankresult;
				}
			}

			public double dbBlankRate
			{
				get
				{
					return _dbblankrate;
				}
			}
			#endregion -- interface IBlankAdviceResult --
		}
		#endregion -- 白紙警告の結果クラス定義 --

		#region -- 外印字警告の結果クラス定義 --
		/// <summary>
		/// Nested inside WarningResult, so code outside refers to it as
		/// WarningResult.COutsidePrintAdviceResult.
		/// </summary>
		public class COutsidePrintAdviceResult : IOutsidePrintAdviceResult
		{
			#region -- field --
			private OutsideResultEnum _ioutsideresult;
			#endregion -- field --

			#region -- constructor --
			public COutsidePrintAdviceResult(OutsideResultEnum ioutsideresult)
			{
				try
				{
					_ioutsideresult = ioutsideresult;
				}
				catch (System.Exception ex)
				{
					throw ex;
				}
			}
			#endregion -- constructor --

			#region -- interface IOutsidePrintAdviceResult --
			public OutsideResultEnum iOutsideResult
			{
				get
				{
					return _ioutsideresult;
				}
			}
			#endregion -- interface IOutsidePrintAdviceResult --
		}
		#endregion -- 外印字警告の結果クラス定義 --

		#region -- 小文字警告の結果クラス定義 --
		public class CSmallCharPrintAdviceResult : ISmallCharPrintAdviceResult
		{
			#region --field--
			/// <summary>
			/// Only _ifontsize can change after construction, through the iFontSize setter.
			/// </summary>
			private SmallResultEnum _ismallresult;
			private int _ifontsize;
			#endregion --field--

			#region -- constructor --
			public CSmallCharPrintAdviceResult(SmallResultEnum ismallresult, int ifontsize)
			{
				try
				{
					_ismallresult = ismallresult;
					_ifontsize = ifontsize;
				}
				catch (System.Exception ex)
				{
					throw ex;
				}
			}
			#endregion -- constructor --

			#region -- interface ISmallCharPrintAdviceResult --
			public SmallResultEnum iSmallResult
			{
				get
				{
					return _ismallresult;
				}
			}

			public int iFontSize
			{
				get
				{
					return _ifontsize;
				}
				// No check is made; any int, negative included, is stored.
				set
				{
					_ifontsize = value;
				}
			}
			#endregion -- interface ISmallCharPrintAdviceResult --
		}
		#endregion -- 小文字警告の結果クラス定義 --

	}
}
