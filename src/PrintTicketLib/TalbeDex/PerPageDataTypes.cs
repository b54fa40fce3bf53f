/*
 * Per-page settings for tab paper and the logic that finds which output page carries which tab.
 * PerPageData holds the tab paper definitions and the per-page items, and a per-page item can
 * carry tab text data. PerPagePTHandler fills PerPageData from a print ticket or removes it from
 * one; PerPageData cannot be written back. To find the item for a page, GetTabDataOfTabPage
 * filters the items for the job's simplex or duplex mode and keys them by page number. It then
 * moves later pages forward for each blank or print page, and it recomputes all of this on every
 * call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.Xml.Schema;

using PrintTicketLib;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.TalbeDex.Schema;
using PrintTicketLib.TalbeDex.PrintTicketHandler;

namespace PrintTicketLib.TalbeDex
{
    public class PerPageSetItemTabData
    {
        // Tabページ以外は、以下の設定を行い、
        // このクラスは使用しない。
        // ModeOption = 0, Print, Mode
        // ModeOption = 1, Blank, Mode
        // ModeOption = 3, Tab, Mode
        // PrintOption = 0 OneSide, JobDuplex
        // PrintOption = 1 Duplex, JobDuplex

        public UInt32 NumOfTabLines { get; set; }
        /// <summary>
        /// Only a getter is exposed. Each instance owns its own list, and callers fill it in place.
        /// </summary>
        public Collection<string> Texts
        {
            get
            {
                return _Texts;
            }
        }
        
        public int FontSize
        {
            get
            {
                return _FontSize;
            }
            set
            {
                _FontSize = value;
            }
        }
        
        public PerPageDataSchema.ETabPositionOption Position { get; set; }
        public PerPageDataSchema.ETextOrientationOption TextOrientation { get; set; }
        public PerPageDataSchema.EPositionVOption TextPositionV { get; set; }
        public PerPageDataSchema.EPositionHOption TextPositionH { get; set; }
        
        public string TextFontName
        {
            get
            {
                return _TextFontName;
            }
            set
            {
                _TextFontName = value;
            }
        }
        public PerPageDataSchema.EFontStyleOption TextFontStyle { get; set; }
        public TextFontColor TextFontColor { get; set; }

        public PerPageDataSchema.EPerPageSetIndexCount TabIndexOption { get; set; }

        private Collection<string> _Texts = new Collection<string>();
        private int _FontSize = 12; // default値
        private string _TextFontName = "MS 明朝";
    }

    public class PerPageSetItemData
    {
        public uint ItemNum { get; set; }
        /// <summary>
        /// The page number is stored as text. GetVectorItemsForTab parses it with int.Parse, so it
        /// must be a plain integer such as "12", or that call throws FormatException. The default
        /// is "1".
        /// </summary>
        public string PageNumberText
        {
            get
            {
                return _PageNumberText;
            }
            set
            {
                _PageNumberText = value;
            }
        }

        public PerPageDataSchema.EModeOption Mode 
        { 
            get
            {
                return _Mode;
            }
            set
            {
                _Mode = value;
            }
        }
        public PageInputBinSchema.EInputBinOption InputTray { get; set; }
        
        public ElteVikTicketSchema.EKeywordNamespaceEnum Namespace { get; set; }
        public string DevName { get; set; }

        /// <summary>
        /// Null by default.
        /// </summary>
        public PerPageSetItemTabData TabData 
        { 
            get
            {
                return _PerPageSetItemTabData;
            }
            set
            {
                _PerPageSetItemTabData = value;
            }
        }

        /// <summary>
        /// True when DevName is non-empty. DevName must be assigned before this call, because the
        /// length of a null string cannot be read.
        /// </summary>
        public bool IsTabTrayKMDevPTNameValid()
        { 
            return DevName.Length > 0;
        }
        
        private string _PageNumberText = "1";
        private PerPageDataSchema.EModeOption _Mode = PerPageDataSchema.EModeOption.Blank;
        private PerPageSetItemTabData _PerPageSetItemTabData = null;
    }

    public class PerPageIndexData
    {
        public PerPageDataSchema.ETabPaperSizeOption TabPaperSize
        {
            get
            {
                return _TabPaperSize;
            }
            set
            {
                _TabPaperSize = value;
            }
        }
        public PerPageDataSchema.ETabCountOption TabCount
        {
            get
            {
                return _TabCount;
            }
            set
            {
                _TabCount = value;
            }
        }
        public int UpperMargin 
        {
            get
            {
                return _UpperMargin;
            }
            set
            {
                _UpperMargin = value;
            }
        }
        public int LowerMargin 
        {
            get
            {
                return _LowerMArgin;
            }
            set
            {
                _LowerMArgin = value;
            }
        }
        public int Gap 
        {
            get
            {
                return _Gap;
            }
            set
            {
                _Gap = value;
            }
        }
        public int TextPosition 
        { 
            get
            {
                return _TextPosition;
            }
            set
            {
                _TextPosition = value;
            }
        }

        /// <summary>
        /// SybeTecProp is a struct, so reading this property returns a copy. Changing fields on
        /// that copy does not change the stored value unless the whole struct is assigned back.
        /// </summary>
        public SybeTecProp TabPaperSizeData { get; set; }
        public int HorizontalTabPositionIn10thMm { get; set; }
        
        /// <summary>
        /// TabPaperSize and TabCount start at their enums' Max members until a value is assigned.
        /// </summary>
        private PerPageDataSchema.ETabPaperSizeOption _TabPaperSize = PerPageDataSchema.ETabPaperSizeOption.ETabPaperSizeOptionMax;
        private PerPageDataSchema.ETabCountOption _TabCount = PerPageDataSchema.ETabCountOption.ETabCountOptionMax;
        private int _UpperMargin = 34;
        private int _LowerMArgin = 34;
        private int _Gap = 10;

        private int _TextPosition;
    }

    public class PerPageData : IPrintTicketData
    {
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
            }
        }

        /// <summary>
        /// The setter replaces the whole collection; both backing fields start as empty
        /// collections.
        /// </summary>
        public Collection<PerPageIndexData> IndexData
        {
            get
            {
                return _VectorIndex;
            }
            set
            {
                _VectorIndex = value;
            }
        }
        public Collection<PerPageSetItemData> VectorItems
        {
            get
            {
                return _VectorItems;
            }
            set
            {
                _VectorItems = value;
            }
        }

        /// <summary>
		/// ページの用紙サイズからインデックス紙であるか判断する。
		/// </summary>
		/// <param name="pagePT"></param>
		/// <returns></returns>
		public bool IsPageATabIndexPage(XmlDocument pagePT)
		{
		    // Returns true when the page's media size name, read from the page-level ticket,
		    // equals the bstrDevName of any registered tab paper. If the media size cannot be
		    // read, the result stays false.
		    bool bRet = false ;
		    
		    // With no tab paper registered, the method throws instead of returning false, so
		    // callers must fill IndexData first.
		    if (_VectorIndex.Count > 0)
		    {
    		    PrintTicketLib.Device.PrintSettingsData.PageMediaSizeData pmsd = new Device.PrintSettingsData.PageMediaSizeData();
                 // 「違うNamespace that PageMediaSize」が指定された場合の動作は未定義。
                if (pmsd.RetrieveFrom(pagePT))
    		    {
    		        // The first match ends the search. For example, with two entries whose device
    		        // names are A and B, a page whose media size is B returns true on the second
    		        // entry.
    		        foreach (PerPageIndexData data in _VectorIndex)
    		        {
    		            if (data.TabPaperSizeData.bstrDevName == pmsd.PageMediaSize)
    		            {
    		                bRet = true ;
    		                break;
    		            }
    		        }
    		    }
    		}
            else
	        {
    		    throw new Exception("Tab装備を設定してください。") ; // この状況はありえない。
    		}
    		        
		    return bRet ;
		}

		/// <summary>
		/// Selects the items that can carry a tab for the job's mode and keys them by their parsed
		/// page number. The SortedList keeps the result in ascending page order.
		/// </summary>
		private SortedList<int, PerPageSetItemData> GetVectorItemsForTab( bool isJobSimplex )
		{
		    SortedList<int, PerPageSetItemData> submitData = new SortedList<int, PerPageSetItemData>();

		    // 個別面指定の両面を削除
		    int page;
		    foreach( PerPageSetItemData item in VectorItems )
		    {
		        // PrintDuplex items are always dropped. For a duplex job, Print items are dropped
		        // as well, which leaves Blank, Tab and any other modes.
		        if (item.Mode != PerPageDataSchema.EModeOption.PrintDuplex)
		        {
    		        // 先頭ページ(0x0001)から順に並んでいる前提
    		        
    		        if (isJobSimplex || (!isJobSimplex && item.Mode != PerPageDataSchema.EModeOption.Print))
    		        {
    		            page = int.Parse(item.PageNumberText);
    		            // When two items give the same page number, the later one in VectorItems
    		            // replaces the earlier one.
    		            if (submitData.ContainsKey(page))
    		            {
                            submitData.Remove(page)    ;
		            }
        		        submitData.Add(page, item);
        		    }
        		}
        	}
             
		    return submitData ;
		}
		
		/// <summary>
		/// Each Blank or Print item adds one to an offset that applies to that item and to every
		/// item after it. Trace: keys 1 (Tab), 3 (Blank) and 5 (Tab) become 1, 4 and 6. The keys
		/// rise and the offset never falls, so the new keys also rise strictly and Add never meets
		/// a duplicate.
		/// </summary>
		private SortedList<int, PerPageSetItemData> ConvertChuhaustHalfPageToOneSideBlankPage( SortedList<int, PerPageSetItemData> source )
		{
            SortedList<int, PerPageSetItemData> submitData = new SortedList<int, PerPageSetItemData>();
            int offset = 0;
            PerPageSetItemData item ;
             // 先頭ページ(0x0001)から順に並んでいる前提
            foreach( int fromPageOfSubmitVector in source.Keys )
            {
                 item = source[fromPageOfSubmitVector] ;
		        if (item.Mode == PerPageDataSchema.EModeOption.Blank || item.Mode == PerPageDataSchema.EModeOption.Print )
		        {
		            ++offset ;
		        }
		        submitData.Add(fromPageOfSubmitVector+offset, item);
            }
		    
		    return submitData ;
		}
		
		private SortedList<int, PerPageSetItemData> Convert(bool isJobSimplex )
		{
		    SortedList<int, PerPageSetItemData> tmp = GetVectorItemsForTab(isJobSimplex);
            SortedList<int, PerPageSetItemData> submitData = ConvertChuhaustHalfPageToOneSideBlankPage(tmp);
            
		    return submitData;
		}

        public PerPageSetItemData GetTabDataOfTabPage(int virtualPipelinePageNumber, bool isJobSimplex )
        {
            PerPageSetItemData ret = null;
            // The page map is rebuilt from VectorItems on every call, so later edits to the items
            // are picked up. A page not in the map returns null, and so does any page when the map
            // is empty.
            SortedList<int, PerPageSetItemData> submitData = Convert(isJobSimplex) ;
            
            if ((submitData.Count > 0) && submitData.Keys.Contains(virtualPipelinePageNumber))
            {
                ret = submitData[virtualPipelinePageNumber];
            }

            return ret;
        }

        public bool RetrieveFrom(XmlDocument printTicket)
        {
            // The handler fills this object directly, and the method returns true whatever the
            // handler found.
            PerPagePTHandler perPagePTHandler = new PerPagePTHandler(printTicket);
            perPagePTHandler.GetData(this);

            return true;
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            PerPagePTHandler perPagePTHandler = new PerPagePTHandler(printTicket);
            perPagePTHandler.GetData(this);

            result = EPrintTicketResult.Success;

            return true;
        }

        public bool ApplyTo(XmlDocument printTicket)
        {
            // This type does not support writing per-page settings into a ticket; both ApplyTo
            // overloads throw NotSupportedException.
            throw new NotSupportedException();
        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            throw new NotSupportedException();
        }

        public bool RemoveFrom(XmlDocument printTicket)
        {
            PerPagePTHandler perPagePTHandler = new PerPagePTHandler(printTicket);
            // Removes the per-page settings through a handler bound to the given ticket, then
            // reports success.
            perPagePTHandler.DeleteData();

            return true;
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            PerPagePTHandler perPagePTHandler = new PerPagePTHandler(printTicket);
            perPagePTHandler.DeleteData();

            result = EPrintTicketResult.Success;

            return true;
        }

        private bool _Enabled;
        private Collection<PerPageIndexData> _VectorIndex = new Collection<PerPageIndexData>();
        private Collection<PerPageSetItemData> _VectorItems = new Collection<PerPageSetItemData>();
    }
}
