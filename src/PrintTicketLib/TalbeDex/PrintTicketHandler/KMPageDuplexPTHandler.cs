/*
 * Reads and writes the duplex feature of a print ticket XML document for a KMPageDuplexData
 * object. GetData maps the stored option name to the duplex enum. When the data reports a booklet
 * layout, it also reads the booklet binding type and border setting from paired sub-features.
 * SetData accepts only Simplex or Duplex, replaces the feature with one carrying that option, and
 * writes no booklet sub-features. DeleteData removes the duplex feature.
 */
using System;
using System.Xml;
using PrintTicketLib.TalbeDex.Schema;


namespace PrintTicketLib.TalbeDex.PrintTicketHandler
{
    public class KMPageDuplexPTHandler : PTHandler
    {
		// constructor
		public KMPageDuplexPTHandler(XmlDocument printTicket)
        : base(ref printTicket)
		{
		}
	
		// this method deletes PELRORIA PageDuplex print data from print ticket file
		public void DeleteData()
		{
            DeleteFeature(PageDuplexSchema.DUPLEX_FEATURE);
		}

		// this method gets kmpageduplex print data from print ticket file
		public void GetData(KMPageDuplexData pageDuplexData)
		{
			// A null data object makes GetData do nothing.
			if (pageDuplexData != null)
			{
				string option = "";

                GetFeatureOptionValue(PageDuplexSchema.DUPLEX_FEATURE, out option);

				// If no table entry matches, Duplex keeps its previous value.
				for (PageDuplexSchema.EDuplexOption iOption = PageDuplexSchema.EDuplexOption.EDuplexOptionMin; iOption < PageDuplexSchema.EDuplexOption.EDuplexOptionMax; iOption++)
				{
                    if (option == PageDuplexSchema.DUPLEX_OPTIONS[(int)iOption])
					{
						pageDuplexData.Duplex = iOption;
						break;
					}
				}

                // Booklet details are read only when the data reports a booklet layout. The
                // current values are passed in so that an unmatched binding option leaves them as
                // they were.
                if (pageDuplexData.IsBooklet())
                {
                    PageDuplexSchema.EDuplexBookletBindingTypeOption bindingType = pageDuplexData.BookletBindingType;
                    bool bookletBorderEnabled = pageDuplexData.BookletBorderEnabled;
                    GetBindingTypeAndBorderData(ref bindingType, ref bookletBorderEnabled);
                    pageDuplexData.BookletBindingType = bindingType;
                    pageDuplexData.BookletBorderEnabled = bookletBorderEnabled;
                }
			}
		}

        /// <summary>
        /// Each sub-feature value is looked up in its own option table. An empty value resets to
        /// the defaults: Min binding type and border off.
        /// </summary>
        private void GetBindingTypeAndBorderData(ref PageDuplexSchema.EDuplexBookletBindingTypeOption bookletBindingType,
            ref bool bookletBorderEnabled)
        {
            String option = String.Empty;
            GetFeatureValueForPair(PageDuplexSchema.DUPLEX_FEATURE, PageDuplexSchema.DUPLEX_BOOKLET_BINDING_TYPE_SUBFEATURE, out option);
            PageDuplexSchema.EDuplexBookletBindingTypeOption bindingType;
            if (option.Length > 0)
            {
                // A non-empty value that matches no entry leaves bookletBindingType unchanged.
                for (bindingType = PageDuplexSchema.EDuplexBookletBindingTypeOption.EDuplexBookletBindingTypeOptionMin; bindingType < PageDuplexSchema.EDuplexBookletBindingTypeOption.EDuplexBookletBindingTypeOptionMax; bindingType++)
                {
                    if (option == PageDuplexSchema.DUPLEX_BOOKLET_BINDING_TYPE_OPTIONS[(int)bindingType])
                    {
                        bookletBindingType = bindingType;
                        break;
                    }
                }
            }
            else
            {
                bookletBindingType = PageDuplexSchema.EDuplexBookletBindingTypeOption.EDuplexBookletBindingTypeOptionMin;
            }

            String option2 = String.Empty;
            GetFeatureValueForPair(PageDuplexSchema.DUPLEX_FEATURE, PageDuplexSchema.DUPLEX_BOOKLET_BORDER_SUBFEATURE, out option2);
            PageDuplexSchema.EDuplexBookletBorderOption borderOption;
            if (option2.Length > 0)
            {
                // Border starts off and turns on only when the value matches the
                // DuplexBookletBorderOn entry; any other match, or no match, leaves it false.
                bookletBorderEnabled = false;
                for (borderOption = PageDuplexSchema.EDuplexBookletBorderOption.EDuplexBookletBorderOptionMin; borderOption < PageDuplexSchema.EDuplexBookletBorderOption.EDuplexBookletBorderOptionMax; borderOption++)
                {
                    if (option2 == PageDuplexSchema.DUPLEX_BOOKLET_BORDER_OPTIONS[(int)borderOption])
                    {
                        if (PageDuplexSchema.EDuplexBookletBorderOption.DuplexBookletBorderOn == borderOption)
                        {
                            bookletBorderEnabled = true;
                        }
                        break;
                    }
                }
            }
            else
            {
                bookletBorderEnabled = false;
            }
        }

        // this method sets kmkmpageduplex print data into print ticket file
        public void SetData(KMPageDuplexData pageDuplexData)
		{
			// A null data object makes SetData do nothing.
			if (pageDuplexData != null)
			{
				// Any option other than Simplex or Duplex throws before the ticket is touched.
				if (pageDuplexData.Duplex != PageDuplexSchema.EDuplexOption.Simplex
				&& pageDuplexData.Duplex != PageDuplexSchema.EDuplexOption.Duplex)
				{
					throw new Exception("XDM_IDS_DUPLEX_OVERRIDE_INVALID_OPTION_ERROR");
				}

				// The old feature is removed before the new one is built, so only one duplex
				// feature remains.
				DeleteData();
				XmlElement duplexFeatureNode = null, duplexSubOptionNode = null;
                CreateDevmodeNamedFeature (PageDuplexSchema.DUPLEX_FEATURE, 
					PageDuplexSchema.DUPLEX_OPTIONS[(int)pageDuplexData.Duplex], 
					out duplexFeatureNode, 
					out duplexSubOptionNode);
                // Appends only when both nodes were created; otherwise the old feature is already
                // gone and nothing replaces it.
                if (duplexFeatureNode != null && duplexSubOptionNode != null)
				{
					AppendNodeToFeature (ElteVikTicketSchema.PRINTTICKET_NAME, duplexFeatureNode);
				}
			}
		}

        /// <summary>
        /// Does nothing for a booklet layout; otherwise it calls IsBookletNoReduction on the data.
        /// </summary>
        private void ApplyBindingTypeAndBorderData(ref KMPageDuplexData pageDuplexData)
        {
            if (!pageDuplexData.IsBooklet())
            {
                pageDuplexData.IsBookletNoReduction();
            }
        }

	}
}
