namespace PrintTicketLib.Device.PrintSettingsData {
   using System.Xml;

   /// <summary>printsettings PageMediaSize data class</summary>
   /// printsettings PageMediaSize data class
   /// <remarks>Namespace : PageMediaSize XML element namespace name</remarks>
   /// <remarks>PageMediaSize : PageMediaSize XML element value</remarks>
   /// <remarks>PageMediaSizeWidth : PageMediaSizeWidth XML element value</remarks>
   /// <remarks>PageMediaSizeHeight : PageMediaSizeHeight XML element value</remarks>
   public class PageMediaSizeData : IPrintTicketData {
      #region Private fields

      /// <summary> 변수 Namespace </summary>
      private string mNamespace;

      /// <summary> 변수 PageMediaSize </summary>
      private string mPageMediaSize;

      /// <summary> 변수 PageMediaSizeWidth </summary>
      private int mPageMediaSizeWidth;

      /// <summary> 변수 PageMediaSizeHeight </summary>
      private int mPageMediaSizeHeight;

      #endregion

      #region Public properties

      /// <summary>
      /// Namespace
      /// </summary>
      /// <seealso cref="System.Xml.XmlAttribute.Value"/>
      public string Namespace {
         get {
            return mNamespace;
         }

         set {
            mNamespace = value;
         }
      }

      /// <summary>
      /// PageMediaSize
      /// </summary>
      /// <seealso cref="System.Xml.XmlAttribute.Value"/>
      public string PageMediaSize {
         get {
            return mPageMediaSize;
         }

         set {
            mPageMediaSize = value;
         }
      }

      /// <summary>
      /// PageMediaSizeWidth
      /// </summary>
      /// <seealso cref="System.Xml.XmlAttribute.Value"/>
      public int PageMediaSizeWidth {
         get {
            return mPageMediaSizeWidth;
         }

         set {
            mPageMediaSizeWidth = value;
         }
      }

      /// <summary>
      /// PageMediaSizeHeight
      /// </summary>
      /// <seealso cref="System.Xml.XmlAttribute.Value"/>
      public int PageMediaSizeHeight {
         get {
            return mPageMediaSizeHeight;
         }

         set {
            mPageMediaSizeHeight = value;
         }
      }

      /// <summary>
      /// 샘플 용지 여부
      /// </summary>
      public bool IsTabPaperSize {
         get {
            bool nTabPaper = false;

            // Only the first two tab options are checked, FBA4Tab first and then the next value in
            // the enum. The loop counts to 2 and does not read the length of
            // TAB_PAPER_SIZE_OPTIONS. A third tab size would not be matched until this bound is
            // raised.
            for(PrintTicketLib.TalbeDex.Schema.PerPageDataSchema.ETabPaperSizeOption nTabType = PrintTicketLib.TalbeDex.Schema.PerPageDataSchema.ETabPaperSizeOption.FBA4Tab; (int)nTabType < 2; nTabType++) {
               // This is a plain string comparison, so a null mPageMediaSize never matches and the
               // property returns false.
               if(mPageMediaSize == PrintTicketLib.TalbeDex.Schema.PerPageDataSchema.TAB_PAPER_SIZE_OPTIONS[(int)nTabType]) {
                  nTabPaper = true;
                  break;
               }
            }

            return nTabPaper;
         }
      }

      /// <summary>
      /// 임의 용지규격 여부
      /// </summary>
      public bool IsCustomSize {
         get {
            // Only the media size name decides this. The width and height are not checked, so a
            // custom size with zero dimensions still returns true.
            return mPageMediaSize == PrintTicketLib.Device.PrintTicketSchema.PageMediaSizeSchema.PAGEMEDIASIZE_CUSTOMMEDIASIZE;
         }
      }

      public bool IsMediaSizeUnknown {
         get {
            // string.Compare treats null as less than any string, so a null media size only counts
            // as unknown when the table value is also null.
            return (string.Compare(mPageMediaSize, PrintTicketHandlers.StringTable.yk()) == 0);
         }
      }
      #endregion

      #region Public methodes

      /// <summary>
      /// Custom용지규격 자료형 반환
      /// </summary>
      public PageMediaSizeData GetCustomSize(int customWidth, int customHeight) {
         // A new instance is returned and this one is left unchanged. Only the namespace is
         // carried over, and the name is forced to the custom media size keyword.
         var customSize = new PageMediaSizeData();
         customSize.Namespace = Namespace;
         customSize.PageMediaSize = PrintTicketLib.Device.PrintTicketSchema.PageMediaSizeSchema.PAGEMEDIASIZE_CUSTOMMEDIASIZE;
         customSize.PageMediaSizeWidth = customWidth;
         customSize.PageMediaSizeHeight = customHeight;

         return customSize;
      }
      #endregion


      /// determine whether the specified object is equal to the current object
      /// <summary>Determines whether the specified object is equal to the current object</summary>
      /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
      /// <param name="obj">Specifies the item to be compared with the current Element</param>
      public override bool Equals(System.Object obj) {
         // GetType is compared instead of using "is", so a subclass instance is never equal to a
         // base instance. That keeps Equals symmetric.
         if(obj != null && obj.GetType() == this.GetType()) {
            // Namespace is left out of the comparison on purpose. Two sizes that differ only in
            // namespace count as equal, and GetHashCode has to agree with that.
            return (string.Equals(((PageMediaSizeData)obj).PageMediaSize, this.PageMediaSize) && ((PageMediaSizeData)obj).PageMediaSizeHeight.Equals(this.PageMediaSizeHeight)
                       && ((PageMediaSizeData)obj).PageMediaSizeWidth.Equals(this.PageMediaSizeWidth));
         } else {
            return false;
         }
      }

      /// generate a hash function
      /// <summary>Serves as a hash function for a particular type.</summary>
      /// <returns>Hash code for the current Element</returns>
      public override int GetHashCode() {
         // The XOR is symmetric, so swapping width and height gives the same hash, for example
         // 210x297 and 297x210. That only causes collisions, because Equals still tells them
         // apart.
         return (this.PageMediaSize == null ? 0 : this.PageMediaSize.GetHashCode()) ^ this.PageMediaSizeHeight.GetHashCode() ^ this.PageMediaSizeWidth.GetHashCode();
      }

      /// retrieve from the PrintTicket
      /// <summary>retrieve current settings from the PrintTicket</summary>
      /// <returns>true if success</returns>
      /// <param name="printTicket">print ticket</param>
      public bool RetrieveFrom(XmlDocument printTicket) {
         EPrintTicketResult out_result;
         return RetrieveFrom(printTicket, out out_result);
      }

      /// retrieve from the PrintTicket
      /// <summary>retrieve current settings from the PrintTicket</summary>
      /// <returns>true if success</returns>
      /// <param name="printTicket">print ticket</param>
      /// <param name="result">result of this function</param>
      public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result) {
         // The handler fills a scratch instance, and this object is updated only when the read
         // succeeds, so a failed read leaves the current values in place.
         PageMediaSizeData tempData = new PageMediaSizeData();
         bool nRetVal = this.InternalRetrieveFrom(tempData, printTicket, out result);
         if(nRetVal) {
            this.PageMediaSize = tempData.PageMediaSize;
            this.PageMediaSizeWidth = tempData.PageMediaSizeWidth;
            this.PageMediaSizeHeight = tempData.PageMediaSizeHeight;
            this.Namespace = tempData.Namespace;
         }
         return nRetVal;
      }

      /// apply to the PrintTicket
      /// <summary>apply the current settings to the PrintTicket</summary>
      /// <returns>true if success</returns>
      /// <param name="printTicket">print ticket</param>
      public bool ApplyTo(XmlDocument printTicket) {
         EPrintTicketResult out_result;
         return ApplyTo(printTicket, out out_result);
      }

      /// apply to the PrintTicket
      /// <summary>apply the current settings to the PrintTicket</summary>
      /// <returns>true if success</returns>
      /// <param name="printTicket">print ticket</param>
      /// <param name="result">result of this function(if this function fails, this parameter is overwritten)</param>
      public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result) {
         // This is not a copy. The handler gets a ref to this object, and any change it makes to
         // the data is visible to the caller.
         PageMediaSizeData tempData = this;
         return this.InternalApplyTo(tempData, printTicket, out result);
      }

      /// remove from the PrintTicket
      /// <summary>remove settings from the PrintTicket</summary>
      /// <returns>ture if success</returns>
      /// <param name="printTicket">print ticket</param>
      public bool RemoveFrom(XmlDocument printTicket) {
         EPrintTicketResult out_result;
         return RemoveFrom(printTicket, out out_result);
      }

      /// remove from the PrintTicket
      /// <summary>remove settings from the PrintTicket</summary>
      /// <returns>ture if success</returns>
      /// <param name="printTicket">print ticket</param>
      /// <param name="result">output result</param>
      public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result) {
         return InternalRemoveFrom(printTicket, out result);
      }

      #region internal methods

      // retrieve from the PrintTicket
      private bool InternalRetrieveFrom(PageMediaSizeData InitData, XmlDocument ticket, out EPrintTicketResult result) {
         // A new handler is built on every call, so no state carries over between tickets. Result
         // is always Success; errors can only come out as exceptions from the handler.
         IPrintTicketHandler<PageMediaSizeData> pthandler = CreateHandler(ticket);
         pthandler.Get(ref InitData);

         result = EPrintTicketResult.Success;
         return true;
      }

      // apply to the PrintTicket
      private bool InternalApplyTo(PageMediaSizeData InitData, XmlDocument ticket, out EPrintTicketResult result) {
         IPrintTicketHandler<PageMediaSizeData> pthandler = CreateHandler(ticket);
         pthandler.Set(ref InitData);

         result = EPrintTicketResult.Success;
         return true;
      }

      // remove from the PrintTicket
      private bool InternalRemoveFrom(XmlDocument ticket, out EPrintTicketResult result) {
         IPrintTicketHandler<PageMediaSizeData> pthandler = CreateHandler(ticket);
         pthandler.Delete();

         result = EPrintTicketResult.Success;
         return true;
      }

      // create the PrintTicket handler
      private IPrintTicketHandler<PageMediaSizeData> CreateHandler(XmlDocument ticket) {
         return new PrintTicketLib.Device.PTHandler.PageMediaSizePTHandler(ticket);
      }
      #endregion

   }
}
