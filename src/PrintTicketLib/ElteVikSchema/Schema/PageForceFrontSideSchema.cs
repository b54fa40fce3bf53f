namespace PrintTicketLib.ElteVikSchema.Schema {

   /// <summary>페이지 고정면 인쇄 설정을 위한 private개인 data</summary>
   public class PageForceFrontSideSchema {
      /// <summary>PT 페이지 고정면 인쇄 기능 명</summary>
      public static string FORCE_FRONT_SIDE_FEATURE = PrintTicketHandlers.StringTable.yh();
      /// <summary>
      /// The order must follow EForceFrontSideOption, because index 0 is FFSNone and index 1 is
      /// FFSForce.
      /// </summary>
      public static string[] FORCE_FRONT_SIDE_OPTIONS = { PrintTicketHandlers.StringTable.yi(), PrintTicketHandlers.StringTable.yj() };

      /// <summary>페이지 고정면 인쇄 설정 PT옵션 시작</summary>
      public enum EForceFrontSideOption {
         FFSNone,               
         /// <summary>
         /// Min and Max bound the valid indexes. Max equals 2, which is the length of
         /// FORCE_FRONT_SIDE_OPTIONS, and it is not an option itself.
         /// </summary>
         EForceFrontSideOptionMin = FFSNone,
         FFSForce,
         EForceFrontSideOptionMax
      }
   };
};
