/*
 * Reads one page's XML in a single forward pass and, depending on two switches in the settings,
 * does two jobs at once. With bOverflow it copies elements, attributes except Clip, whitespace and
 * the declaration into a new MemoryStream, returned rewound as fixedpagestreamNoClip. With
 * bSmallChar it hands each element to GetMinFontSize. That method keeps a stack of enclosing Path
 * attribute strings and, for each PathGeometry with a stroke, derives a scaled size. It records
 * the smallest such size and whether it meets the threshold.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Packaging;

using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;

using System.Globalization;
using System.Threading;

using AdviceWarnInternal;

namespace DorviVan
{
	public class PdlAnalyzer
	{
		#region		--- field ---

		string m_strElemName;
		/// <summary>
		/// Scale of the current PathGeometry, reset to 1 for each one.
		/// </summary>
		double m_dbAllMatrix = 1;
		/// <summary>
		/// Product of the scales of every stacked Path attribute, recomputed only for PathGeometry
		/// elements with non-blank Data.
		/// </summary>
		double m_dbParentMatrix = 1;
		/// <summary>
		/// Absolute stroke thickness; kept from an earlier PathGeometry when the current one has no
		/// StrokeThickness.
		/// </summary>
		double m_dbPathMatrix;

		/// <summary>
		/// Smallest size seen so far; starts at 100, so the first qualifying stroke at or below 100
		/// replaces it.
		/// </summary>
		int m_iMinFontSize = 100;

		IPDLPrcSetting parameter;

		/// <summary>
		/// Stack of Path attribute values, pushed for non-empty Path elements and popped at their
		/// end tags; empty Path elements are not pushed because no end tag follows.
		/// </summary>
		ArrayList array = new ArrayList();

		IPDLPrcResult pdlresult = new PDLPrcResult();

		IDriverSetting foo;

		#endregion ---field---

		#region		--- constructor ---

		//コンストラクター
		public PdlAnalyzer(IPDLPrcSetting ipdlprcsetting, IDriverSetting idriversetting)
		{
			parameter = ipdlprcsetting;
			foo = idriversetting;
		}

		#endregion	--- constructor ---

		#region		--- method ---

		public IPDLPrcResult PDLAnalyze()
		{
			Console.Write(StringTable.TextAt3290());

			double intSreenScale = 1;

			//スクリーン解像度によって小丸か決定する場合
			if (parameter.bSmallChar)
			{
				ZoomCalculator zoomCalculator = new ZoomCalculator(foo);
				intSreenScale = zoomCalculator.ZoomCaluculation();
			}

			//fixpage_{n}.xmlを開く
			XmlReader reader = XmlReader.Create(parameter.fixedpagestream);
			pdlresult.fixedpagestreamNoClip = new MemoryStream();
			XmlWriter xw = XmlWriter.Create(pdlresult.fixedpagestreamNoClip);
			while (reader.Read())
			{
				//ノードがEmptyElementかチェック
				bool bEmpty = reader.IsEmptyElement;

				// IsEmptyElement was read before the switch because, once the attribute loop moves
				// the reader onto an attribute, it reports false.
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
						if (parameter.bSmallChar)
						{
							m_strElemName = reader.Name;
							// Runs before the attribute loop, while the reader is still on the
							// element, so GetMinFontSize can read attributes and IsEmptyElement.
							GetMinFontSize(reader, intSreenScale);
						}

						//外印警告用の処理 (ノードの書き込み)
						if (parameter.bOverflow)
						{
							// The element keeps its namespace, so the page's own xmlns attribute,
							// copied below, declares the same one.
							xw.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);
							//エレメントのすべての属性に対してループを回す
							while (reader.MoveToNextAttribute())
							{
								//Clip要素は無視
								if (reader.LocalName != "Clip")
								{
									//xml:spaceとbook:xml:space は区別する
									if (reader.LocalName != "space")
									{
										xw.WriteAttributeString(reader.Prefix, reader.LocalName, reader.NamespaceURI, reader.Value);
									}
									else
									{
										// Any attribute with local name space is written under the
										// xml prefix with no namespace argument.
										xw.WriteAttributeString("xml", reader.LocalName, null, reader.Value);
									}
								}
							}
							// An empty element produces no EndElement node, so it is closed here.
							if (bEmpty)
								xw.WriteEndElement();
						}

						break;

					case XmlNodeType.EndElement:
						if (parameter.bOverflow)
						{
							xw.WriteEndElement();
						}

						//pathの入れ子だった場合、前回のlastMatrixをpopする
						if (reader.Name == "Path" && array.Count > 0)
						{
							// Pops the attribute pushed for this Path; the count check keeps the
							// pop harmless when nothing was pushed, as when bSmallChar is off.
							array.RemoveAt(array.Count - 1);
						}


						break;
					case XmlNodeType.XmlDeclaration:		//The XML declaration node <?xml ?>
						if (parameter.bOverflow)
						{
							xw.WriteStartDocument();
						}

						break;

					case XmlNodeType.Whitespace:
						if (parameter.bOverflow)
						{
							xw.WriteWhitespace(reader.Value);
						}
						break;
					// Node types not written here, such as text, comments and significant
					// whitespace, are left out of the copy.
					case XmlNodeType.SignificantWhitespace:
						break;
					case XmlNodeType.EndEntity:
						break;
				}

				xw.Flush();
			}
			xw.Flush();
			// XmlWriter.Create leaves CloseOutput false by default, so closing the writer keeps
			// the MemoryStream open for the Seek that rewinds it.
			xw.Close();
			pdlresult.fixedpagestreamNoClip.Seek(0, SeekOrigin.Begin);
			Console.Write("<PDL Reading Finished>");
			return pdlresult;
		}


		/// <summary>
		/// Always returns true; parsing errors, such as a transform with fewer than four
		/// comma-separated numbers or text that Double.Parse rejects, throw out through PDLAnalyze.
		/// </summary>
		private bool GetMinFontSize(XmlReader in_Reader, double dbScreenScale)
		{
			Console.WriteLine("<GetMinSize>");
			String[] ary = null;
			bool bResult = false;

			CultureInfo ci = Thread.CurrentThread.CurrentCulture;

			//スタックにpush
			if (m_strElemName == "Path")
			{
				string attr = in_Reader.GetAttribute(StringTable.TextAt416());
				if (!(in_Reader.IsEmptyElement))
					array.Add(attr);
			}

			// PathGeometry
			if (m_strElemName == "PathGeometry")//小回り対応 L"RenderTransform"から変更
			{
				string matrix = in_Reader.GetAttribute(StringTable.TextAt416());
				int i;
				m_dbAllMatrix = 1;
				if (matrix != null)
				{
					// Each dot is replaced with the current culture's decimal separator before
					// Double.Parse, so 0.5 parses as one half in a culture that uses a comma.
					ary = matrix.Split(',');
					for (i = 0; i < ary.Length; i++)
					{
						//カルチャに合わせて小数点区切りを置換　BZ54339
						ary[i] = ary[i].Replace(".", ci.NumberFormat.NumberDecimalSeparator);
					}
					// The scale is the length of the vector formed by entries 1 and 3; for
					// 2,0,0,2,0,0 it is sqrt(0 + 4) = 2.
					m_dbAllMatrix = (Math.Sqrt(Math.Pow(Double.Parse(ary[1]), 2) + Math.Pow(Double.Parse(ary[3]), 2)));	//dbAllMatrix

				}

				string lw = in_Reader.GetAttribute("StrokeThickness");
				if (lw != null)
				{
					//カルチャに合わせて小数点区切りを置換　BZ54339
					lw = lw.Replace(".", ci.NumberFormat.NumberDecimalSeparator);
					m_dbPathMatrix = Math.Abs(Double.Parse(lw));										//dbPathMatrix
				}

				string smDataString = in_Reader.GetAttribute("Data"); 										//smDataString
				if ((smDataString != null) && (smDataString) != "")
				{
					int intDataStringIndex = smDataString.Length;
					int intCountSpace = 0;

					for (intCountSpace = 0; intCountSpace < intDataStringIndex; intCountSpace++)
					{
						if (char.IsWhiteSpace(smDataString, intCountSpace) == false)
							break;
					}

					if (intCountSpace != intDataStringIndex)
					{
						m_dbParentMatrix = 1;
						for (i = 0; i < array.Count; i++)					// calculate strokethickness*clip*renderratio
						{
							string mat = (string)array[i];
							if (mat != null)
							{
								ary = mat.Split(',');
								for (int j = 0; j < ary.Length; j++)
								{
									//カルチャに合わせて小数点区切りを置換　BZ54339
									ary[j] = ary[j].Replace(".", ci.NumberFormat.NumberDecimalSeparator);
								}
								m_dbParentMatrix *= (System.Math.Sqrt(System.Math.Pow(Double.Parse(ary[1]), 2) + System.Math.Pow(Double.Parse(ary[3]), 2)));
							}
						}
						// For example screen scale 1, no stacked transforms, geometry scale 2 and
						// thickness 5 give 2 × 5 × 72 / 96 = 7.5, plus 0.5 truncated to 8.
						int iRound = (int)(dbScreenScale * m_dbParentMatrix * m_dbAllMatrix * m_dbPathMatrix * 72d / 96d + 0.5);//四捨五入
						Console.WriteLine("<SmallChar Gray zone>" + (m_dbParentMatrix * m_dbAllMatrix * m_dbPathMatrix * 72d / 96d + 0.5));
						Console.WriteLine("<GetMinFontSize>" + iRound + "/" + m_iMinFontSize);
						// Without a StrokeThickness on this element, neither the minimum nor the
						// warning is updated.
						if (lw != null && iRound <= m_iMinFontSize)
						{
							pdlresult.iFontSize = iRound;
							m_iMinFontSize = pdlresult.iFontSize;
						}

						if (lw != null)
						{
							Console.WriteLine("<SmallCharCheckZone>" + iRound + "/" + parameter.uiCharSize);
							if (iRound <= parameter.uiCharSize)
							{
								Console.WriteLine("WarnSetting");
								if (iRound <= m_iMinFontSize)
								{
									pdlresult.iFontSize = iRound;
									m_iMinFontSize = pdlresult.iFontSize;
								}
								Console.Write("<SmallCharCheckCheck>" + pdlresult.iFontSize);
								pdlresult.bSmallChar = true;
								pdlresult.iFontSize = m_iMinFontSize;
							}
						}
					}
				}
			}

			//出力するm_iMinFontSizeが0の場合は小丸なしとしensyouWarnningクラスへの受け渡しをしない
			if (pdlresult.iFontSize == 0 && pdlresult.bSmallChar == false)
			{
				// A size still at zero becomes -1 when no warning is set and 1 when one is; this
				// runs after every element.
				pdlresult.iFontSize = -1;
			}

			if (pdlresult.iFontSize == 0 && pdlresult.bSmallChar == true)
			{
				pdlresult.iFontSize = 1;
			}

			bResult = true;
			Console.WriteLine("</GetMinSize>");
			return bResult;
		}

		#endregion	--- method ---
	}
}
