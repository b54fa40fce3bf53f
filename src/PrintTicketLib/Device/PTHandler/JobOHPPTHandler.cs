using System.Xml;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;


namespace PrintTicketLib.Device.PTHandler
{
/// <summary>
	/// ElteVikTicket XmlDocument에 대한 JobOHP 정보를 입력 및 반환하기 위한 클래스
	/// </summary>
	/// <remarks></remarks>
	public class JobOHPPTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<PrintTicketLib.Device.PrintSettingsData.JobOHPData>
	{
		/// <summary>
		/// JobOHPPTHandler 생성자
		/// </summary>
		/// <param name="printTicket">입력 및 반환할 XmlDocument 객체</param>
		/// <remarks></remarks>
		public JobOHPPTHandler(XmlDocument printTicket)
			: base(ref printTicket)
		{
		}

		/// <summary>
		/// ElteVikTicket XmlDocument에서 JobOHP 정보를 읽어들여 반환
		/// </summary>
		/// <param name="data">반환 할 JobOHP 정보 개체</param>
		/// <remarks></remarks>
		public void Get(ref JobOHPData data)
		{
			// Only Blank and Print fill data; any other result leaves data untouched, tray
			// included.
			var eInterleave = GetJobOHPInterleaveOption();

			if (eInterleave == JobOHPSchema.EJobOHPInterleaveOption.Blank || eInterleave == JobOHPSchema.EJobOHPInterleaveOption.Print)
			{
				data.OHPInterleave = eInterleave;
				var strInterleaveTray = GetJobOHPInterleaveTray();
				// A missing or empty tray falls back to a fixed default tray string.
				if (strInterleaveTray != null && strInterleaveTray.Length > 0)
				{
					data.OHPInterleaveTray = strInterleaveTray;
				}
				else
				{
					data.OHPInterleaveTray = PrintTicketHandlers.StringTable.pz();
				}
			}
		}

		/// <summary>
		/// JobOHP 정보를 ElteVikTicket XmlDocument에 정보 설정
		/// </summary>
		/// <param name="data">설정될 JobOHP 정보 개체</param>
		/// <remarks></remarks>
		public void Set(ref JobOHPData data)
		{
			// Both the interleave and tray features are removed before writing, so a tray from an
			// earlier call does not survive when interleaving is off.
			Delete();
			AppendNodeToFeature(PrintTicketLib.ElteVikTicketSchema.PRINTTICKET_NAME, SetJobOHPInterleaveData(data.OHPInterleave));
			// 기본설정인 JobOHP 사용안함인 경우 Tray를 설정할 필요가 없다.
			if (!data.OHPInterleave.Equals(JobOHPSchema.EJobOHPInterleaveOption.EJobOHPInterleaveOptionMin))
			{
				AppendNodeToFeature(PrintTicketLib.ElteVikTicketSchema.PRINTTICKET_NAME, SetJobOHPInterleaveTray(data.OHPInterleaveTray));
			}

		}

		/// <summary>
		/// ElteVikTicket XmlDocument의 JobOHP 정보를 제거
		/// </summary>
		/// <remarks></remarks>
		public void Delete()
		{
			DeleteKmFeature(JobOHPSchema.JOBOHPINTERLEAVE_FEATURE);
			DeleteKmFeature(JobOHPSchema.JOBOHPOPTRAY_FEATURE);
		}

		/// <summary>
		/// XmlDocument에서 JobOHPInterleave 옵션을 반환
		/// </summary>
		/// <returns>JobOHPInterleave 옵션 반환</returns>
		/// <remarks></remarks>
		private JobOHPSchema.EJobOHPInterleaveOption GetJobOHPInterleaveOption()
		{
			string strOption;

			GetKmFeatureValue(JobOHPSchema.JOBOHPINTERLEAVE_FEATURE, out strOption);
			// Removes the namespace prefix so the value can be compared against the bare option
			// names.
			StripNamespacePrefix(ref strOption);
			// Scans three options; an unmatched value is treated as the Min (off) option.
			for (int i = 0; i < 3; i++)
			{
                if (strOption == JobOHPSchema.JOBOHPINTERLEAVE_OPTIONS[i])
                {
                    return (JobOHPSchema.EJobOHPInterleaveOption)i;
                }
			}

			return JobOHPSchema.EJobOHPInterleaveOption.EJobOHPInterleaveOptionMin;
		}

		/// <summary>
		/// XmlDocument에서 JobOHPInterleave Tray 옵션을 반환
		/// </summary>
		/// <returns>JobOHPInterleave Tray 옵션을 반환</returns>
		/// <remarks></remarks>
		private string GetJobOHPInterleaveTray()
		{
			string strOption;

			GetKmFeatureValue(JobOHPSchema.JOBOHPOPTRAY_FEATURE, out strOption);
			StripNamespacePrefix(ref strOption);
			return strOption;
		}

		/// <summary>
		/// JobOHPInterleave에 대한 XML 엘리먼트 정보 제작
		/// </summary>
		/// <param name="option">JobOHPInterleave 옵션</param>
		/// <returns>JobOHPInterleave에 대한 XML 엘리먼트 객체</returns>
		/// <remarks></remarks>
		private XmlElement SetJobOHPInterleaveData(JobOHPSchema.EJobOHPInterleaveOption option)
		{
			XmlElement targetOptionsFeature, targetFeature;

			// Casting option to an index relies on the enum order matching
			// JOBOHPINTERLEAVE_OPTIONS.
			CreateKmNamedFeature(JobOHPSchema.JOBOHPINTERLEAVE_FEATURE, JobOHPSchema.JOBOHPINTERLEAVE_OPTIONS[(int)option], out targetOptionsFeature, out targetFeature);
			return targetOptionsFeature;
		}

		/// <summary>
		/// JobOHPInterleave Tray에 대한 XML 엘리먼트 정보 제작
		/// </summary>
		/// <param name="tray">JobOHPInterleave 트레이</param>
		/// <returns>JobOHPInterleave Tray에 대한 XML 엘리먼트 객체</returns>
		/// <remarks></remarks>
		private XmlElement SetJobOHPInterleaveTray(string tray)
		{
			XmlElement targetOptionsFeature, targetFeature;

			// The tray string is written as given, with no check against a known list.
			CreateKmNamedFeature(JobOHPSchema.JOBOHPOPTRAY_FEATURE, tray, out targetOptionsFeature, out targetFeature);
			return targetOptionsFeature;
		}
	}
}
