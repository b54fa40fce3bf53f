using System.Xml;
using PrintTicketLib;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;

namespace PrintTicketHandlers
{
	internal partial class PageOutputColorHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<PageOutputColorData>
	{
		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="printTicket">Output XmlDocument 객체</param>
		/// <remarks></remarks>
		public PageOutputColorHandler(XmlDocument printTicket)
			: base(ref printTicket)
		{
		}

		/// <summary>
		/// 속성정보 이미지 인지정보 읽어들여 반환
		/// </summary>
		/// <remarks></remarks>
		public void Get(ref PageOutputColorData data)
		{
			// Both values are read fresh from the ticket and overwrite whatever data already held.
			data.PageOutputColor = GetPageOutputColor();
			data.DeviceBitsPerPixel = GetDeviceBitsPerPixel();
		}

		/// <summary>
		/// 속성정보 이미지 인식정보 설정
		/// </summary>
		/// <param name="data">설정 될 속성 정보</param>
		/// <remarks></remarks>
		public void Set(ref PageOutputColorData data)
		{
			// Removes the existing feature first, so repeated calls replace the entry instead of
			// adding another.
			Delete();

			XmlElement printTicket = SetPageOutputColor(data);
			AppendNodeToFeature(PrintTicketLib.ElteVikTicketSchema.PRINTTICKET_NAME, printTicket);
		}

		/// <summary>
		/// 속성정보 이미지 인지정보 삭제
		/// </summary>
		/// <remarks></remarks>
		public void Delete()
		{
			DeletePskFeature(PageOutputColorSchema.PAGEOUTPUTCOLOR_FEATURE);
		}

		/// <summary>
		/// Reads the output colour option; a missing or unknown option gives Color.
		/// </summary>
		private PageOutputColorSchema.EPageOutputColorOption GetPageOutputColor()
		{
			string strOption;
			GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageOutputColorSchema.PAGEOUTPUTCOLOR_FEATURE, out strOption);
			return (PageOutputColorSchema.EPageOutputColorOption)GetOptionIndex(strOption, PageOutputColorSchema.PAGEOUTPUTCOLOR_OPTIONS);
		}

		/// <summary>
		/// Reads the bits per pixel from the option's scored property; 0 when it is missing.
		/// </summary>
		private int GetDeviceBitsPerPixel()
		{
			int bitsPerPixel;
			GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageOutputColorSchema.PAGEOUTPUTCOLOR_FEATURE,
							   ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageOutputColorSchema.PAGEOUTPUTCOLOR_FEATURE_DBPP_PROPERTY, out bitsPerPixel);
			return bitsPerPixel;
		}

		/// <summary>
		/// Builds the output colour feature; its option holds the bits per pixel as a scored
		/// property.
		/// </summary>
		private XmlElement SetPageOutputColor(PageOutputColorData data)
		{
			XmlElement featureElement, optionElement, bitsPerPixelElement;
			CreatePskNamedFeature(PageOutputColorSchema.PAGEOUTPUTCOLOR_FEATURE, PageOutputColorSchema.PAGEOUTPUTCOLOR_OPTIONS[(int)data.PageOutputColor], out featureElement, out optionElement);
			CreateIntParamInitWithValue(PageOutputColorSchema.PAGEOUTPUTCOLOR_FEATURE_DBPP_PROPERTY, data.DeviceBitsPerPixel, out bitsPerPixelElement);
			optionElement.AppendChild(bitsPerPixelElement);
			return featureElement;
		}
	}
}
