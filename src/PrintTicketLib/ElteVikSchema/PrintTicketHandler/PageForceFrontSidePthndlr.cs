using System.Xml;

namespace PrintTicketLib.ElteVikSchema.PrintTicketHandler {

   using PrintTicketLib.ElteVikSchema.Schema;

   /// <summary>페이지 고정면 인쇄 여부</summary>
   public class PageForceFrontSidePthndlr : PTHandler {
      /// <summary>페이지 고정면 인쇄 여부 생성자</summary>
      /// <param name="printTicket">PrintTicket XmlDocument</param>
      public PageForceFrontSidePthndlr(XmlDocument printTicket)
         : base(ref printTicket) {
      }

      /// <summary>PT에서 페이지 고정면 인쇄 여부 구함</summary>
      /// <param name="pPageForceFrontSideData">페이지 고정면 인쇄 여부 윈도우에 표시할 기능 자료</param>
      public void GetData(PageForceFrontSideData pPageForceFrontSideData) {
         // A null argument is ignored and nothing in the ticket is read.
         if(pPageForceFrontSideData != null) {
            //기본 비활성 상태
            pPageForceFrontSideData.ffside = false;
            
            // The value is reset to false first, so a ticket without this feature, or with any
            // option other than FFSForce, reads as "not forced".
            string ffside;
            //페이지 고정면 인쇄 여부 구함.
            GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageForceFrontSideSchema.FORCE_FRONT_SIDE_FEATURE,
                ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, out ffside);
            // The prefix is stripped before the comparison because the option table holds names
            // without a namespace prefix.
            StripNamespacePrefix(ref ffside);
            if(ffside == PageForceFrontSideSchema.FORCE_FRONT_SIDE_OPTIONS[(int)PageForceFrontSideSchema.EForceFrontSideOption.FFSForce])
                pPageForceFrontSideData.ffside = true;                
         }
      }

      /// <summary>PT에 페이지 고정면 인쇄 설정</summary>
      /// <param name="pPageForceFrontSideData">페이지 고정면 인쇄 여부 윈도우에 설정할 자료</param>
      public void SetData(PageForceFrontSideData pPageForceFrontSideData) {
         //PT 설정 변경위한 기능명 구함
         string FeatureKeyword = PageForceFrontSideSchema.FORCE_FRONT_SIDE_FEATURE;

         //기존 PT 설정 제거
         DeletePskFeature(FeatureKeyword);

         //PT 설정 변경
         XmlElement FeatureElement = null;
         XmlElement PropertyElement = null;
         // This dereferences the argument without a null check, unlike GetData. The bool maps
         // straight to an index in FORCE_FRONT_SIDE_OPTIONS: false gives FFSNone (0) and true
         // gives FFSForce (1).
         string FeatureOptionValue = PageForceFrontSideSchema.FORCE_FRONT_SIDE_OPTIONS[(int)(pPageForceFrontSideData.ffside == true ? PageForceFrontSideSchema.EForceFrontSideOption.FFSForce : PageForceFrontSideSchema.EForceFrontSideOption.FFSNone)];

         CreatePublicNamedFeature(FeatureKeyword, FeatureOptionValue,
             ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, out FeatureElement, out PropertyElement);
         // The old feature was deleted before this point, so appending never leaves two copies of
         // the feature in the ticket.
         AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, FeatureElement);
      }

      /// <summary>
      /// PT에 있는 페이지 고정면 인쇄 설정 제거
      /// </summary>
      public void DeleteData() {
         DeletePskFeature(PageForceFrontSideSchema.FORCE_FRONT_SIDE_FEATURE);
      }
   }
}
