/*
 * Converts staple, punch and binding-edge options between the JobPerPageSetSchema enums and the
 * enums of the individual feature schemas. Each pair of Convert overloads covers one option kind,
 * one overload per direction, and the compiler picks the overload from the argument's enum type.
 * Members map by matching names, including each enum's Min member. Any value that no case matches
 * falls through to a default returned after the switch. For every member listed in both
 * directions, converting one way and back returns the starting value.
 */
using PrintTicketLib.Device.PrintTicketSchema;

namespace PrintTicketLib
{
    public static class PTSettingsConvert
    {
        #region StaplePosition
        /// <summary>
        /// Besides the six listed members, any other value, such as an out-of-range cast, gives
        /// EJobFinishOptionMin, the same result as the Min input.
        /// </summary>
        public static JobFinishSchema.EJobFinishOption Convert(JobPerPageSetSchema.EJobFinishOption option)
        {
            switch (option)
            {
                // The Min members map to each other explicitly, even though the fallback below
                // returns the same value.
                case JobPerPageSetSchema.EJobFinishOption.EStapleOptionnMin:
                    {
                        return JobFinishSchema.EJobFinishOption.EJobFinishOptionMin;
                    }
                case JobPerPageSetSchema.EJobFinishOption.Left1Point:
                    {
                        return JobFinishSchema.EJobFinishOption.Left1Point;
                    }
                case JobPerPageSetSchema.EJobFinishOption.Left1PointZero:
                    {
                        return JobFinishSchema.EJobFinishOption.Left1PointZero;
                    }
                case JobPerPageSetSchema.EJobFinishOption.Right1Point:
                    {
                        return JobFinishSchema.EJobFinishOption.Right1Point;
                    }
                case JobPerPageSetSchema.EJobFinishOption.Any2Point:
                    {
                        return JobFinishSchema.EJobFinishOption.Any2Point;
                    }
                case JobPerPageSetSchema.EJobFinishOption.Center:
                    {
                        return JobFinishSchema.EJobFinishOption.Center;
                    }
            }
            // Reached only when no case matched; the default equals the Min mapping, so an unknown
            // staple value is treated as the Min option.
            return JobFinishSchema.EJobFinishOption.EJobFinishOptionMin;
        }

        /// <summary>
        /// Uses the same six pairs as the overload above in reverse, with the Min member listed
        /// last; unmatched values give EStapleOptionnMin.
        /// </summary>
        public static JobPerPageSetSchema.EJobFinishOption Convert(JobFinishSchema.EJobFinishOption option)
        {
            switch (option)
            {
                case JobFinishSchema.EJobFinishOption.Left1Point:
                    {
                        return JobPerPageSetSchema.EJobFinishOption.Left1Point;
                    }
                case JobFinishSchema.EJobFinishOption.Left1PointZero:
                    {
                        return JobPerPageSetSchema.EJobFinishOption.Left1PointZero;
                    }
                case JobFinishSchema.EJobFinishOption.Right1Point:
                    {
                        return JobPerPageSetSchema.EJobFinishOption.Right1Point;
                    }
                case JobFinishSchema.EJobFinishOption.Any2Point:
                    {
                        return JobPerPageSetSchema.EJobFinishOption.Any2Point;
                    }
                case JobFinishSchema.EJobFinishOption.Center:
                    {
                        return JobPerPageSetSchema.EJobFinishOption.Center;
                    }
                // Listed last, but switch cases are independent, so the Min member still maps
                // explicitly to EStapleOptionnMin.
                case JobFinishSchema.EJobFinishOption.EJobFinishOptionMin:
                    {
                        return JobPerPageSetSchema.EJobFinishOption.EStapleOptionnMin;
                    }
            }
            return JobPerPageSetSchema.EJobFinishOption.EStapleOptionnMin;
        }
        #endregion

        #region PunchPosition
        /// <summary>
        /// Num2, Num3 and Num4 map by name, and EPunchOptionMin maps to EJobPunchOptionMin, which
        /// is also returned for anything unmatched.
        /// </summary>
        public static JobPunchSchema.EJobPunchOption Convert(JobPerPageSetSchema.EJobPunchOption option)
        {
            switch (option)
            {
                case JobPerPageSetSchema.EJobPunchOption.EPunchOptionMin:
                    {
                        return JobPunchSchema.EJobPunchOption.EJobPunchOptionMin;
                    }
                // The numbered options keep the same names on both sides, so each is copied across
                // one to one.
                case JobPerPageSetSchema.EJobPunchOption.Num2:
                    {
                        return JobPunchSchema.EJobPunchOption.Num2;
                    }
                case JobPerPageSetSchema.EJobPunchOption.Num3:
                    {
                        return JobPunchSchema.EJobPunchOption.Num3;
                    }
                case JobPerPageSetSchema.EJobPunchOption.Num4:
                    {
                        return JobPunchSchema.EJobPunchOption.Num4;
                    }
            }
            return JobPunchSchema.EJobPunchOption.EJobPunchOptionMin;
        }
        
        /// <summary>
        /// Inverse of the overload above over the same four members; an unmatched value gives
        /// EPunchOptionMin.
        /// </summary>
        public static JobPerPageSetSchema.EJobPunchOption Convert(JobPunchSchema.EJobPunchOption option)
        {
            switch (option)
            {
                case JobPunchSchema.EJobPunchOption.EJobPunchOptionMin:
                    {
                        return JobPerPageSetSchema.EJobPunchOption.EPunchOptionMin;
                    }
                case JobPunchSchema.EJobPunchOption.Num2:
                    {
                        return JobPerPageSetSchema.EJobPunchOption.Num2;
                    }
                case JobPunchSchema.EJobPunchOption.Num3:
                    {
                        return JobPerPageSetSchema.EJobPunchOption.Num3;
                    }
                case JobPunchSchema.EJobPunchOption.Num4:
                    {
                        return JobPerPageSetSchema.EJobPunchOption.Num4;
                    }
            }
            return JobPerPageSetSchema.EJobPunchOption.EPunchOptionMin;
        }

        #endregion        
        #region BindingEdge
        /// <summary>
        /// Unlike the staple and punch conversions, the fallback here is Left rather than the Min
        /// member. An unmatched value therefore becomes an actual edge, while
        /// EDocumentBindingOptionMin still maps to the Min member.
        /// </summary>
        public static DocumentBindingEdgeSchema.EDocumentBindingOption Convert(JobPerPageSetSchema.EDocumentBindingOption option)
        {
            switch (option)
            {
                case JobPerPageSetSchema.EDocumentBindingOption.EDocumentBindingOptionMin:
                    {
                        return DocumentBindingEdgeSchema.EDocumentBindingOption.EDocumentBindingOptionMin;
                    }
                case JobPerPageSetSchema.EDocumentBindingOption.Left:
                    {
                        return DocumentBindingEdgeSchema.EDocumentBindingOption.Left;
                    }
                case JobPerPageSetSchema.EDocumentBindingOption.Right:
                    {
                        return DocumentBindingEdgeSchema.EDocumentBindingOption.Right;
                    }
                case JobPerPageSetSchema.EDocumentBindingOption.Bottom:
                    {
                        return DocumentBindingEdgeSchema.EDocumentBindingOption.Bottom;
                    }
            }
            // An out-of-range value, for example, arrives here and is converted to Left.
            return DocumentBindingEdgeSchema.EDocumentBindingOption.Left;
        }

        /// <summary>
        /// Covers the same four members as the overload above in a different case order; the order
        /// does not matter because each case returns at once.
        /// </summary>
        public static JobPerPageSetSchema.EDocumentBindingOption Convert(DocumentBindingEdgeSchema.EDocumentBindingOption option)
        {
            switch (option)
            {
                case DocumentBindingEdgeSchema.EDocumentBindingOption.Left:
                    {
                        return JobPerPageSetSchema.EDocumentBindingOption.Left;
                    }
                case DocumentBindingEdgeSchema.EDocumentBindingOption.Right:
                    {
                        return JobPerPageSetSchema.EDocumentBindingOption.Right;
                    }
                case DocumentBindingEdgeSchema.EDocumentBindingOption.EDocumentBindingOptionMin:
                    {
                        return JobPerPageSetSchema.EDocumentBindingOption.EDocumentBindingOptionMin;
                    }
                case DocumentBindingEdgeSchema.EDocumentBindingOption.Bottom:
                    {
                        return JobPerPageSetSchema.EDocumentBindingOption.Bottom;
                    }
            }
            // As in the other direction, an unmatched value falls back to Left and not to
            // EDocumentBindingOptionMin.
            return JobPerPageSetSchema.EDocumentBindingOption.Left;
        }
        #endregion
    }
}
