namespace PrintTicketLib.TalbeDex.Schema {

    /// <summary> 페이지 방향 설정을 위한 Private 개인 PT </summary>
    public class PageOrientationDataSchema {

        /// <summary> PT 페이지 방향 기능 명 </summary>
        public static string ORIENTATION_FEATURE = PrintTicketHandlers.StringTable.yg();

        /// <summary> PT 페이지 방향 설정 옵션 </summary>
        public static string[] ORIENTATION_OPTIONS = new string[]{ PrintTicketHandlers.StringTable.Γ(), PrintTicketHandlers.StringTable.Β()};

        /// <summary> PT 페이지 방향 설정 옵션 시작 </summary>
        public enum EOrientationOption 
        {
            EOrientationOptionMin,
            /// <summary>
            /// Landscape is index 0 and Portrait is index 1, and this must match the order of
            /// ORIENTATION_OPTIONS.
            /// </summary>
            Landscape = EOrientationOptionMin,
            Portrait,
            /// <summary>
            /// Max equals 2, which is the number of options. It bounds the range and is not a value
            /// to write.
            /// </summary>
            EOrientationOptionMax
        }
    };
};
