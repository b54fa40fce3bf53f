/*
 * Reads per-page-set settings from an XML print ticket into a PerPageData object, and can also
 * remove that feature from the ticket. GetData first checks whether the per-page-set feature holds
 * its enabled option. It then walks the index sets in order, collecting for each one its margins,
 * tab count, tab paper size and paper properties, and disables the whole data set at the first
 * index set that fails. Only while the data set is still enabled does it scan numbered list items.
 * Each list item needs page-number text, a valid tray device name, a mode and tab data. The field
 * itemNumber is shared state: GetItems sets it before each item, and every item, tab and text
 * helper uses it to build its feature names, so those helpers only address the right feature when
 * called from inside that loop.
 */
namespace PrintTicketLib.TalbeDex.PrintTicketHandler
{
   using System.Xml;
   using System.Text;
   using System.Collections.ObjectModel;
   using PrintTicketLib.Device.PrintTicketSchema;
   using PrintTicketLib.TalbeDex.Schema;

   /// <summary>
   /// Each private reader returns a bool success flag and writes its result through an out or ref
   /// parameter, or into the object passed in. Callers chain them with &amp;&amp; so that the first
   /// false stops the later reads.
   /// </summary>
   public class PerPagePTHandler : PTHandler
   {
      /// <summary>
      /// GetItems resets itemNumber to this value on each call, so every scan begins at item 1.
      /// </summary>
      private static readonly uint FirstItemNumber = 1;    // Index and # of item must > 0
      /// <summary>
      /// This is an inclusive upper bound: GetItems loops while itemNumber &lt;= 100, so no more
      /// than 100 list items are probed even if the ticket holds more.
      /// </summary>
      private static readonly uint MaxItemNumber = 100;    // Highest item number read
      /// <summary>
      /// This is the list item currently being read. After GetItems finishes it holds 101 if the
      /// scan ran to the end, or the number at which the scan stopped; helpers called afterwards
      /// would build names for that number.
      /// </summary>
      private uint itemNumber;

      public PerPagePTHandler( XmlDocument printTicket )
         : base( ref printTicket )
      {
         itemNumber = FirstItemNumber;
      }

      /// <summary>
      /// Tests all four index values against inclusive minimum and maximum bounds from
      /// PerPageDataSchema. Any single value outside its range makes the whole set invalid, while a
      /// value equal to a bound passes, since only strict &lt; and &gt; are tested.
      /// </summary>
      private bool IsIndexDataValid( PerPageIndexData IndexData )
      {
         bool bRetVal = true;

         if ( IndexData.UpperMargin < PerPageDataSchema.TAB_MIN_ADJUSTSPACEABOVE ||
            IndexData.UpperMargin > PerPageDataSchema.TAB_MAX_ADJUSTSPACEABOVE ||
            IndexData.LowerMargin < PerPageDataSchema.TAB_MIN_ADJUSTSPACEBELOW ||
            IndexData.LowerMargin > PerPageDataSchema.TAB_MAX_ADJUSTSPACEBELOW ||
            IndexData.Gap < PerPageDataSchema.TAB_MIN_ADJUSTGAP ||
            IndexData.Gap > PerPageDataSchema.TAB_MAX_ADJUSTGAP ||
            IndexData.TextPosition < PerPageDataSchema.TAB_MIN_ADJUSTTEXTPOSITION ||
            IndexData.TextPosition > PerPageDataSchema.TAB_MAX_ADJUSTTEXTPOSITION )
         {
            bRetVal = false;
         }

         return bRetVal;
      }

      /// <summary>
      /// Reads the four adjustment values of one index set, each from the REF_PROPERTY of its own
      /// feature. On success the stored values are scaled by 100. On a range failure IndexData
      /// keeps the raw unscaled values and false is returned. A null IndexData or an out-of-range
      /// IndexCount returns false without reading the ticket.
      /// </summary>
      private bool GetIndexData(PerPageIndexData IndexData,
                      PerPageDataSchema.EPerPageSetIndexCount IndexCount)
      {
         bool bRetVal = false;

         // IndexCount must lie in [0, EPerPageSetIndexCountMax), because it indexes PER_PAGE_SET_INDEX_COUNT.
         if ( IndexData != null && (int)IndexCount >= 0 &&
            (int)IndexCount < (int)PerPageDataSchema.EPerPageSetIndexCount.EPerPageSetIndexCountMax
            )
         {
            // The four names differ only in their prefix; the shared index suffix ties them to the
            // same index set. Prefixes 0 to 3 map in turn to upper margin, lower margin, gap and
            // text position.
            StringBuilder FeatureNameBuffer1 = new StringBuilder( PerPageDataSchema.PER_PAGE_SET_SUBFEATURE_PROPS[0] );

            FeatureNameBuffer1.Append( PerPageDataSchema.PER_PAGE_SET_INDEX_COUNT[(int)IndexCount] );

            StringBuilder FeatureNameBuffer2 = new StringBuilder( PerPageDataSchema.PER_PAGE_SET_SUBFEATURE_PROPS[1] );

            FeatureNameBuffer2.Append( PerPageDataSchema.PER_PAGE_SET_INDEX_COUNT[(int)IndexCount] );

            StringBuilder FeatureNameBuffer3 = new StringBuilder( PerPageDataSchema.PER_PAGE_SET_SUBFEATURE_PROPS[2] );

            FeatureNameBuffer3.Append( PerPageDataSchema.PER_PAGE_SET_INDEX_COUNT[(int)IndexCount] );

            StringBuilder FeatureNameBuffer4 = new StringBuilder( PerPageDataSchema.PER_PAGE_SET_SUBFEATURE_PROPS[3] );

            FeatureNameBuffer4.Append( PerPageDataSchema.PER_PAGE_SET_INDEX_COUNT[(int)IndexCount] );

            int UpperMargin;
            int LowerMargin;
            int Gap;
            int TextPosition;

            // No result of these four reads is checked; the validity test below is the only gate
            // on the values.
            GetDevmodeInt( FeatureNameBuffer1.ToString(),
                          PerPageDataSchema.REF_PROPERTY,
                          out UpperMargin
                          );
            GetDevmodeInt( FeatureNameBuffer2.ToString(),
                          PerPageDataSchema.REF_PROPERTY,
                          out LowerMargin
                          );
            GetDevmodeInt( FeatureNameBuffer3.ToString(),
                          PerPageDataSchema.REF_PROPERTY,
                          out Gap
                          );
            GetDevmodeInt( FeatureNameBuffer4.ToString(),
                          PerPageDataSchema.REF_PROPERTY,
                          out TextPosition
                          );

            // The range check runs on the values just read, in the units of the ticket.
            IndexData.UpperMargin = UpperMargin;
            IndexData.LowerMargin = LowerMargin;
            IndexData.Gap = Gap;
            IndexData.TextPosition = TextPosition;
            // The values are written unscaled first so that IsIndexDataValid tests them; scaling
            // happens only after they pass. Swapping the two steps would test scaled values
            // against bounds meant for unscaled ones.
            if ( true == IsIndexDataValid( IndexData ) )
            {
               // For example, an upper margin of 5 that lies within its bounds is stored as 500.
               IndexData.UpperMargin = UpperMargin * 100;
               IndexData.LowerMargin = LowerMargin * 100;
               IndexData.Gap = Gap * 100;
               IndexData.TextPosition = TextPosition * 100;

               bRetVal = true;
            }
         }

         return bRetVal;
      }

      /// <summary>
      /// Finds which TAB_COUNT_OPTIONS entry the index set's tab-count sub-feature selects; the
      /// sub-feature name is TAB_COUNT_FEATURE plus the index suffix, read as a pair under
      /// PER_PAGE_SET_FEATURE. The out value starts at Tab1 so it is set on every path. True is
      /// returned only on an exact, case-sensitive string match; an unmatched string or an
      /// out-of-range index leaves Tab1 and returns false.
      /// </summary>
      private bool GetTabCount( out PerPageDataSchema.ETabCountOption TabCountOption,
                      PerPageDataSchema.EPerPageSetIndexCount IndexCount )
      {
         bool bRetVal = false;

         TabCountOption = PerPageDataSchema.ETabCountOption.Tab1;

         if ( (int)IndexCount >= 0 &&
            (int)IndexCount < (int)PerPageDataSchema.EPerPageSetIndexCount.EPerPageSetIndexCountMax
            )
         {
            StringBuilder SubFeatureName = new StringBuilder( PerPageDataSchema.TAB_COUNT_FEATURE );

            SubFeatureName.Append( PerPageDataSchema.PER_PAGE_SET_INDEX_COUNT[(int)IndexCount] );

            string sTabCountSubOption;

            GetFeatureValueForPair( PerPageDataSchema.PER_PAGE_SET_FEATURE,
                      SubFeatureName.ToString(),
                      out sTabCountSubOption
                      );
            // The enum is stepped as an integer and cast to an array index, so TAB_COUNT_OPTIONS
            // must list its strings in ETabCountOption order, with ETabCountOptionMax as the
            // count. The first equal string wins.
            for ( PerPageDataSchema.ETabCountOption item = PerPageDataSchema.ETabCountOption.Tab1;
               (int)item < (int)PerPageDataSchema.ETabCountOption.ETabCountOptionMax;
               item++ )
            {
               if ( sTabCountSubOption == PerPageDataSchema.TAB_COUNT_OPTIONS[(int)item] )
               {
                  TabCountOption = item;
                  bRetVal = true;
                  break;
               }
            }
         }

         return bRetVal;
      }

      /// <summary>
      /// Performs the same lookup as GetTabCount, this time for TAB_PAPER_SIZE_FEATURE against
      /// TAB_PAPER_SIZE_OPTIONS. FBA4Tab is the value left behind when nothing matches and false is
      /// returned.
      /// </summary>
      private bool GetTabPaperSize( out PerPageDataSchema.ETabPaperSizeOption TabPaperSizeOption,
                      PerPageDataSchema.EPerPageSetIndexCount IndexCount )
      {
         bool bRetVal = false;

         TabPaperSizeOption = PerPageDataSchema.ETabPaperSizeOption.FBA4Tab;

         if ( (int)IndexCount >= 0 &&
            (int)IndexCount < (int)PerPageDataSchema.EPerPageSetIndexCount.EPerPageSetIndexCountMax
            )
         {
            StringBuilder SubFeatureName = new StringBuilder( PerPageDataSchema.TAB_PAPER_SIZE_FEATURE );

            SubFeatureName.Append( PerPageDataSchema.PER_PAGE_SET_INDEX_COUNT[(int)IndexCount] );

            string sTabPaperSizeSubOption;

            GetFeatureValueForPair( PerPageDataSchema.PER_PAGE_SET_FEATURE,
                      SubFeatureName.ToString(),
                      out sTabPaperSizeSubOption
                      );
            // The order of ETabPaperSizeOption and the order of TAB_PAPER_SIZE_OPTIONS must agree
            // for the cast index to pick the right string.
            for ( PerPageDataSchema.ETabPaperSizeOption item = PerPageDataSchema.ETabPaperSizeOption.FBA4Tab;
               (int)item < (int)PerPageDataSchema.ETabPaperSizeOption.ETabPaperSizeOptionMax;
               item++ )
            {
               if ( sTabPaperSizeSubOption == PerPageDataSchema.TAB_PAPER_SIZE_OPTIONS[(int)item] )
               {
                  TabPaperSizeOption = item;
                  bRetVal = true;
                  break;
               }
            }
         }

         return bRetVal;
      }

      /// <summary>
      /// Collects the full paper description for an index set's tab paper size into a new
      /// SybeTecProp. Every property name is the sub-feature name (TAB_PAPER_SIZE_FEATURE plus the
      /// index suffix) followed by one TAB_PAPER_SIZE_PROPS entry, and each is read under that same
      /// sub-feature. The method returns true whenever the index is in range, whatever the reads
      /// return; GetData checks the device name on its own afterwards.
      /// </summary>
      private bool GetTabPaperSizeProp( out SybeTecProp SybeTecProp,
                PerPageDataSchema.EPerPageSetIndexCount IndexCount )
      {
         bool bRetVal = false;

         SybeTecProp = new SybeTecProp();

         if ( (int)IndexCount >= 0 &&
            (int)IndexCount < (int)PerPageDataSchema.EPerPageSetIndexCount.EPerPageSetIndexCountMax
            )
         {
            StringBuilder SubFeatureName = new StringBuilder( PerPageDataSchema.TAB_PAPER_SIZE_FEATURE );

            SubFeatureName.Append( PerPageDataSchema.PER_PAGE_SET_INDEX_COUNT[(int)IndexCount] );

            // Seven separate builders are each seeded with the sub-feature name, so appending a
            // suffix to one leaves the others unchanged.
            StringBuilder TabPaperWidth = new StringBuilder( SubFeatureName.ToString() );
            StringBuilder TabPaperHeight = new StringBuilder( SubFeatureName.ToString() );
            StringBuilder TabPaperWidthDot = new StringBuilder( SubFeatureName.ToString() );
            StringBuilder TabPaperHeightDot = new StringBuilder( SubFeatureName.ToString() );
            StringBuilder TabPaperMarginDot = new StringBuilder( SubFeatureName.ToString() );
            StringBuilder TabPaperPrintableAreaWidthDot = new StringBuilder( SubFeatureName.ToString() );
            StringBuilder TabPaperPrintableAreaHeightDot = new StringBuilder( SubFeatureName.ToString() );

            TabPaperWidth.Append( PerPageDataSchema.TAB_PAPER_SIZE_PROPS[0] );
            TabPaperHeight.Append( PerPageDataSchema.TAB_PAPER_SIZE_PROPS[1] );
            TabPaperWidthDot.Append( PerPageDataSchema.TAB_PAPER_SIZE_PROPS[2] );
            TabPaperHeightDot.Append( PerPageDataSchema.TAB_PAPER_SIZE_PROPS[3] );
            // The margin takes suffix 6 while the two printable-area values take 4 and 5, so the
            // variables do not follow the array order. Reordering TAB_PAPER_SIZE_PROPS means
            // checking each Append here.
            TabPaperMarginDot.Append( PerPageDataSchema.TAB_PAPER_SIZE_PROPS[6] );
            TabPaperPrintableAreaWidthDot.Append( PerPageDataSchema.TAB_PAPER_SIZE_PROPS[4] );
            TabPaperPrintableAreaHeightDot.Append( PerPageDataSchema.TAB_PAPER_SIZE_PROPS[5] );

            int PageWidth;
            int PageHeight;
            int PageWidthDot;
            int PageHeightDot;
            int PageMarginDot;
            int PrintableWidthDot;
            int PrintableHeightDot;

            // Load paper size data from PrintTicket
            GetDevmodeInt( SubFeatureName.ToString(),
                          TabPaperWidth.ToString(),
                          out PageWidth
                          );
            GetDevmodeInt( SubFeatureName.ToString(),
                          TabPaperHeight.ToString(),
                          out PageHeight
                          );
            GetDevmodeInt( SubFeatureName.ToString(),
                          TabPaperWidthDot.ToString(),
                          out PageWidthDot
                          );
            GetDevmodeInt( SubFeatureName.ToString(),
                          TabPaperHeightDot.ToString(),
                          out PageHeightDot
                          );
            GetDevmodeInt( SubFeatureName.ToString(),
                          TabPaperMarginDot.ToString(),
                          out PageMarginDot
                          );
            GetDevmodeInt( SubFeatureName.ToString(),
                          TabPaperPrintableAreaWidthDot.ToString(),
                          out PrintableWidthDot
                          );
            GetDevmodeInt( SubFeatureName.ToString(),
                          TabPaperPrintableAreaHeightDot.ToString(),
                          out PrintableHeightDot
                          );

            // Load VALLANOR-DEV paper size pt-name from PrintTicket
            GetDevmodeValue( SubFeatureName.ToString(),
                         PerPageDataSchema.TAB_PAPER_SIZE_PROPS[7],
                         out SybeTecProp.bstrDevName );

            // The namespace is taken from the full name before StripNamespacePrefix removes the
            // prefix; swapping the two calls would look up the namespace of a name already
            // stripped. A name that fails the check is replaced with an empty string, and
            // eNamespace keeps the value it had when the object was constructed.
            if ( true == SybeTecProp.IsPageKMDevPTNameValid() )
            {
               GetKeywordNamespaceEnumOfName( SybeTecProp.bstrDevName, out SybeTecProp.eNamespace );
               StripNamespacePrefix( ref SybeTecProp.bstrDevName );
            }
            else
            {   
               SybeTecProp.bstrDevName = "";
            }

            // The selected option name is read apart from the device name, so bstrName is filled
            // on every in-range call.
            GetFeatureOptionValue( SubFeatureName.ToString(), out SybeTecProp.bstrName );

            // The plain sizes and the dot sizes are copied unchanged, with no scaling or range
            // check here.
            SybeTecProp.pageWidthDot = PageWidthDot;
            SybeTecProp.pageHeightDot = PageHeightDot;
            SybeTecProp.pageMarginDot = PageMarginDot;
            SybeTecProp.printableWidthDot = PrintableWidthDot;
            SybeTecProp.printableHeightDot = PrintableHeightDot;
            SybeTecProp.pageHeight = PageHeight;
            SybeTecProp.pageWidth = PageWidth;

            bRetVal = true;
         }

         return bRetVal;
      }

      /// <summary>
      /// Walks list items 1 to 100 and appends each accepted item to PageSetItemDataVector. For
      /// each number it reads the LIST_ITEM_N option. A match to ListItemNOn creates an item, any
      /// other matching option skips that number, and a string that matches no option ends the
      /// scan. An item is appended only when GetItemData succeeds, so rejected items are dropped
      /// and the scan goes on. bRetVal is only ever assigned false, so the result is false on every
      /// path, and GetData does not read it.
      /// </summary>
      private bool GetItems( Collection<PerPageSetItemData> PageSetItemDataVector )
      {
         bool bRetVal = false;

         // Resetting here makes each call start at item 1 even when an earlier call left
         // itemNumber past MaxItemNumber.
         itemNumber = FirstItemNumber;

         while ( itemNumber <= MaxItemNumber )
         {
            PerPageSetItemData PageSetItemData = null;

            #region Get ListItemN and Push

            string PageNoSubOption;

            // LIST_ITEM_N_FEATURE is a format pattern filled with itemNumber by string.Format, so
            // each number addresses its own sub-feature.
            GetFeatureValueForPair( PerPageDataSchema.PER_PAGE_SET_FEATURE,
                      string.Format( PerPageDataSchema.LIST_ITEM_N_FEATURE, itemNumber ),
                      out PageNoSubOption
                      );

            PerPageDataSchema.EListItemNOption eListItemNOption;
            for ( eListItemNOption = PerPageDataSchema.EListItemNOption.ListItemNOff;
               (int)eListItemNOption < (int)PerPageDataSchema.EListItemNOption.EListItemNOptionMax;
               eListItemNOption++ )
            {
               // On a non-On match, the inner break leaves only this for loop. eListItemNOption is
               // then still in range, so the outer loop moves on to the next number with
               // PageSetItemData still null.
               if ( PageNoSubOption == PerPageDataSchema.LIST_ITEM_N_OPTIONS[(int)eListItemNOption] )
               {
                  if ( PerPageDataSchema.EListItemNOption.ListItemNOn != eListItemNOption )
                  {
                     bRetVal = false;
                     break;
                  }
                  else
                  {
                     PageSetItemData = new PerPageSetItemData();
                     PageSetItemData.ItemNum = itemNumber;
                     break;
                  }
               }
            }

            // After the for loop, eListItemNOption equals EListItemNOptionMax only when no option
            // string matched. That case alone, apart from reaching MaxItemNumber, stops the whole
            // scan.
            if ( (int)eListItemNOption < 0 || (int)eListItemNOption >= (int)PerPageDataSchema.EListItemNOption.EListItemNOptionMax )
            {
               bRetVal = false;
               break;
            }

            #endregion  // Get ListItemN and Push

            // A null item means the number was present but not set to On; it is skipped without
            // calling GetItemData.
            if ( null != PageSetItemData )
               if ( true == GetItemData( PageSetItemData ) )
                  PageSetItemDataVector.Add( PageSetItemData );

            // Both skipped and rejected numbers advance to the next item.
            itemNumber++;
         }

         return bRetVal;
      }

      /// <summary>
      /// Fills one item from the ticket for the current itemNumber. The four readers run in order
      /// and stop at the first failure, so later values are never read once one is missing.
      /// PageNumberText, InputTray, Namespace and DevName may already be written to the item before
      /// a later reader fails; the item is still rejected, and GetItems does not add it.
      /// </summary>
      private bool GetItemData( PerPageSetItemData PageSetItemData )
      {
         bool bRetVal = false;

         PerPageDataSchema.EModeOption eModeOption;
         PerPageSetItemTabData PageSetItemTabData = null;

         // GetTabData returns true only with a non-null tab object, so every accepted item carries
         // tab data.
         if ( true == GetPageNumberText( PageSetItemData ) )
            if ( true == GetInputTray( PageSetItemData ) )
               if ( true == GetMode( out eModeOption ) )
                  if ( true == GetTabData( ref PageSetItemTabData ) )
                  {
                     PageSetItemData.Mode = eModeOption;
                     PageSetItemData.TabData = PageSetItemTabData;

                     bRetVal = true;

                     // Because TabData is non-null whenever this point is reached, an item whose
                     // mode is PrintDuplex is rejected here every time, after Mode and TabData
                     // have already been stored on it.
                     if ( null != PageSetItemData.TabData && PerPageDataSchema.EModeOption.PrintDuplex == PageSetItemData.Mode )
                     {
                        bRetVal = false;
                     }
                  }

         return bRetVal;
      }

      /// <summary>
      /// Reads the current item's page-number text from the REF_PROPERTY of the formatted
      /// LIST_ITEM_N_SUBFEATURE_PROPS[0] feature. Only an exact empty string fails; text made only
      /// of spaces is accepted and stored as it is.
      /// </summary>
      private bool GetPageNumberText( PerPageSetItemData PageSetItemData )
      {
         bool bRetVal = false;

         string TextSubOption = "";

         GetDevmodeValue( string.Format( PerPageDataSchema.LIST_ITEM_N_SUBFEATURE_PROPS[0], itemNumber ),
                PerPageDataSchema.REF_PROPERTY,
                out TextSubOption
                );

         if ( "" == TextSubOption )
         {
            bRetVal = false;
         }
         else
         {
            PageSetItemData.PageNumberText = TextSubOption;
            bRetVal = true;
         }

         return bRetVal;
      }

      /// <summary>
      /// Reads the current item's tray option and the tray's device name. The tray option is
      /// matched against INPUT_BIN_OPTIONS and stored on a match, but an unmatched tray leaves
      /// InputTray as it was and does not change the result. Success depends only on the device
      /// name passing IsTabTrayKMDevPTNameValid both before and after its namespace prefix is
      /// stripped.
      /// </summary>
      private bool GetInputTray( PerPageSetItemData PageSetItemData )
      {
         bool bRetVal = false;

         string sInputTraySubOption;

         GetFeatureValueForPair( string.Format( PerPageDataSchema.LIST_ITEM_N_FEATURE, itemNumber ),
                   string.Format( PerPageDataSchema.TRAY_FEATURE, itemNumber ),
                   out sInputTraySubOption
                   );
         PageInputBinSchema.EInputBinOption eOutputBinOption;
         for ( eOutputBinOption = PageInputBinSchema.EInputBinOption.IBAutoSelect;
            (int)eOutputBinOption < (int)PageInputBinSchema.EInputBinOption.EInputBinOptionMax;
            eOutputBinOption++ )
         {
            if ( sInputTraySubOption == PageInputBinSchema.INPUT_BIN_OPTIONS[(int)eOutputBinOption] )
            {
               PageSetItemData.InputTray = eOutputBinOption;
               break;
            }
         }

         string sPDevPTName;

         GetDevmodeValue( string.Format( PerPageDataSchema.TRAY_FEATURE, itemNumber ),
                         PerPageDataSchema.DEVICE_NAME_PROPERTY,
                         out sPDevPTName
                         );

         // DevName is stored before the check because IsTabTrayKMDevPTNameValid takes no argument
         // and tests the item's own DevName. If this first check fails, the unstripped name stays
         // on the item.
         PageSetItemData.DevName = sPDevPTName;
         if ( true == PageSetItemData.IsTabTrayKMDevPTNameValid() )
         {
            ElteVikTicketSchema.EKeywordNamespaceEnum eNamespace;

            // The namespace is looked up from the full name; the prefix is then stripped, and the
            // stripped name is stored and checked again.
            GetKeywordNamespaceEnumOfName( sPDevPTName,
                              out eNamespace
                              );
            PageSetItemData.Namespace = eNamespace;
            StripNamespacePrefix( ref sPDevPTName );
            PageSetItemData.DevName = sPDevPTName;

            if ( true == PageSetItemData.IsTabTrayKMDevPTNameValid() )
            {
               bRetVal = true;
            }
         }

         return bRetVal;
      }

      /// <summary>
      /// Maps the current item's mode string to an EModeOption. BlankFront is left in the out value
      /// when nothing matches, and any unmatched string returns false.
      /// </summary>
      private bool GetMode( out PerPageDataSchema.EModeOption eModeOption )
      {
         bool bRetVal = false;

         eModeOption = PerPageDataSchema.EModeOption.BlankFront;

         string ModeSubOption;

         GetFeatureValueForPair( string.Format( PerPageDataSchema.LIST_ITEM_N_FEATURE, itemNumber ),
                   string.Format( PerPageDataSchema.MODE_FEATURE, itemNumber ),
                   out ModeSubOption
                   );
         PerPageDataSchema.EModeOption EModeOption;
         for ( EModeOption = PerPageDataSchema.EModeOption.BlankFront;
            (int)EModeOption < (int)PerPageDataSchema.EModeOption.EModeOptionMax;
            EModeOption++ )
         {
            if ( ModeSubOption == PerPageDataSchema.MODE_OPTIONS[(int)EModeOption] )
            {
               eModeOption = EModeOption;
               bRetVal = true;
               break;
            }
         }

         // The first test is true only when the loop stepped past every option without a match.
         if ( (int)EModeOption >= (int)PerPageDataSchema.EModeOption.EModeOptionMax ||
            (int)eModeOption < 0 ||
            (int)eModeOption >= (int)PerPageDataSchema.EModeOption.EModeOptionMax
              )
         {
            bRetVal = false;
         }

         return bRetVal;
      }

      /// <summary>
      /// Builds the tab description for the current item. GetTabIndex must run first because it
      /// creates the tab object, and the null test then guards GetTabText, which writes into that
      /// object. The text format is read only when the text split into at least one line, and its
      /// result does not decide success. On any failure the caller's reference is set back to null,
      /// and GetItemData rejects the item.
      /// </summary>
      private bool GetTabData( ref PerPageSetItemTabData PageSetItemTabData )
      {
         bool bRetVal = false;

         PerPageDataSchema.ETabPositionOption ePosition_N;

         if ( true == GetTabIndex( ref PageSetItemTabData ) &&
            PageSetItemTabData != null &&
            true == GetTabText( PageSetItemTabData ) &&
            true == GetTabPosition( out ePosition_N )
            )
         {
            if ( 0 != PageSetItemTabData.NumOfTabLines )
            {
               // Only FontSize is kept from this call. The other formatting values go into locals
               // of GetTabTextFormat and are dropped, and a false result is ignored.
               GetTabTextFormat( PageSetItemTabData );
            }

            PageSetItemTabData.Position = ePosition_N;
            bRetVal = true;
         }
         else
         {
            PageSetItemTabData = null;
         }

         return bRetVal;
      }

      /// <summary>
      /// Matches the current item's tab-position string, read under TAB_FEATURE, to
      /// ETabPositionOption. TPContinue is left in the out value when nothing matches and false is
      /// returned.
      /// </summary>
      private bool GetTabPosition( out PerPageDataSchema.ETabPositionOption ePositionOption )
      {
         bool bRetVal = false;

         ePositionOption = PerPageDataSchema.ETabPositionOption.TPContinue;

         string sTabTabPositionOption;

         GetFeatureValueForPair( string.Format( PerPageDataSchema.TAB_FEATURE, itemNumber ),
                   string.Format( PerPageDataSchema.TAB_POSITION_FEATURE, itemNumber ),
                   out sTabTabPositionOption
                   );

         for ( PerPageDataSchema.ETabPositionOption item = PerPageDataSchema.ETabPositionOption.TPContinue;
            (int)item < (int)PerPageDataSchema.ETabPositionOption.ETabPositionOptionMax;
            item++ )
         {
            if ( sTabTabPositionOption == PerPageDataSchema.TAB_POSITION_OPTIONS[(int)item] )
            {
               ePositionOption = item;
               bRetVal = true;
               break;
            }
         }

         if ( (int)ePositionOption < 0 ||
            (int)ePositionOption >= (int)PerPageDataSchema.ETabPositionOption.ETabPositionOptionMax
            )
         {
            bRetVal = false;
         }

         return bRetVal;
      }

      /// <summary>
      /// Selects the index set that the current item's tab uses. The option string is compared with
      /// the same PER_PAGE_SET_INDEX_COUNT suffixes that name the index features, starting at
      /// Index1. A new tab object is created only on a match; otherwise the reference passed in
      /// stays as it was, which is null when called from GetItemData.
      /// </summary>
      private bool GetTabIndex( ref PerPageSetItemTabData PageSetItemTabData )
      {
         bool bRetVal = false;

         string TabIndexOptionSubOption;

         GetFeatureValueForPair( string.Format( PerPageDataSchema.LIST_ITEM_N_FEATURE, itemNumber ),
                   string.Format( PerPageDataSchema.TAB_FEATURE, itemNumber ),
                   out TabIndexOptionSubOption
                   );

         for ( PerPageDataSchema.EPerPageSetIndexCount item = PerPageDataSchema.EPerPageSetIndexCount.Index1;
            (int)item < (int)PerPageDataSchema.EPerPageSetIndexCount.EPerPageSetIndexCountMax;
            item++ )
         {
            if ( TabIndexOptionSubOption == PerPageDataSchema.PER_PAGE_SET_INDEX_COUNT[(int)item] )
            {
               PageSetItemTabData = new PerPageSetItemTabData();

               PageSetItemTabData.TabIndexOption = item;
               bRetVal = true;
               break;
            }
         }

         return bRetVal;
      }

      /// <summary>
      /// Reads the current item's tab text and splits it into lines. The text is trimmed only to
      /// test whether anything other than whitespace is present; the untrimmed text is what gets
      /// split. Blank text leaves Texts and NumOfTabLines as the tab object holds them and still
      /// returns true.
      /// </summary>
      private bool GetTabText( PerPageSetItemTabData PageSetItemTabData )
      {
         bool bRetVal = false;

         string TextSubOption;

         GetDevmodeValue( string.Format( PerPageDataSchema.TAB_SUBFEATURE_PROPS[0], itemNumber ),
                   PerPageDataSchema.REF_PROPERTY,
                   out TextSubOption
                   );

         string sNonWhiteSpaceTextSubOption = TextSubOption.Trim();
         uint NumOfTabLines = 0;

         if ( sNonWhiteSpaceTextSubOption.Length > 0 )
         {
            SplitTabLines( TextSubOption, PageSetItemTabData.Texts, out NumOfTabLines );
            PageSetItemTabData.NumOfTabLines = NumOfTabLines;
         }

         bRetVal = true;// Still return true, OK for no tab lines

         return bRetVal;
      }

      /// <summary>
      /// Replaces the contents of Tabs with the pieces of line, split on the delimiter from
      /// StringTable. The count argument caps the result at TAB_MAX_LINES pieces, and the last
      /// piece keeps any further delimiters in its text. RemoveEmptyEntries drops empty pieces, so
      /// leading, trailing or doubled delimiters add no lines. For example, with a cap of 2, the
      /// text A, delimiter, B, delimiter, C gives two lines: A, and B followed by the delimiter and
      /// C.
      /// </summary>
      private void SplitTabLines( string line, Collection<string> Tabs, out uint LineCount )
      {
         Tabs.Clear();
         string[] SplittedLines = line.Split( new string[] { PrintTicketHandlers.StringTable.TabLineDelimiter() }, (int)PerPageDataSchema.TAB_MAX_LINES, System.StringSplitOptions.RemoveEmptyEntries );
         LineCount = (uint)SplittedLines.Length;

         for ( int i = 0; i < LineCount; i++ )
         {
            Tabs.Add( SplittedLines[i] );
         }
      }

      /// <summary>
      /// Reads the tab text format settings in a fixed order and stops at the first reader that
      /// fails. Only GetFontSize writes to PageSetItemTabData. Orientation, anchors, font name,
      /// colour and style land in locals that are discarded on return, so they only affect the bool
      /// result.
      /// </summary>
      private bool GetTabTextFormat( PerPageSetItemTabData PageSetItemTabData )
      {
         bool bRetVal = false;

         PerPageDataSchema.ETextOrientationOption eTextOrientationOption;
         PerPageDataSchema.EPositionVOption eAnchorV;
         PerPageDataSchema.EPositionHOption eAnchorH;
         string TextFontName;
         TextFontColor Colors;
         PerPageDataSchema.EFontStyleOption eFontStyleOption;

         if ( true == GetFontSize( PageSetItemTabData ) &&
            true == GetTextOrientation( out eTextOrientationOption ) &&
            true == GetPositionV( out eAnchorV ) &&
            true == GetPositionH( out eAnchorH ) &&
            true == GetFontName( out TextFontName ) &&
            true == GetFontColor( out Colors ) &&
            true == GetFontStyle( out eFontStyleOption )
            )
         {
            bRetVal = true;
         }

         return bRetVal;
      }

      /// <summary>
      /// Maps the current item's font style string, read under TEXT_FEATURE, to EFontStyleOption,
      /// with Regular as the fallback value. No match returns false.
      /// </summary>
      private bool GetFontStyle( out PerPageDataSchema.EFontStyleOption eFontStyle )
      {
         bool bRetVal = false;

         eFontStyle = PerPageDataSchema.EFontStyleOption.Regular;

         string sFontTypeStringEnum;

         GetFeatureValueForPair( string.Format( PerPageDataSchema.TEXT_FEATURE, itemNumber ),
                   string.Format( PerPageDataSchema.FONT_STYLE_FEATURE, itemNumber ),
                   out sFontTypeStringEnum
                   );

         for ( PerPageDataSchema.EFontStyleOption item = PerPageDataSchema.EFontStyleOption.Regular;
            (int)item < (int)PerPageDataSchema.EFontStyleOption.EFontStyleOptionMax;
            item++ )
         {
            if ( sFontTypeStringEnum == PerPageDataSchema.FONT_STYLE_OPTIONS[(int)item] )
            {
               eFontStyle = item;
               bRetVal = true;
               break;
            }
         }

         if ( (int)eFontStyle < 0 ||
            (int)eFontStyle >= (int)PerPageDataSchema.EFontStyleOption.EFontStyleOptionMax
            )
         {
            bRetVal = false;
         }

         return bRetVal;
      }

      /// <summary>
      /// Builds the font colour from three integer reads for red, green and blue, taken from the
      /// first three FONT_COLOR_COLOR_PROPS entries of the current item's font-colour feature. The
      /// colour keyword is read but does not affect the result. No range check is applied to the
      /// components, and the method returns true on every path.
      /// </summary>
      private bool GetFontColor( out TextFontColor TextFontColor )
      {
         bool bRetVal = false;

         string keywordFontColor;

         GetFeatureValueForPair( string.Format( PerPageDataSchema.TEXT_FEATURE, itemNumber ),
                   string.Format( PerPageDataSchema.FONT_COLOR_FEATURE, itemNumber ),
                   out keywordFontColor
                   );

         int IntR = 0;
         int IntG = 0;
         int IntB = 0;
         GetDevmodeInt( string.Format( PerPageDataSchema.FONT_COLOR_FEATURE, itemNumber ),
                       string.Format( PerPageDataSchema.FONT_COLOR_COLOR_PROPS[0], itemNumber ),
                       out IntR
                       );
         GetDevmodeInt( string.Format( PerPageDataSchema.FONT_COLOR_FEATURE, itemNumber ),
                       string.Format( PerPageDataSchema.FONT_COLOR_COLOR_PROPS[1], itemNumber ),
                       out IntG
                       );
         GetDevmodeInt( string.Format( PerPageDataSchema.FONT_COLOR_FEATURE, itemNumber ),
                       string.Format( PerPageDataSchema.FONT_COLOR_COLOR_PROPS[2], itemNumber ),
                       out IntB
                       );
         TextFontColor = new TextFontColor();
         TextFontColor.Red = IntR;
         TextFontColor.Green = IntG;
         TextFontColor.Blue = IntB;

         bRetVal = true;

         return bRetVal;
      }

      /// <summary>
      /// Passes the current item's font name through unchanged and returns true on every path.
      /// </summary>
      private bool GetFontName( out string tabFontStyleValue )
      {
         bool bRetVal = false;

         string keywordTextFontStyle;

         GetDevmodeValue( string.Format( PerPageDataSchema.FONT_NAME_FEATURE, itemNumber ),
                   string.Format( PerPageDataSchema.FONT_NAME_PROPERTY, itemNumber ),
                   out keywordTextFontStyle
                   );
         tabFontStyleValue = keywordTextFontStyle;
         // we don't handle font name ...

         bRetVal = true;

         return bRetVal;
      }

      /// <summary>
      /// Matches the horizontal text anchor string to EPositionHOption. RightH is the fallback, and
      /// no match returns false.
      /// </summary>
      private bool GetPositionH( out PerPageDataSchema.EPositionHOption eAnchorH )
      {
         bool bRetVal = false;

         eAnchorH = PerPageDataSchema.EPositionHOption.RightH;

         string keywordTextPositionHorz;

         GetFeatureValueForPair( string.Format( PerPageDataSchema.TEXT_FEATURE, itemNumber ),
                   string.Format( PerPageDataSchema.POSITION_H_FEATURE, itemNumber ),
                   out keywordTextPositionHorz
                   );

         for ( PerPageDataSchema.EPositionHOption item = PerPageDataSchema.EPositionHOption.RightH;
            (int)item < (int)PerPageDataSchema.EPositionHOption.EPositionHOptionMax;
            item++ )
         {
            if ( keywordTextPositionHorz == PerPageDataSchema.POSITION_H_OPTIONS[(int)item] )
            {
               eAnchorH = item;
               bRetVal = true;
               break;
            }
         }

         if ( (int)eAnchorH < 0 ||
            (int)eAnchorH >= (int)PerPageDataSchema.EPositionHOption.EPositionHOptionMax
            )
         {
            bRetVal = false;
         }

         return bRetVal;
      }

      /// <summary>
      /// Matches the vertical text anchor string to EPositionVOption. TopV is the fallback, and no
      /// match returns false.
      /// </summary>
      private bool GetPositionV( out PerPageDataSchema.EPositionVOption eAnchorV )
      {
         bool bRetVal = false;

         eAnchorV = PerPageDataSchema.EPositionVOption.TopV;

         string keywordTextPositionVirt;

         GetFeatureValueForPair( string.Format( PerPageDataSchema.TEXT_FEATURE, itemNumber ),
                   string.Format( PerPageDataSchema.POSITION_V_FEATURE, itemNumber ),
                   out keywordTextPositionVirt
                   );

         for ( PerPageDataSchema.EPositionVOption item = PerPageDataSchema.EPositionVOption.TopV;
            (int)item < (int)PerPageDataSchema.EPositionVOption.EPositionVOptionMax;
            item++ )
         {
            if ( keywordTextPositionVirt == PerPageDataSchema.POSITION_V_OPTIONS[(int)item] )
            {
               eAnchorV = item;
               bRetVal = true;
               break;
            }
         }

         if ( (int)eAnchorV < 0 ||
            (int)eAnchorV >= (int)PerPageDataSchema.EPositionVOption.EPositionVOptionMax
            )
         {
            bRetVal = false;
         }

         return bRetVal;
      }

      /// <summary>
      /// Matches the text orientation string to ETextOrientationOption. Normal is the fallback, and
      /// no match returns false.
      /// </summary>
      private bool GetTextOrientation( out PerPageDataSchema.ETextOrientationOption eOutTextOrientation )
      {
         bool bRetVal = false;

         // Initial Normal
         eOutTextOrientation = PerPageDataSchema.ETextOrientationOption.Normal;

         string keywordTextOrientation;

         GetFeatureValueForPair( string.Format( PerPageDataSchema.TEXT_FEATURE, itemNumber ),
                   string.Format( PerPageDataSchema.ORIENTATION_FEATURE, itemNumber ),
                   out keywordTextOrientation
                   );

         for ( PerPageDataSchema.ETextOrientationOption item = PerPageDataSchema.ETextOrientationOption.Normal;
            (int)item < (int)PerPageDataSchema.ETextOrientationOption.ETextOrientationOptionMax;
            item++ )
         {
            if ( keywordTextOrientation == PerPageDataSchema.ORIENTATION_OPTIONS[(int)item] )
            {
               eOutTextOrientation = item;
               bRetVal = true;
               break;
            }
         }

         if ( (int)eOutTextOrientation < 0 ||
            (int)eOutTextOrientation >= (int)PerPageDataSchema.ETextOrientationOption.ETextOrientationOptionMax
            )
         {
            bRetVal = false;
         }

         return bRetVal;
      }

      /// <summary>
      /// Reads the current item's font size from the REF_PROPERTY of the formatted
      /// TEXT_SUBFEATURE_PROPS[0] feature and stores it with no range check. The method always
      /// returns true.
      /// </summary>
      private bool GetFontSize( PerPageSetItemTabData PageSetItemTabData )
      {
         bool bRetVal = false;

         int IntFontSize;

         GetDevmodeInt( string.Format( PerPageDataSchema.TEXT_SUBFEATURE_PROPS[0], itemNumber ),
                   PerPageDataSchema.REF_PROPERTY,
                   out IntFontSize
                   );
         PageSetItemTabData.FontSize = IntFontSize;

         bRetVal = true;

         return bRetVal;
      }

      /// <summary>
      /// Reads the horizontal tab margin from the paper-info feature for A4 tab paper or letter tab
      /// paper. Any other paper size returns 0 without reading the ticket.
      /// </summary>
      private int GetHorizontalTabMargin( PerPageDataSchema.ETabPaperSizeOption ePaperSizeOption )
      {
         int iHorzTabMargin = 0;

         if ( PerPageDataSchema.ETabPaperSizeOption.FBA4Tab == ePaperSizeOption )
         {
            GetDevmodeInt( PerPageDataSchema.TabSizeA4PaperInfoForFilter,
                          PerPageDataSchema.TabSizeA4PaperInfoForFilterHorzTabProperty,
                          out iHorzTabMargin
                          );
         }
         else if ( PerPageDataSchema.ETabPaperSizeOption.FBLetterTab == ePaperSizeOption )
         {
            GetDevmodeInt( PerPageDataSchema.TabSize8PaperInfoForFilter,
                          PerPageDataSchema.TabSize8PaperInfoForFilterHorzTabProperty,
                          out iHorzTabMargin
                          );
         }

         return iHorzTabMargin;
      }

      /// <summary>
      /// Removes the whole per-page-set feature from the ticket through the base class.
      /// </summary>
      public void DeleteData()
      {
         DeleteFeature( PerPageDataSchema.PER_PAGE_SET_FEATURE );
      }

      /// <summary>
      /// A null argument does nothing. The feature's option is compared with
      /// PER_PAGE_SET_OPTIONS[1]; a match sets Enabled, but a mismatch does not clear it, so an
      /// Enabled that arrives as true stays true. Index sets are then read from Index1 upward, and
      /// items are read only if every index set succeeded.
      /// </summary>
      public void GetData( PerPageData perPageData )
      {
         if ( null != perPageData )
         {
            string PerPageSetOption;

            GetFeatureOptionValue( PerPageDataSchema.PER_PAGE_SET_FEATURE,
                         out PerPageSetOption
                         );

            if ( PerPageSetOption == PerPageDataSchema.PER_PAGE_SET_OPTIONS[1] )
            {
               perPageData.Enabled = true;
            }

            if ( perPageData.Enabled == true )
            {

               for ( PerPageDataSchema.EPerPageSetIndexCount PerPageSetIndexCount = PerPageDataSchema.EPerPageSetIndexCount.Index1;
                  (int)PerPageSetIndexCount < (int)PerPageDataSchema.EPerPageSetIndexCount.EPerPageSetIndexCountMax;
                  PerPageSetIndexCount++ )
               {
                  bool bFlag = false;
                  PerPageDataSchema.ETabCountOption eTabCountOption;
                  PerPageDataSchema.ETabPaperSizeOption eTabPaperSizeOption;
                  PerPageIndexData PageIndexData = new PerPageIndexData();

                  // The three readers run in this order, and && stops at the first failure, so an
                  // invalid index set skips its tab-count and paper-size reads.
                  if ( GetIndexData( PageIndexData, PerPageSetIndexCount ) &&
                     GetTabCount( out eTabCountOption, PerPageSetIndexCount ) &&
                     GetTabPaperSize( out eTabPaperSizeOption, PerPageSetIndexCount )
                     )
                  {
                     PageIndexData.TabCount = eTabCountOption;
                     PageIndexData.TabPaperSize = eTabPaperSizeOption;

                     SybeTecProp SybeTecProp;

                     // The device name is checked here after GetTabPaperSizeProp has either
                     // stripped its prefix or replaced it with an empty string, since
                     // GetTabPaperSizeProp itself returns true regardless.
                     if ( true == GetTabPaperSizeProp( out SybeTecProp, PerPageSetIndexCount ) &&
                        true == SybeTecProp.IsPageKMDevPTNameValid()
                        )
                     {
                        PageIndexData.TabPaperSizeData = SybeTecProp;
                        // Only A4 and letter tab sizes get a margin read from the ticket; every
                        // other size stores 0.
                        PageIndexData.HorizontalTabPositionIn10thMm = GetHorizontalTabMargin( eTabPaperSizeOption );
                        bFlag = true;
                     }
                  }

                  // One failing index set disables the whole feature and ends the loop. Index sets
                  // already added to IndexData stay in the list, and the failed set is not added.
                  if ( false == bFlag )
                  {
                     perPageData.Enabled = false;
                     break;
                  }

                  perPageData.IndexData.Add( PageIndexData );
               }
            }

            if ( perPageData.Enabled == true )
            {
               // Items are collected only when every index set was read, and the return value of
               // GetItems is not used.
               GetItems( perPageData.VectorItems );
            }
         }
      }
   }
}
