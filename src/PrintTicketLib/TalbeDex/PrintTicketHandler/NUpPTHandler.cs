/*
 * Reads, writes and removes the NIN1 feature of the print ticket XmlDocument held by the base
 * PTHandler. GetData reads the on/off option, then the type, and then only the sub-features that
 * type needs: the poster margin, the booklet binding and border, or the order and border. SetData
 * range-checks every index, builds the root feature with all sub-features nested in it, and
 * appends it under the print ticket root. Each string read is matched against a NIN1 option table,
 * and the matching index becomes the enum value.
 */
using System;
using System.Xml;
using PrintTicketLib.TalbeDex.Schema;
using static PrintTicketLib.TalbeDex.Schema.NIn1DataSchema;

namespace PrintTicketLib.TalbeDex.PrintTicketHandler
{
	public class NUpPTHandler : PTHandler
	{
		public NUpPTHandler(XmlDocument printTicket) : base(ref printTicket)
		{
		}

		/// <summary>
		/// Matches the type value against the first nine NIN1_TYPE_OPTIONS entries, and on a match
		/// the index becomes aData. With no match it throws, leaving aData as passed in. Nine is
		/// the same bound SetData enforces on Type.
		/// </summary>
		private void Get_N_Up_Type(ref ENIn1TypeOption aData)
		{
			string sOption = "";
			bool bOptionFind = false;
			GetFeatureValueForPair(NIN1_FEATURE, NIN1_TYPE_FEATURE, out sOption);
			for (ENIn1TypeOption pNIn1TypeOption = ENIn1TypeOption.ENIn1TypeOptionMin; (int)pNIn1TypeOption < 9; pNIn1TypeOption++)
			{
				if (sOption == NIN1_TYPE_OPTIONS[(int)pNIn1TypeOption])
				{
					aData = pNIn1TypeOption;
					bOptionFind = true;
					break;
				}
			}

			if (!bOptionFind)
			{
				throw new Exception(PrintTicketStrings.г());
			}
		}

		/// <summary>
		/// The binding takes the index of the first of four matching options, or stays as passed
		/// in. The border flag becomes true only on a match with the On option; otherwise it is
		/// left as passed and is never set to false.
		/// </summary>
		private void Get_2_in_1_Booklet(ref ENIn1BookletBindingTypeOption aBookletBindingType, ref bool isBookletBorderEnabled)
		{
			string sBookletBinding = "";
			GetFeatureValueForPair(NIN1_FEATURE, NIN1_BOOKLET_BINDING_TYPE_SUBFEATURE, out sBookletBinding);
			for (ENIn1BookletBindingTypeOption eBookletBindingTypeOption = ENIn1BookletBindingTypeOption.ENIn1BookletBindingTypeOptionMin; (int)eBookletBindingTypeOption < 4; eBookletBindingTypeOption++)
			{
				if (sBookletBinding == NIN1_BOOKLET_BINDING_TYPE_OPTIONS[(int)eBookletBindingTypeOption])
				{
					aBookletBindingType = eBookletBindingTypeOption;
					break;
				}
			}

			string sBookletBorder = "";
			GetFeatureValueForPair(NIN1_FEATURE, NIN1_BOOKLET_BORDER_SUBFEATURE, out sBookletBorder);
			for (ENIn1BookletBorderOption eBookletBorderOption = ENIn1BookletBorderOption.ENIn1BookletBorderOptionMin; (int)eBookletBorderOption < 2; eBookletBorderOption++)
			{
				if (sBookletBorder == NIN1_BOOKLET_BORDER_OPTIONS[(int)eBookletBorderOption])
				{
					if (ENIn1BookletBorderOption.NIn1BookletBorderOn != eBookletBorderOption)
					{
						break;
					}

					isBookletBorderEnabled = true;
					break;
				}
			}
			// The check runs on the value after the lookup, so it throws only when nothing matched
			// and the caller's value was already outside 0 to 3.
			if ((int)aBookletBindingType >= 4 || (int)aBookletBindingType < 0)
			{
				throw new Exception(PrintTicketStrings.в());
			}
		}

		/// <summary>
		/// Takes the first of eight matching order options; with no match aData keeps the caller's
		/// value.
		/// </summary>
		private void Get_2_in_1_order(ref ENIn1OrderTypeOption aData)
		{
			string pSourceStr = "";
			GetFeatureValueForPair(NIN1_FEATURE, NIN1_ORDER_TYPE_FEATURE, out pSourceStr);
			for (ENIn1OrderTypeOption pNupOrderTypeOption = ENIn1OrderTypeOption.ENIn1OrderTypeOptionMin; (int)pNupOrderTypeOption < 8; pNupOrderTypeOption++)
			{
				if (pSourceStr == NIN1_ORDER_TYPE_OPTIONS[(int)pNupOrderTypeOption])
				{
					aData = pNupOrderTypeOption;
					break;
				}
			}
		}

		/// <summary>
		/// Entry 0 gives false and entry 1 gives true; any other string, a missing one included,
		/// leaves aData unchanged.
		/// </summary>
		private void Get_NUp_border(ref bool aData)
		{
			string pSourceStr = "";
			GetFeatureValueForPair(NIN1_FEATURE, NIN1_BORDER_FEATURE, out pSourceStr);
			if (pSourceStr == NIN1_BORDER_OPTIONS[0])
			{
				aData = false;
			}
			else if (pSourceStr == NIN1_BORDER_OPTIONS[1])
			{
				aData = true;
			}
		}

		private void Get_2_4_8_in_1_border(ref ENIn1BorderTypeOption aData)
		{
			string pSourceStr = "";
			// Unlike the other lookups, this pair is keyed under the border feature, because
			// SetData nests the border type inside the border feature rather than directly in the
			// root.
			GetFeatureValueForPair(NIN1_BORDER_FEATURE, NIN1_BORDER_TYPE_SUBFEATURE, out pSourceStr);
			for (ENIn1BorderTypeOption pNupBorderTypeOption = ENIn1BorderTypeOption.ENIn1BorderTypeOptionMin; (int)pNupBorderTypeOption < 2; pNupBorderTypeOption++)
			{
				if (pSourceStr == NIN1_BORDER_TYPE_OPTIONS[(int)pNupBorderTypeOption])
				{
					aData = pNupBorderTypeOption;
					break;
				}
			}
		}

		public void GetData(NIn1Data nUpData)
		{
			if (nUpData != null)
			{
				string sNUpEnable = "";
				GetFeatureOptionValue(NIN1_FEATURE, out sNUpEnable);
				// Only a value equal to NIN1_OPTIONS[1] turns the feature on; any other value sets
				// Enabled false and leaves every other field as it was.
				if (sNUpEnable == NIN1_OPTIONS[1])
				{
					nUpData.Enabled = true;
					// Each property is copied to a local because a property cannot be passed by
					// ref, then written back after the helper returns.
					ENIn1TypeOption type = nUpData.Type;
					Get_N_Up_Type(ref type);
					nUpData.Type = type;
					if (nUpData.IsPoster())
					{
						string sMarginOption = "";
						GetFeatureValueForPair(NIN1_FEATURE, NIN1_POSTER_MARGIN_LINE_FEATURE, out sMarginOption);
						// Entry 1 turns the margin line on and entry 0 turns it off; an unmatched
						// or missing value falls back to SetDefaultPosterMargin.
						if (sMarginOption == NIN1_POSTER_MARGIN_LINE_OPTION[1])
						{
							nUpData.PosterMarginEnabled = true;
						}
						else if (sMarginOption == NIN1_POSTER_MARGIN_LINE_OPTION[0])
						{
							nUpData.PosterMarginEnabled = false;
						}
						else
						{
							nUpData.SetDefaultPosterMargin();
						}
					}
					else if (nUpData.IsBooklet())
					{
						ENIn1BookletBindingTypeOption bookletBindingType = nUpData.BookletBindingType;
						bool bookletBorderEnabled = nUpData.BookletBorderEnabled;
						Get_2_in_1_Booklet(ref bookletBindingType, ref bookletBorderEnabled);
						nUpData.BookletBindingType = bookletBindingType;
						nUpData.BookletBorderEnabled = bookletBorderEnabled;
					}
					else if (nUpData.IsXIn1())
					{
						ENIn1OrderTypeOption orderType = nUpData.OrderType;
						Get_2_in_1_order(ref orderType);
						nUpData.OrderType = orderType;
						// The lookup leaves an unmatched value alone, so this reset catches an
						// order of 8 or more, or below 0, that the data already held.
						if ((int)nUpData.OrderType >= 8 || (int)nUpData.OrderType < 0)
						{
							nUpData.SetDefaultNIn1OrderType();
						}
						bool nupBorderEnabled = nUpData.NupBorderEnabled;
						Get_NUp_border(ref nupBorderEnabled);
						nUpData.NupBorderEnabled = nupBorderEnabled;
						// The border type is read only when the border is on, so with the border
						// off NupBorderType keeps its prior value.
						if (nUpData.NupBorderEnabled)
						{
							ENIn1BorderTypeOption nupBorderType = nUpData.NupBorderType;
							Get_2_4_8_in_1_border(ref nupBorderType);
							nUpData.NupBorderType = nupBorderType;
							if ((int)nUpData.NupBorderType < 0 || (int)nUpData.NupBorderType >= 2)
							{
								nUpData.SetDefaultNIn1Border();
							}
						}
					}
					else
					{
						// A type that passes none of the IsPoster, IsBooklet or IsXIn1 checks is
						// treated as disabled.
						nUpData.Disable();
					}
				}
				else
				{
					nUpData.Enabled = false;
				}
			}
			else
			{
				nUpData.Disable();
			}
		}

		public void DebugPrintData(NIn1Data nUpData)
		{
			// Only reads Enabled and discards it; nothing is written or printed.
			_ = nUpData.Enabled;
		}

		public void DeleteData()
		{
			// Removes the whole NIN1 feature along with its nested sub-features; SetData does not
			// call this itself.
			DeleteFeature(NIN1_FEATURE);
		}

		public void SetData(NIn1Data nUpData)
		{
			if (nUpData != null)
			{
				// The flag is true when any index is out of range: Type must be 0 to 8, OrderType
				// 0 to 7, NupBorderType 0 to 1 and BookletBindingType 0 to 3, which are the bounds
				// of the tables indexed below. For example, an OrderType of 8 throws before any
				// element is built, so the ticket is left unchanged.
				bool checkValidValues = (int)nUpData.Type < 0 || (int)nUpData.Type >= 9 || (int)nUpData.OrderType < 0 || (int)nUpData.OrderType >= 8 || (int)nUpData.NupBorderType < 0 || (int)nUpData.NupBorderType >= 2 || (int)nUpData.BookletBindingType < 0 || (int)nUpData.BookletBindingType >= 4;
				if (!checkValidValues)
				{
					ENIn1Option eNIn1Option = ENIn1Option.ENIn1OptionMin;
					eNIn1Option = (nUpData.Enabled ? ENIn1Option.ON : ENIn1Option.ENIn1OptionMin);
					CreateDevmodeNamedFeature(NIN1_FEATURE, NIN1_OPTIONS[(int)eNIn1Option], out XmlElement targetOptionsFeature, out XmlElement _);
					CreateDevmodeNamedFeature(NIN1_TYPE_FEATURE, NIN1_TYPE_OPTIONS[(int)nUpData.Type], out XmlElement targetTypeFeature, out XmlElement _);
					CreateDevmodeNamedFeature(NIN1_ORDER_TYPE_FEATURE, NIN1_ORDER_TYPE_OPTIONS[(int)nUpData.OrderType], out XmlElement targetOrderTypeFeature, out XmlElement _);
					ENIn1BookletBorderOption eNIn1BookletBorderOption = ENIn1BookletBorderOption.ENIn1BookletBorderOptionMin;
					// The booklet border enum values supply the index into NIN1_BORDER_OPTIONS for
					// NupBorderEnabled.
					eNIn1BookletBorderOption = (nUpData.NupBorderEnabled ? ENIn1BookletBorderOption.NIn1BookletBorderOn : ENIn1BookletBorderOption.ENIn1BookletBorderOptionMin);
					CreateDevmodeNamedFeature(NIN1_BORDER_FEATURE, NIN1_BORDER_OPTIONS[(int)eNIn1BookletBorderOption], out XmlElement borderTargetOptionsFeature, out XmlElement _);
					CreateDevmodeNamedFeature(NIN1_BORDER_TYPE_SUBFEATURE, NIN1_BORDER_TYPE_OPTIONS[(int)nUpData.NupBorderType], out XmlElement targetBorderTypeOptions, out XmlElement _);
					ENIn1PosterMarginLineOption eNIn1PosterMarginLineOption = ENIn1PosterMarginLineOption.ENIn1PosterMarginLineOptionMin;
					eNIn1PosterMarginLineOption = (nUpData.PosterMarginEnabled ? ENIn1PosterMarginLineOption.PosterMarginOn : ENIn1PosterMarginLineOption.ENIn1PosterMarginLineOptionMin);
					CreateDevmodeNamedFeature(NIN1_POSTER_MARGIN_LINE_FEATURE, NIN1_POSTER_MARGIN_LINE_OPTION[(int)eNIn1PosterMarginLineOption], out XmlElement targetMarginOptionsFeature, out XmlElement _);
					CreateDevmodeNamedFeature(NIN1_BOOKLET_BINDING_TYPE_SUBFEATURE, NIN1_BOOKLET_BINDING_TYPE_OPTIONS[(int)nUpData.BookletBindingType], out XmlElement targetBookletBindingFeature, out XmlElement _);
					CreateDevmodeNamedFeature(NIN1_BOOKLET_BORDER_SUBFEATURE, NIN1_BOOKLET_BORDER_OPTIONS[(int)(nUpData.BookletBorderEnabled ? ENIn1BookletBorderOption.NIn1BookletBorderOn : ENIn1BookletBorderOption.ENIn1BookletBorderOptionMin)], out XmlElement targetBookletBorderFeature, out XmlElement _);

					// Nesting the border type inside the border feature matches where
					// Get_2_4_8_in_1_border looks for it.
					borderTargetOptionsFeature.AppendChild(targetBorderTypeOptions);

					// Every sub-feature is attached to the root whatever Type or Enabled hold, so
					// all fields are written on each call.
					targetOptionsFeature.AppendChild(targetTypeFeature);
					targetOptionsFeature.AppendChild(targetOrderTypeFeature);
					targetOptionsFeature.AppendChild(borderTargetOptionsFeature);
					targetOptionsFeature.AppendChild(targetMarginOptionsFeature);
					targetOptionsFeature.AppendChild(targetBookletBindingFeature);
					targetOptionsFeature.AppendChild(targetBookletBorderFeature);

					AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, targetOptionsFeature);
				}
				else
				{
					throw new Exception(PrintTicketStrings.б());
				}
			}
		}
	}
}
