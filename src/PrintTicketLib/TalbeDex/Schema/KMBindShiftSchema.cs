/*
 * Holds the option enums and the name strings for the bind shift setting. Each enum starts with
 * Min equal to its first option, and each option array lists that enum's strings in the same
 * order.
 */
namespace PrintTicketLib.TalbeDex.Schema
{
    /// <summary>
    /// Option arrays are indexed by the integer values of the matching enums, so the enum order and
    /// array order must stay aligned.
    /// </summary>
    public class KMBindShiftSchema
    {
        /// <summary>
        /// Off is 0 and On is 1, matching indexes 0 and 1 of BIND_SHIFT_FEATURE_OPTIONS;
        /// EBindShiftOptionMax is 2, the array's length, so it marks the bound rather than an
        /// option.
        /// </summary>
        public enum EBindShiftOption
        {
            EBindShiftOptionMin = 0,
            Off = EBindShiftOptionMin,
            On,
            EBindShiftOptionMax
        };

        public enum EBindShiftModeOption
        {
            EBindShiftModeOptionMin = 0,
            Auto = EBindShiftModeOptionMin,
            Parallel,
            EBindShiftModeOptionMax
        };

        public enum EBindShiftUnitOption
        {
            EBindShiftUnitOptionMin = 0,
            Mm = EBindShiftUnitOptionMin,
            Inch,
            EBindShiftUnitOptionMax
        };

        public enum EBindShiftSameLengthOption
        {
            EBindShiftSameLengthOptionMin = 0,
            Off = EBindShiftSameLengthOptionMin,
            On,
            EBindShiftSameLengthOptionMax
        };

        public KMBindShiftSchema()
        {
        }

        /// <summary>
        /// The handler puts the ticket's prefix in front of the names it reads and writes.
        /// </summary>
        public static string BIND_SHIFT_FEATURE = "BindShift";

        public static string BIND_SHIFT_MODE = "BindShiftMode";

        public static string BIND_SHIFT_UNIT = "BindShiftUnit";

        /// <summary>
        /// Unlike the plain names above, this name and the two length names below already carry
        /// their namespace prefix.
        /// </summary>
        public static string BIND_SHIFT_SCORED_PROPERTY = "psk:JobShiftMethod";

        public static string BIND_SHIFT_LENGTH_FRONT = "kmext:BindShiftLengthFront";

        /// <summary>
        /// Names the initializer parameter that holds the front length value.
        /// </summary>
        public static string BIND_SHIFT_LENGTH_FRONT_PARAM_INIT = "BindShiftLengthFront_ParamInit";

        public static string BIND_SHIFT_LENGTH_BACK = "kmext:BindShiftLengthBack";

        public static string BIND_SHIFT_LENGTH_BACK_PARAM_INIT = "BindShiftLengthBack_ParamInit";

        public static string BIND_SHIFT_SAME_LENGTH = "BindShiftSameLength";

        public static string[] BIND_SHIFT_FEATURE_OPTIONS = 
			{ 
                "Off",
                "On"
            };

        public static string[] BIND_SHIFT_MODE_OPTIONS = 
			{ 
                "Auto",
                "Parallel"
            };

        /// <summary>
        /// Indexed by EBindShiftUnitOption, so Mm (0) selects "mm" and Inch (1) selects "inch".
        /// </summary>
        public static string[] BIND_SHIFT_UNIT_OPTIONS = 
			{ 
                "mm",
                "inch"
            };

        /// <summary>
        /// Same strings as BIND_SHIFT_FEATURE_OPTIONS, but kept separate and indexed by
        /// EBindShiftSameLengthOption.
        /// </summary>
        public static string[] BIND_SHIFT_SAME_LENGTH_OPTIONS = 
			{ 
                "Off",
                "On"
            };
    }
}
