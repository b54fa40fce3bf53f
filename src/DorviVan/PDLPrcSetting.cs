/*
 * Carries the per-page inputs PdlAnalyzer reads: the page stream parsed with XmlReader, the
 * bSmallChar and bOverflow switches, and the uiCharSize threshold. Each property is a plain field
 * accessor.
 */
using System.IO;
using System.Windows;

namespace DorviVan
{
	//Checker用パラメータのインターフェース
	public class PDLPrcSetting : IPDLPrcSetting
	{
		//documentのもつ一ページ分のstream
		private uint uiCharThreshold;							//ユーザの設定した文字エロージョンサイズの結果閾値(固定値で400dpiで小文字エラー判定)
		private Stream _fixedpagestream;						//一ページ分のdocumentのストリーム

		#region -- interface IPDLPrcSetting --
		/// <summary>
		/// PdlAnalyzer flags small characters when a rounded stroke size is less than or equal to
		/// this value.
		/// </summary>
		public uint uiCharSize
		{
			get
			{
				return uiCharThreshold;
			}
			set
			{
				uiCharThreshold = value;
			}
		}
		public Stream fixedpagestream
		{
			get
			{
				return _fixedpagestream;
			}
			set
			{
				_fixedpagestream = value;
			}
		}
		private bool _bblankpage;
		public bool bBlankPage
		{
			get
			{
				return _bblankpage;
			}
			set
			{
				_bblankpage = value;
			}
		}
		private bool _boverflow;
		public bool bOverflow
		{
			get
			{
				return _boverflow;
			}
			set
			{
				_boverflow = value;
			}
		}
		private bool _bsmallchar;
		public bool bSmallChar
		{
			get
			{
				return _bsmallchar;
			}
			set
			{
				_bsmallchar = value;
			}
		}
		#endregion -- interface IPDLPrcSetting --
	}
}
