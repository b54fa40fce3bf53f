/*
 * Media types a SheetSetting can carry. Values are implicit from zero in declaration order, so
 * inserting a member shifts the number of every later one.
 */
namespace WELTAREL.PreviewDocument.Settings
{	/// <summary>
/// This enum defines different types of media
/// </summary>
	public enum MediaTypeEnum 
	{
        /// <summary>
        /// Being first, this member has value zero and is the default of an unset MediaTypeEnum
        /// field.
        /// </summary>
        DEFAULT,
        Plain,
        Recycled,
        Thick1,
        Thick2,
        Label,
        Transparency,
        Envelope,
        Postcard,
        Letterhead,
        Gloss,
        Gloss2,
        Special,
        SingleSidedOnly,
        Thick3,
        Thick4,
        Color,
        PlainPreprinted,
        Thick1Preprinted,
        Thick2Preprinted,
        Thick3Preprinted,
        Thick4Preprinted,
        Thick1Plus,
        Thick1PlusPreprinted,
        Bond,
        Labels,
        Secondmaster,
        CustomType1,
        CustomType2,
        CustomType3,
        CustomType4,
        CustomType5,
        CustomType6,
        CustomType1Preprinted,
        CustomType2Preprinted,
        CustomType3Preprinted,
        CustomType4Preprinted,
        CustomType5Preprinted,
        CustomType6Preprinted,
        Tab,
        Thin1
        }
}
