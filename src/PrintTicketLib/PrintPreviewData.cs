namespace PrintTicketLib {
   using System.Xml;

   /// <summary>printsettings PdfPrintPreview data class</summary>
   /// printsettings PdfPrintPreview data class
   /// <remarks>PreviewOption : PrintPreview XML element value</remarks>
   public class PrintPreviewData : IPrintTicketData {
      PrintTicketLib.TalbeDex.Schema.PrintPreviewSchema.EPrintPreviewOption mPrintPreviewOption;

      /// <summary>
      /// Constructor of PrintPreviewData
      /// </summary>
      public PrintPreviewData() {
         // 기본값은 OFF
         mPrintPreviewOption = PrintTicketLib.TalbeDex.Schema.PrintPreviewSchema.EPrintPreviewOption.OFF;
      }

      /// <summary>
	     /// PrintPreview
	     /// </summary>
	     /// <seealso cref="System.Xml.XmlAttribute.Value"/>
      public PrintTicketLib.TalbeDex.Schema.PrintPreviewSchema.EPrintPreviewOption PreviewOption {
         get {
            return mPrintPreviewOption;
         }

         set {
            mPrintPreviewOption = value;
         }
      }

      /// <summary>
      /// 인쇄 전 포맷 미리보기 기능 활성화
      /// </summary>
      public bool Enabled {
         get {
            // Only ON counts as enabled. Any other enum value reads as disabled.
            return (mPrintPreviewOption == PrintTicketLib.TalbeDex.Schema.PrintPreviewSchema.EPrintPreviewOption.ON);
         }

         set {
            if (value == true) {
               mPrintPreviewOption = PrintTicketLib.TalbeDex.Schema.PrintPreviewSchema.EPrintPreviewOption.ON;
            } else {
               mPrintPreviewOption = PrintTicketLib.TalbeDex.Schema.PrintPreviewSchema.EPrintPreviewOption.OFF;
            }
         }
      }

      #region public 메소드
      /// retrieve from the PrintTicket
      /// PrintTicket에서  
      /// <summary>PrintTicket에서 현재 설정값을 받아옴</summary>
      /// <returns>true if success</returns>
      /// <param name="printTicket">print ticket</param>
      public bool RetrieveFrom(XmlDocument printTicket) {
         EPrintTicketResult out_result;
         return RetrieveFrom(printTicket, out out_result);
      }

      /// retrieve from the PrintTicket
      /// PrintTicket에서  
      /// <summary>PrintTicket에서 현재 설정값을 받아옴</summary>
      /// <returns>true if success</returns>
      /// <param name="printTicket">print ticket</param>
      /// <param name="result">result of this function</param>
      public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result) {
         PrintPreviewPTHandler handler = new PrintPreviewPTHandler(printTicket);

         PrintPreviewData tempData = new PrintPreviewData();
         handler.Get(ref tempData);

         // Only PreviewOption is copied back from the scratch instance the handler filled.
         this.PreviewOption = tempData.PreviewOption;

         result = EPrintTicketResult.Success;
         return true;
      }

      /// apply to the PrintTicket
      /// PrintTicket에 설정을 적용
      /// <summary>PrintTicket에 현재값의 설정을 적일력함</summary>
      /// <returns>true if success</returns>
      /// <param name="printTicket">print ticket</param>
      public bool ApplyTo(XmlDocument printTicket) {
         EPrintTicketResult out_result;
         return ApplyTo(printTicket, out out_result);
      }

      /// apply to the PrintTicket
      /// PrintTicket에 설정을 적용
      /// <summary>PrintTicket에 현재값의 설정을 적일력함</summary>
      /// <returns>true if success</returns>
      /// <param name="printTicket">print ticket</param>
      /// <param name="result">result of this function(if this function fails, this parameter is overwritten)</param>
      public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result) {
         // The existing setting is removed first, so Set adds one fresh entry and never a
         // duplicate. Its own result is ignored.
         RemoveFrom(printTicket);

         PrintPreviewPTHandler handler = new PrintPreviewPTHandler(printTicket);

         PrintPreviewData tempData = new PrintPreviewData();
         // The handler gets a copy, so anything it changes through the ref never reaches this
         // object.
         tempData.PreviewOption = this.PreviewOption;
         handler.Set(ref tempData);

         result = EPrintTicketResult.Success;
         return true;
      }

      /// remove from the PrintTicket
      /// PrinttTicket에서 설정을 지움
      /// <summary>PrinttTicket에서 설정을 지움</summary>
      /// <returns>ture if success</returns>
      /// <param name="printTicket">print ticket</param>
      public bool RemoveFrom(XmlDocument printTicket) {
         EPrintTicketResult out_result;
         return RemoveFrom(printTicket, out out_result);
      }

      /// remove from the PrintTicket
      /// PrinttTicket에서 설정을 지움
      /// <summary>PrinttTicket에서 설정을 지움</summary>
      /// <returns>ture if success</returns>
      /// <param name="printTicket">print ticket</param>
      /// <param name="result">output result</param>
      public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result) {
         PrintPreviewPTHandler handler = new PrintPreviewPTHandler(printTicket);
         handler.Delete();

         result = EPrintTicketResult.Success;
         return true;
      }
      #endregion
   }
}
