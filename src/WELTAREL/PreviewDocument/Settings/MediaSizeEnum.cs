namespace WELTAREL.PreviewDocument.Settings
{
    /// <summary>
    /// Different sized of media as supported here. Its a subset of all the media sizes supported by the machine
    /// </summary>
	public enum MediaSizeEnum 
	{
        /// <summary>
        /// No explicit values, so inserting a member renumbers every member after it;
        /// CustomMediaSize is last.
        /// </summary>
        NorthAmericaLegal,
        NorthAmericaStatement,
        NorthAmericaExecutive,
        ISOA3,
        ISOA4,
        ISOA5,
        ISOA6,
        JISB4,
        JISB5,
        ISOB5Envelope,
        JISB6,
        FOLIO,
        SPFOLIO,
        FOOLSCAP,
        UKQUARTO,
        GOVTLETTER,
        NorthAmericaGermanLegalFanfold,
        NorthAmericaTabloid,
        NorthAmerica4x6,
        NorthAmericaNumber10Envelope,
        ISODLEnvelope,
        ISOC5Envelope,
        ISOC6Envelope,
        NorthAmericaMonarchEnvelope,
        CHOUKEI3,
        CHOUKEI4,
        JapanYou4Envelope,
        JapanHagakiPostcard,
        JapanDoubleHagakiPostcardRotated,
        ROC16K,
        KAI16,
        KAI32,
        COMMERCIAL,
        CustomMediaSize
        }
    }
