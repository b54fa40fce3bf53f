/*
 * A value type describing one paper size: its name, keyword namespace and device name, its page
 * size in two forms, and dot counts for the page, the printable area and the margin. Helpers test
 * validity and tab-paper status, compare entries and swap orientation. GetPrintableArea converts
 * the printable area through the print resolution's ToXPS.
 */
using System;
using PrintTicketLib.TalbeDex.Schema;

namespace PrintTicketLib.TalbeDex
{
    public struct SybeTecProp
    {
        public String bstrName;
		
		// ////////////////////////////////////////////////スキーマ固有/////////////////
		public ElteVikTicketSchema.EKeywordNamespaceEnum eNamespace ;
		public String bstrDevName ;
		public String bstrNamespace ;
        public int pageWidth;
        public int pageHeight;
        public int pageWidthDot;
        public int pageHeightDot;
		public int printableWidthDot ;
        public int printableHeightDot;
        public int pageMarginDot;
		
        /// <summary>
		/// pPrintableAreaを戻り値として使用
		/// </summary>
		/// <param name="pPrintableArea"></param>
		public void GetPrintableArea( KMPrintQualityResolutionData pageResolutionData, ref KMGraphicsTypes.RectD pPrintableArea)
		{
			// A null rectangle is left as it is and nothing is written. X and Y both take the
			// single margin value, so the printable area starts the same distance in from the top
			// and from the left.
			if( pPrintableArea != null )
			{
			    pPrintableArea.X = pageResolutionData.ToXPS(pageMarginDot) ;
			    pPrintableArea.Y = pageResolutionData.ToXPS(pageMarginDot) ;
                pPrintableArea.Width = pageResolutionData.ToXPS(printableWidthDot);
                pPrintableArea.Height = pageResolutionData.ToXPS(printableHeightDot);
			}
		}

		/// <summary>
		/// Swaps the three width and height pairs; pageMarginDot is one value for both axes and
		/// stays unchanged. Because this is a struct, calling the method on a copy, such as one
		/// returned by a property, leaves the original unchanged.
		/// </summary>
		public void swapHeightWidth( )
		{
		    Swap( ref pageWidth, ref pageHeight );
		    Swap( ref pageWidthDot, ref pageHeightDot );
		    Swap( ref printableWidthDot, ref printableHeightDot );
		}

        /// <summary>
        /// Valid when the name is non-empty and either the device name is non-empty or the name is
        /// one of the tab paper sizes.
        /// </summary>
        public bool IsValid()
        {
            return ((bstrName != null && bstrName.Length > 0 )
                    &&(IsPageKMDevPTNameValid()
                        || (!IsPageKMDevPTNameValid() && IsTabPaperSize())     
                    )
            );
        }
        
        public bool IsTabPaperSize()
        {
            // Only the first two entries of TAB_PAGESIZE_OPTIONS count as tab paper.
            return (bstrName == SybeTecSchema.TAB_PAGESIZE_OPTIONS[0]
                || bstrName == SybeTecSchema.TAB_PAGESIZE_OPTIONS[1] );
        }

        public bool IsPageKMDevPTNameValid()
        {
            return (bstrDevName != null && bstrDevName.Length > 0);
        }

        /// <summary>
        /// Two entries match on name, page width and page height only; dot counts, namespace and
        /// device name are not compared.
        /// </summary>
        public bool IsSame(SybeTecProp compareTarget)
        {
            bool bRet = false ;
            bRet = ( compareTarget.bstrName == bstrName
			&& compareTarget.pageWidth == pageWidth
			&& compareTarget.pageHeight == pageHeight );
			
            return bRet ;
        }

        /// <summary>
        /// True only when the name is exactly SybeTecSchema.CUSTOM_PAPER_SIZE_NAME.
        /// </summary>
        public bool IsCustomUserPaper()
        {
            return ((SybeTecSchema.CUSTOM_PAPER_SIZE_NAME) == bstrName);
        }

		public int GetPageWidth()
		{
			return pageWidth;
		}

		public int GetPageHeight()
		{
			return pageHeight;
		}

		public int GetPageWidthDot()
		{
			return pageWidthDot;
		}

		public int GetPageHeightDot()
		{
			return pageHeightDot;
		}

        public int GetPrintableWidthDot()
		{
			return printableWidthDot ;
		}
		
		public int GetPrintableHeightDot()
		{
			return printableHeightDot;
		}

        public int GetPageMarginDot()
        {
            return pageMarginDot;
        }

		private static void Swap( ref int a, ref int b )
		{
		    int tmp;
		    
		    tmp = a ;
		    a = b ;
		    b = tmp ;
		}

    }  // end of SybeTecProp
}
