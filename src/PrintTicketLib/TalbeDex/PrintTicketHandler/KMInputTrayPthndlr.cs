/*
 * Reads and writes the input-tray feature of a print ticket XML document for a KMInputTrayData
 * object. GetData matches the stored option name against the tray option table. It then reads an
 * optional device-name property, moving that property's namespace prefix into the data's namespace
 * field. SetData does the reverse: it replaces the feature with a new one whose option holds the
 * device name qualified by its namespace URI. DeleteData removes the feature.
 */
using System.Xml;
using PrintTicketLib.TalbeDex.Schema;


namespace PrintTicketLib.TalbeDex.PrintTicketHandler
{
    public class KMInputTrayPthndlr : PTHandler
    {
		// constructor
		public KMInputTrayPthndlr(XmlDocument printTicket)
        : base(ref printTicket)
		{
		}
	
		// this method gets km print data from print ticket file
		public void GetData(KMInputTrayData pPageInputTrayData)
		{
			// A null data object makes GetData do nothing.
			if (pPageInputTrayData != null)
			{
				string option;

                KMInputTraySchema.EInputTrayOption inputtray = KMInputTraySchema.EInputTrayOption.InputTrayAuto;

                GetFeatureOptionValue(KMInputTraySchema.INPUT_TRAY_FEATURE, out option);

                inputtray = KMInputTraySchema.EInputTrayOption.InputTrayAuto;

                // Scans from InputTrayAuto up to but not including Max. If no entry matches, the
                // data's inputtray is left unchanged.
                for (; inputtray < KMInputTraySchema.EInputTrayOption.EInputTrayOptionMax; inputtray++)
				{
					if (option == KMInputTraySchema.INPUT_TRAY_OPTIONS[(int)inputtray])
					{
						pPageInputTrayData.inputtray = inputtray;
						break;
					}
				}

                GetDevmodeValue(KMInputTraySchema.INPUT_TRAY_FEATURE, KMInputTraySchema.DEVICE_NAME_PROPERTY, out pPageInputTrayData.bstrDevName);
				if (pPageInputTrayData.IsTrayKMDevPTNameValid())
				{
					// The namespace is resolved while the prefix is still on the name, and then
					// the prefix is stripped so bstrDevName holds the bare name.
					GetKeywordNamespaceEnumOfName(pPageInputTrayData.bstrDevName, out pPageInputTrayData.eNamespace);
					StripNamespacePrefix(ref pPageInputTrayData.bstrDevName);
				}
			}
		}
		
		// this method sets km print data into print ticket file
		public void SetData(KMInputTrayData pPageInputTrayData)
		{
			// An out-of-range tray value makes SetData do nothing, leaving any existing feature in
			// the ticket.
			if (pPageInputTrayData.inputtray >= KMInputTraySchema.EInputTrayOption.InputTrayAuto
			&& pPageInputTrayData.inputtray < KMInputTraySchema.EInputTrayOption.EInputTrayOptionMax)
			{
                string attrFeatureName = KMInputTraySchema.INPUT_TRAY_FEATURE;
				DeleteFeature(attrFeatureName);
				XmlElement inputTrayFeatureNode, inputTraySubOptionNode;
                CreateDevmodeNamedFeature(KMInputTraySchema.INPUT_TRAY_FEATURE, KMInputTraySchema.INPUT_TRAY_OPTIONS[(int)pPageInputTrayData.inputtray], out inputTrayFeatureNode, out inputTraySubOptionNode);
					
				// The device-name property is added only for a non-empty name; otherwise the
				// option carries no property.
				if (pPageInputTrayData.bstrDevName.Length > 0)
				{
					string str1 = "";
					string str2 = null;
					XmlElement inputTrayPreferredDevFullNameNode = null;
					// The written value is the namespace URI followed directly by the bare name,
					// stored as a QName-typed value.
					GetKeywordNamespaceUri(pPageInputTrayData.eNamespace, out str2);
					str1 += str2;
					str1 += pPageInputTrayData.bstrDevName;

					AppendTypedValue(KMInputTraySchema.DEVICE_NAME_PROPERTY, 
						ElteVikTicketSchema.SCHEMA_QNAME, 
						str1, 
						out inputTrayPreferredDevFullNameNode);
					
					inputTraySubOptionNode.AppendChild(inputTrayPreferredDevFullNameNode);
				}
					
				// The feature is appended only after the optional property has been attached to
				// its option.
				AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, inputTrayFeatureNode);
			}
		}

		// this method deletes km print data from print ticket file
		public void DeleteData()
		{
            DeleteFeature(KMInputTraySchema.INPUT_TRAY_FEATURE);
		}
    }
}
