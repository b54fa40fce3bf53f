namespace PrintTicketLib.TalbeDex.Schema
{
	/// <summary>
    /// Class Info : [N̐ݒ  
	/// </summary>
	public class NIn1DataSchema
	{
		#region Public Defines
		/// <summary>
        /// [N̐ݒL
		/// </summary>
        public enum ENIn1Option
        {
            /// <summary>
            /// [N̐ݒ
            /// </summary>
            ENIn1OptionMin = 0,

            /// <summary>
            /// OFF
            /// </summary>
            OFF = ENIn1OptionMin,

            /// <summary>
            /// ON
            /// </summary>
            ON,

            /// <summary>
            /// [N̐ݒ
            /// </summary>
            ENIn1OptionMax
        }

		/// <summary>
		/// [NXC
		/// </summary>
        public enum ENIn1TypeOption
        {
            /// <summary>
            /// [NXC
            /// </summary>
            ENIn1TypeOptionMin = 0,

            /// <summary>
            /// 2-in-1
            /// </summary>
            NUp2In1 = ENIn1TypeOptionMin,

            /// <summary>
            /// 4-in-1
            /// </summary>
            NUp4In1,

            /// <summary>
            /// 6-in-1
            /// </summary>
            NUp6In1,

            /// <summary>
            /// 9-in-1
            /// </summary>
            NUp9In1,

            /// <summary>
            /// 16-in-1
            /// </summary>
            NUp16In1,

            /// <summary>
            /// Poster22
            /// </summary>
            Poster22,

            /// <summary>
            /// Poster33
            /// </summary>
            Poster33,

            /// <summary>
            /// Poster44
            /// </summary>
            Poster44,

            /// <summary>
            /// Booklet
            /// </summary>
            Booklet,

            /// <summary>
            /// [NXC
            /// </summary>
            ENIn1TypeOptionMax
        }

		/// <summary>
		/// [N
		/// </summary>
        public enum ENIn1OrderTypeOption
		{
            /// <summary>
            /// [N
            /// </summary>
            ENIn1OrderTypeOptionMin = 0,

			/// <summary>
			/// Left to Right
			/// </summary>
            NUpLeftToRight = ENIn1OrderTypeOptionMin,

			/// <summary>
			/// Right to Left
			/// </summary>
            NUpRightToLeft,

			/// <summary>
			/// Top to Bottom
			/// </summary>
            NUpTopToBottom,

			/// <summary>
			/// Bottom to Top
			/// </summary>
            NUpBottomToTop,

            /// <summary>
            /// Upper Left Rows
            /// </summary>
            NUpUpperLeftRows,

            /// <summary>
            /// Upper Left Columns
            /// </summary>
            NUpUpperLeftColumns,

            /// <summary>
            /// Upper Right Rows
            /// </summary>
            NUpUpperRightRows,

            /// <summary>
            /// Upper Right Columns
            /// </summary>
            NUpUpperRightColumns,

            /// <summary>
            /// [N
            /// </summary>
            ENIn1OrderTypeOptionMax
		};

		/// <summary>
		/// pݒ
		/// </summary>
        public enum ENIn1BorderOption
        {
            /// <summary>
            /// pݒ
            /// </summary>
            ENIn1BorderOptionMin = 0,

            /// <summary>
            /// pݒ𖳌ɂ
            /// </summary>
            NUpBorderOff = ENIn1BorderOptionMin,

            /// <summary>
            /// pݒɂ
            /// </summary>
            NUpBorderOn,

            /// <summary>
            /// pݒ
            /// </summary>
            ENIn1BorderOptionMax
        }

		/// <summary>
		/// pCv
		/// </summary>
        public enum ENIn1BorderTypeOption
        {
            /// <summary>
            /// pCv
            /// </summary>
            ENIn1BorderTypeOptionMin = 0,

			/// <summary>
			/// tì
			/// </summary>
            NUpBorderTypeFrame = ENIn1BorderTypeOptionMin,

			/// <summary>
			/// 
			/// </summary>
            NUpBorderTypeLine,

            /// <summary>
            /// pCv
            /// </summary>
            ENIn1BorderTypeOptionMax
        }

        /// <summary>
        /// Rp|^[Czݒ
        /// </summary>
        public enum ENIn1PosterMarginLineOption
        {
            /// <summary>
            /// Rp|^[Czݒ
            /// </summary>
            ENIn1PosterMarginLineOptionMin = 0,

            /// <summary>
            /// pݒ𖳌ɂ
            /// </summary>
            PosterMarginOff = ENIn1PosterMarginLineOptionMin,

            /// <summary>
            /// pݒɂ
            /// </summary>
            PosterMarginOn,

            /// <summary>
            /// Rp|^[Czݒ
            /// </summary>
            ENIn1PosterMarginLineOptionMax
        };

		/// <summary>
		/// {bNgݒ̏z̕@w藝
		/// </summary>
        public enum ENIn1BookletBindingTypeOption
		{
            /// <summary>
            /// {bNgݒ̏z̕@w藝
            /// </summary>
            ENIn1BookletBindingTypeOptionMin = 0,

			/// <summary>
			/// Left
			/// </summary>
            NIn1BookletBindingTypeLeft = ENIn1BookletBindingTypeOptionMin,

			/// <summary>
			/// Right
			/// </summary>
            NIn1BookletBindingTypeRight,

			/// <summary>
			/// Top
			/// </summary>
            NIn1BookletBindingTypeTop,

			/// <summary>
			/// Bottom
			/// </summary>
            NIn1BookletBindingTypeBottom,

            /// <summary>
            /// Józڂ̏z̕@
            /// </summary>
            ENIn1BookletBindingTypeOptionMax
		};

		/// <summary>
		/// {bNgݒ̘gݒڍ
		/// </summary>
        public enum ENIn1BookletBorderOption
        {
            /// <summary>
            /// {bNgݒ̘gݒڍ
            /// </summary>
            ENIn1BookletBorderOptionMin = 0,

            /// <summary>
            /// Józ߂ɂ
            /// </summary>
            NIn1BookletBorderOff = ENIn1BookletBorderOptionMin,

            /// <summary>
            /// JózΉɂ
            /// </summary>
            NIn1BookletBorderOn,

            /// <summary>
            /// {bNgݒ̘gݒڍ
            /// </summary>
            ENIn1BookletBorderOptionMax
        }
		#endregion

		#region Public Members
		/// <summary>
        /// [N̐ݒL
		/// </summary>
		public static string NIN1_FEATURE = PrintTicketHandlers.StringTable.ј();

		/// <summary>
        /// [N̗Valuing
		/// </summary>
        public static string[] NIN1_OPTIONS = new[]
        { 
            PrintTicketHandlers.StringTable.pc(),
            PrintTicketHandlers.StringTable.pd()
        };

		/// <summary>
		/// [NXCݒ̗L
		/// </summary>
        public static string NIN1_TYPE_FEATURE = PrintTicketHandlers.StringTable.љ();

		/// <summary>
        /// [NXCݒ̗Valuing
		/// </summary>
        public static string[] NIN1_TYPE_OPTIONS = new[]						
                                                        { 
                                                            PrintTicketHandlers.StringTable.њ(),
                                                            PrintTicketHandlers.StringTable.ћ(),
                                                            PrintTicketHandlers.StringTable.ќ(),
                                                            PrintTicketHandlers.StringTable.ў(),
                                                            PrintTicketHandlers.StringTable.џ(),
                                                            PrintTicketHandlers.StringTable.Ґ(),
                                                            PrintTicketHandlers.StringTable.ґ(),
                                                            PrintTicketHandlers.StringTable.Ғ(),
                                                            PrintTicketHandlers.StringTable.ғ()
                                                        };

		/// <summary>
		/// [N̗L
		/// </summary>
        public static string NIN1_ORDER_TYPE_FEATURE = PrintTicketHandlers.StringTable.Җ();

		/// <summary>
        /// [N̗Valuing
		/// </summary>
        public static string[] NIN1_ORDER_TYPE_OPTIONS = new[]
                                                        { 
                                                            PrintTicketHandlers.StringTable.җ(),
                                                            PrintTicketHandlers.StringTable.Қ(),
                                                            PrintTicketHandlers.StringTable.қ(),
                                                            PrintTicketHandlers.StringTable.Ҝ(),
                                                            PrintTicketHandlers.StringTable.ҝ(),
                                                            PrintTicketHandlers.StringTable.Ң(),
                                                            PrintTicketHandlers.StringTable.ң(),
                                                            PrintTicketHandlers.StringTable.Ү()
                                                        };

		/// <summary>
		/// pݒL
		/// </summary>
        public static string NIN1_BORDER_FEATURE = PrintTicketHandlers.StringTable.ү();

		/// <summary>
        /// pݒValuing
		/// </summary>
        public static string[] NIN1_BORDER_OPTIONS = new[] 
                                                            { 
                                                                PrintTicketHandlers.StringTable.pc(),
                                                                PrintTicketHandlers.StringTable.pd()
                                                            };

		/// <summary>
		/// pCvݒL
		/// </summary>
        public static string NIN1_BORDER_TYPE_SUBFEATURE = PrintTicketHandlers.StringTable.Ұ();

		/// <summary>
        /// pCvݒValuing
		/// </summary>
        public static string[] NIN1_BORDER_TYPE_OPTIONS = new[] 
                                                            { 
                                                                PrintTicketHandlers.StringTable.ұ(),
                                                                PrintTicketHandlers.StringTable.Ҳ()
                                                            };

        /// <summary>
        /// Rp|^[Czݒ
        /// </summary>
        public static string NIN1_POSTER_MARGIN_LINE_FEATURE = PrintTicketHandlers.StringTable.ҳ();

        /// <summary>
        /// Rp|^[CzݒValuing
        /// </summary>
        public static string[] NIN1_POSTER_MARGIN_LINE_OPTION = new[] 
                                                            { 
                                                                PrintTicketHandlers.StringTable.pc(),
                                                                PrintTicketHandlers.StringTable.pd()
                                                            };

		/// <summary>
		/// {bNgݒ̏z̕@w藝
		/// </summary>
        public static string NIN1_BOOKLET_BINDING_TYPE_SUBFEATURE = PrintTicketHandlers.StringTable.Ҹ();

		/// <summary>
		/// {bNgݒ̏z̕@Valuing
		/// </summary>
        public static string[] NIN1_BOOKLET_BINDING_TYPE_OPTIONS = new[] 
                                                                        { 
                                                                            PrintTicketHandlers.StringTable.ҹ(),
                                                                            PrintTicketHandlers.StringTable.Һ(),
                                                                            PrintTicketHandlers.StringTable.һ(),
                                                                            PrintTicketHandlers.StringTable.Ә()
                                                                        };

		/// <summary>
		/// {bNgݒ̘gݒڍ
		/// </summary>
        public static string NIN1_BOOKLET_BORDER_SUBFEATURE = PrintTicketHandlers.StringTable.ә();

		/// <summary>
        /// {bNgݒ̘gݒڍׂValuing
		/// </summary>
        public static string[] NIN1_BOOKLET_BORDER_OPTIONS = new[] 
                                                                { 
                                                                    PrintTicketHandlers.StringTable.pc(),
                                                                    PrintTicketHandlers.StringTable.pd()
                                                                };
		#endregion
	}
}
