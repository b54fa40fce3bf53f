/*
 * Turns the fold section of a printer's device configuration into fold mode settings that a
 * preview can query. The constructor fetches the fold data and the finisher name through the
 * device utility. Parse then hands each specified fold family to its builder: one for two-fold,
 * one for three-fold and one for Z-fold. Each builder walks the fold definitions, resolves paper
 * names and ranges through the same utility, fills FoldPosition objects from named quantities,
 * then attaches device limitations built by the overloaded Parse helpers. The result is built once
 * at construction, and GetFoldInfo hands back that same object on every call.
 */
using System;
using System.Collections.Generic;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib.Customize;
using PrintTicketLib.Device.PrintSettingsData;
using WELTAREL.PrinterLib.Utilities;

namespace WELTAREL.PrinterLib.DeviceOptions.Fold
{
    public class PrinterDeviceFoldInfoFactory
    {
        /// <summary>
        /// Set only by the constructor, so every GetFoldInfo call returns the same instance, and
        /// callers that change it share those changes.
        /// </summary>
        private IPrinterDeviceFoldInfo _deviceFoldInfo = null;

        /// <summary>
        /// All parsing runs here. A null fold section from the utility, or a quantity value that
        /// ulong.Parse cannot read, throws from the constructor rather than from GetFoldInfo.
        /// </summary>
        public PrinterDeviceFoldInfoFactory(IPrinterDeviceUtility printerDeviceUtility)
        {
            WELTAREL.PrinterLib.Customize.Fold fold = printerDeviceUtility.GetFoldSettings();
            _deviceFoldInfo = Parse(fold, printerDeviceUtility);
        }
        /// <summary>
        /// Does no work of its own; the value was fully built during construction.
        /// </summary>
        public IPrinterDeviceFoldInfo GetFoldInfo() 
        {
            return _deviceFoldInfo;
        }
        /// <summary>
        /// Each fold family is read only when its Specified flag is set, and an absent family adds
        /// no modes. A device with no specified family therefore yields an info object with no fold
        /// modes added.
        /// </summary>
        private IPrinterDeviceFoldInfo Parse(WELTAREL.PrinterLib.Customize.Fold fold, IPrinterDeviceUtility printerDeviceUtility)
        {
            // The info object is created before any family is checked, so it is returned even when
            // nothing is specified.
            PrinterDeviceFoldInfo deviceFoldInfo = new PrinterDeviceFoldInfo(printerDeviceUtility.GetFinisherName());

            // One half fold definition feeds two modes, which differ only in the mode type passed
            // on: gate fold for TwoFoldIn and center fold for TwoFoldOut.
            if (fold.HalfFoldSpecified)
            {
                deviceFoldInfo.AddFoldModeSettings(EFoldMode.TwoFoldIn, CreateTwoFoldModeSettings(fold.HalfFold, printerDeviceUtility, EFoldMode.TwoFoldIn, EFoldModeType.GateFold));

                deviceFoldInfo.AddFoldModeSettings(EFoldMode.TwoFoldOut, CreateTwoFoldModeSettings(fold.HalfFold, printerDeviceUtility, EFoldMode.TwoFoldOut, EFoldModeType.CenterFold));
            }

            // The letter fold and zigzag variants share one definition, but each gets its own freshly
            // built settings object, so later changes to one variant do not reach the others.
            if (fold.ThreeFoldSpecified)
            {
                // Unlike the two-fold and Z-fold builders, the three-fold builder takes no mode
                // argument. All four entries therefore come out with the same contents and differ
                // only by the key they are stored under.
                deviceFoldInfo.AddFoldModeSettings(EFoldMode.ThreeFoldIn, CreateThreeFoldModeSettings(fold.ThreeFold, printerDeviceUtility));

                deviceFoldInfo.AddFoldModeSettings(EFoldMode.ThreeFoldOut, CreateThreeFoldModeSettings(fold.ThreeFold, printerDeviceUtility));

                deviceFoldInfo.AddFoldModeSettings(EFoldMode.ZigzagIn, CreateThreeFoldModeSettings(fold.ThreeFold, printerDeviceUtility));

                deviceFoldInfo.AddFoldModeSettings(EFoldMode.ZigZagOut, CreateThreeFoldModeSettings(fold.ThreeFold, printerDeviceUtility));
            }

            // Z-fold has two independent sub-definitions, each added only when its own flag is
            // set. A device can offer ZFold1 alone, ZFold2 alone, both or neither, even when
            // ZFoldSpecified is true.
            if (fold.ZFoldSpecified)
            {
                if (fold.ZFold.ZFold1Specified)
                {
                    // The mode is used both as the storage key and as the builder argument, which
                    // places it in the new ZFoldModeSettings.
                    deviceFoldInfo.AddFoldModeSettings(EFoldMode.ZFold1, CreateZFoldModeSettings(EFoldMode.ZFold1, fold.ZFold.ZFold1, printerDeviceUtility));
                }
                if (fold.ZFold.ZFold2Specified)
                {
                    deviceFoldInfo.AddFoldModeSettings(EFoldMode.ZFold2, CreateZFoldModeSettings(EFoldMode.ZFold2, fold.ZFold.ZFold2, printerDeviceUtility));
                }
            }

            return deviceFoldInfo;
        }


        /// <summary>
        /// Builds the settings for one half-fold mode. Every definition falls into one of three
        /// cases, checked in order: a named paper size, a paper size range, or neither, which
        /// becomes a default entry. A definition carrying both a name and a range uses only the
        /// name. Each case produces the same pair of fold positions and differs only in how the
        /// sheet size is described. Limitations from halfFold are attached after the loop.
        /// </summary>
        public TwoFoldModeSettings CreateTwoFoldModeSettings(HalfFold halfFold, IPrinterDeviceUtility printerDeviceUtility, EFoldMode foldMode, EFoldModeType foldModeType)
        {
            TwoFoldModeSettings twoFoldModeSettings = new TwoFoldModeSettings(foldMode, foldModeType);

            foreach (FoldDefinition foldDefinition in halfFold.HalfFoldDefinition)
            {
                // An empty string counts the same as null here, so a blank PaperSize falls through
                // to the range check.
                if (foldDefinition.PaperSize != null && foldDefinition.PaperSize != string.Empty)
                {
                    // The name is resolved through the utility, and the size is always registered
                    // in portrait orientation, whatever the feed direction.
                    PaperSize paperSize = printerDeviceUtility.GetPaperSize(foldDefinition.PaperSize);
                    MediaSizeSetting mediaSizeSetting = new MediaSizeSetting(new PageMediaSizeData() { PageMediaSize = paperSize.PaperSizeName, Namespace = paperSize.Namespace }, OrientationEnum.Portrait);

                    List<FoldPosition> foldPositionList = new List<FoldPosition>();
                    FoldPosition foldPosition = new FoldPosition();
                    // Half-fold positions never take their expression from the quantities. They
                    // always use this fixed expression, and the quantities supply only the two
                    // error margins.
                    foldPosition.FoldSizeExpression = WELTAREL.PrinterLib.DeviceDataAccess.HalfFoldExpressions.LeftSheetFoldSizeExpressionForOutLetterOrGateFoldHalf;

                    // Quantity may be null for a half fold; both margins then stay at their
                    // default of zero.
                    if (foldDefinition.Quantity != null)
                    {
                        foreach (Quantity quantity in foldDefinition.Quantity)
                        {
                            // Names other than the alignment and size keys are ignored. If the
                            // same name appears twice, the later value wins, because each match
                            // overwrites the field.
                            if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.HalfFoldExpressions.XAlignment)
                            {
                                // ulong.Parse throws FormatException for non-numeric text and
                                // OverflowException for a negative value or one above
                                // ulong.MaxValue, so such a value aborts the whole factory.
                                foldPosition.AlignmentErrorMargin = ulong.Parse(quantity.Value);
                            }
                            else if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.HalfFoldExpressions.XSize)
                            {
                                foldPosition.SizeErrorMargin = ulong.Parse(quantity.Value);
                            }
                        }
                    }

                    // The same FoldPosition object is added twice, so both list entries are one
                    // instance. The margins set above apply to both folds, and a later change
                    // through either entry shows in the other.
                    foldPositionList.Add(foldPosition);
                    foldPositionList.Add(foldPosition);

                    // Both expands into two registrations, one for LEF and one for SEF. They
                    // receive the same media size object and the same list instance, so the two
                    // entries share their fold positions.
                    if (foldDefinition.FeedDirection == SupportedFeedDirection.Both)
                    {
                        twoFoldModeSettings.AddFoldSettings(mediaSizeSetting, DeviceDataConvert.ToPreviewDocumentSetting(SupportedFeedDirection.LEF), foldPositionList);

                        twoFoldModeSettings.AddFoldSettings(mediaSizeSetting, DeviceDataConvert.ToPreviewDocumentSetting(SupportedFeedDirection.SEF), foldPositionList);
                    }
                    else
                    {
                        // A single direction gives exactly one registration, converted to the
                        // preview setting type by DeviceDataConvert.
                        twoFoldModeSettings.AddFoldSettings(mediaSizeSetting, DeviceDataConvert.ToPreviewDocumentSetting(foldDefinition.FeedDirection), foldPositionList);
                    }
                }
                else if (foldDefinition.PaperSizeRange != null && foldDefinition.PaperSizeRange != string.Empty)
                {
                    // The range is resolved by name and copied into a SheetSizeRange. Ranges carry
                    // no orientation, unlike the named-size case, which fixes portrait.
                    PaperSizeRange paperSizeRange = printerDeviceUtility.GetPaperSizeRange(foldDefinition.PaperSizeRange);
                    SheetSizeRange mediaSizeRange = new SheetSizeRange(paperSizeRange.MinWidth, paperSizeRange.MinHeight, paperSizeRange.MaxWidth, paperSizeRange.MaxHeight);

                    List<FoldPosition> foldPositionList = new List<FoldPosition>();
                    FoldPosition foldPosition = new FoldPosition();
                    foldPosition.FoldSizeExpression = WELTAREL.PrinterLib.DeviceDataAccess.HalfFoldExpressions.LeftSheetFoldSizeExpressionForOutLetterOrGateFoldHalf;

                    if (foldDefinition.Quantity != null)
                    {
                        foreach (Quantity quantity in foldDefinition.Quantity)
                        {
                            if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.HalfFoldExpressions.XAlignment)
                            {
                                foldPosition.AlignmentErrorMargin = ulong.Parse(quantity.Value);
                            }
                            else if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.HalfFoldExpressions.XSize)
                            {
                                foldPosition.SizeErrorMargin = ulong.Parse(quantity.Value);
                            }
                        }
                    }

                    foldPositionList.Add(foldPosition);
                    foldPositionList.Add(foldPosition);

                    if (foldDefinition.FeedDirection == SupportedFeedDirection.Both)
                    {
                        twoFoldModeSettings.AddFoldSettings(mediaSizeRange, DeviceDataConvert.ToPreviewDocumentSetting(SupportedFeedDirection.LEF), foldPositionList);

                        twoFoldModeSettings.AddFoldSettings(mediaSizeRange, DeviceDataConvert.ToPreviewDocumentSetting(SupportedFeedDirection.SEF), foldPositionList);
                    }
                    else
                    {
                        twoFoldModeSettings.AddFoldSettings(mediaSizeRange, DeviceDataConvert.ToPreviewDocumentSetting(foldDefinition.FeedDirection), foldPositionList);
                    }
                }
                else
                {
                    // With neither a name nor a range, the entry is added through
                    // AddDefaultFoldSettings and is not tied to any sheet size. How defaults are
                    // matched against a sheet is left to TwoFoldModeSettings.
                    List<FoldPosition> foldPositionList = new List<FoldPosition>();
                    FoldPosition foldPosition = new FoldPosition();
                    foldPosition.FoldSizeExpression = WELTAREL.PrinterLib.DeviceDataAccess.HalfFoldExpressions.LeftSheetFoldSizeExpressionForOutLetterOrGateFoldHalf;

                    if (foldDefinition.Quantity != null)
                    {
                        foreach (Quantity quantity in foldDefinition.Quantity)
                        {
                            if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.HalfFoldExpressions.XAlignment)
                            {
                                foldPosition.AlignmentErrorMargin = ulong.Parse(quantity.Value);
                            }
                            else if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.HalfFoldExpressions.XSize)
                            {
                                foldPosition.SizeErrorMargin = ulong.Parse(quantity.Value);
                            }
                        }
                    }

                    foldPositionList.Add(foldPosition);
                    foldPositionList.Add(foldPosition);

                    if (foldDefinition.FeedDirection == SupportedFeedDirection.Both)
                    {
                        twoFoldModeSettings.AddDefaultFoldSettings(DeviceDataConvert.ToPreviewDocumentSetting(SupportedFeedDirection.LEF), foldPositionList);

                        twoFoldModeSettings.AddDefaultFoldSettings(DeviceDataConvert.ToPreviewDocumentSetting(SupportedFeedDirection.SEF), foldPositionList);
                    }
                    else
                    {
                        twoFoldModeSettings.AddDefaultFoldSettings(DeviceDataConvert.ToPreviewDocumentSetting(foldDefinition.FeedDirection), foldPositionList);
                    }
                }
            }

            //set limitation
            twoFoldModeSettings.SetDeviceLimitation(Parse(halfFold.FoldLimitations, printerDeviceUtility));

            return twoFoldModeSettings;
        }
        /// <summary>
        /// Builds the three-fold settings. The three-way split into paper size, range and default
        /// matches the half-fold builder. Here, though, each definition yields three distinct fold
        /// positions, and their expressions come from the quantities rather than from a fixed
        /// value. Limitations are attached after the loop, as in the other builders.
        /// </summary>
        public ThreeFoldModeSettings CreateThreeFoldModeSettings(ThreeFold threeFold, IPrinterDeviceUtility printerDeviceUtility)
        {
            ThreeFoldModeSettings threeFoldModeSettings = new ThreeFoldModeSettings();

            // ThreeFoldDefinition is iterated directly, so it must not be null. An empty array
            // gives settings with no entries, which still receive their limitation.
            foreach (FoldDefinition foldDefinition in threeFold.ThreeFoldDefinition)
            {
                if (foldDefinition.PaperSize != null && foldDefinition.PaperSize != string.Empty)
                {
                    PaperSize paperSize = printerDeviceUtility.GetPaperSize(foldDefinition.PaperSize);
                    MediaSizeSetting mediaSizeSetting = new MediaSizeSetting(new PageMediaSizeData() { PageMediaSize = paperSize.PaperSizeName, Namespace = paperSize.Namespace }, OrientationEnum.Portrait);

                    List<FoldPosition> foldPositionList = new List<FoldPosition>();
                    FoldPosition foldPosition1 = new FoldPosition();
                    FoldPosition foldPosition2 = new FoldPosition();
                    FoldPosition foldPosition3 = new FoldPosition();

                    // Quantity has no null check in this builder, so a definition without
                    // quantities throws NullReferenceException here.
                    foreach (Quantity quantity in foldDefinition.Quantity)
                    {
                        // Each XSize key fills one position by index: 0 for the first, 1 for the
                        // second, 2 for the third. The value is stored unparsed as the expression
                        // string. Its tolerance becomes the size margin only when
                        // ToleranceSpecified is set; otherwise the margin stays zero.
                        if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.ThreeFoldExpressions.XSize_0_Fold)
                        {
                            foldPosition1.FoldSizeExpression = quantity.Value;
                            if (quantity.ToleranceSpecified)
                            {
                                foldPosition1.SizeErrorMargin = quantity.Tolerance;
                            }
                        }
                        else if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.ThreeFoldExpressions.XSize_1_Fold)
                        {
                            foldPosition2.FoldSizeExpression = quantity.Value;
                            if (quantity.ToleranceSpecified)
                            {
                                foldPosition2.SizeErrorMargin = quantity.Tolerance;
                            }
                        }
                        else if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.ThreeFoldExpressions.XSize_2_Fold)
                        {
                            foldPosition3.FoldSizeExpression = quantity.Value;
                            if (quantity.ToleranceSpecified)
                            {
                                foldPosition3.SizeErrorMargin = quantity.Tolerance;
                            }
                        }
                        else if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.ThreeFoldExpressions.XAlignment)
                        {
                            // The alignment margin goes only to the middle position, so the first
                            // and third keep zero. Unlike the size values, it is parsed from the
                            // value text, so non-numeric text throws.
                            foldPosition2.AlignmentErrorMargin = ulong.Parse(quantity.Value);
                        }
                    }
                    // The list order is always first, second, third fold, whatever order the
                    // quantities came in. A position whose key was missing is still added, with an
                    // empty expression.
                    foldPositionList.Add(foldPosition1);
                    foldPositionList.Add(foldPosition2);
                    foldPositionList.Add(foldPosition3);

                    // As in the half-fold builder, both directions share this one list, so the
                    // three positions are not copied per direction.
                    if (foldDefinition.FeedDirection == SupportedFeedDirection.Both)
                    {
                        threeFoldModeSettings.AddFoldSettings(mediaSizeSetting, DeviceDataConvert.ToPreviewDocumentSetting(SupportedFeedDirection.LEF), foldPositionList);

                        threeFoldModeSettings.AddFoldSettings(mediaSizeSetting, DeviceDataConvert.ToPreviewDocumentSetting(SupportedFeedDirection.SEF), foldPositionList);
                    }
                    else
                    {
                        threeFoldModeSettings.AddFoldSettings(mediaSizeSetting, DeviceDataConvert.ToPreviewDocumentSetting(foldDefinition.FeedDirection), foldPositionList);
                    }
                }
                else if (foldDefinition.PaperSizeRange != null && foldDefinition.PaperSizeRange != string.Empty)
                {
                    // This branch repeats the named-size logic, with a SheetSizeRange in place of
                    // a portrait MediaSizeSetting.
                    PaperSizeRange paperSizeRange = printerDeviceUtility.GetPaperSizeRange(foldDefinition.PaperSizeRange);
                    SheetSizeRange mediaSizeRange = new SheetSizeRange(paperSizeRange.MinWidth, paperSizeRange.MinHeight, paperSizeRange.MaxWidth, paperSizeRange.MaxHeight);

                    List<FoldPosition> foldPositionList = new List<FoldPosition>();
                    FoldPosition foldPosition1 = new FoldPosition();
                    FoldPosition foldPosition2 = new FoldPosition();
                    FoldPosition foldPosition3 = new FoldPosition();

                    foreach (Quantity quantity in foldDefinition.Quantity)
                    {
                        if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.ThreeFoldExpressions.XSize_0_Fold)
                        {
                            foldPosition1.FoldSizeExpression = quantity.Value;
                            if (quantity.ToleranceSpecified)
                            {
                                foldPosition1.SizeErrorMargin = quantity.Tolerance;
                            }
                        }
                        else if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.ThreeFoldExpressions.XSize_1_Fold)
                        {
                            foldPosition2.FoldSizeExpression = quantity.Value;
                            if (quantity.ToleranceSpecified)
                            {
                                foldPosition2.SizeErrorMargin = quantity.Tolerance;
                            }
                        }
                        else if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.ThreeFoldExpressions.XSize_2_Fold)
                        {
                            foldPosition3.FoldSizeExpression = quantity.Value;
                            if (quantity.ToleranceSpecified)
                            {
                                foldPosition3.SizeErrorMargin = quantity.Tolerance;
                            }
                        }
                        else if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.ThreeFoldExpressions.XAlignment)
                        {
                            foldPosition2.AlignmentErrorMargin = ulong.Parse(quantity.Value);
                        }
                    }
                    foldPositionList.Add(foldPosition1);
                    foldPositionList.Add(foldPosition2);
                    foldPositionList.Add(foldPosition3);

                    if (foldDefinition.FeedDirection == SupportedFeedDirection.Both)
                    {
                        threeFoldModeSettings.AddFoldSettings(mediaSizeRange, DeviceDataConvert.ToPreviewDocumentSetting(SupportedFeedDirection.LEF), foldPositionList);

                        threeFoldModeSettings.AddFoldSettings(mediaSizeRange, DeviceDataConvert.ToPreviewDocumentSetting(SupportedFeedDirection.SEF), foldPositionList);
                    }
                    else
                    {
                        threeFoldModeSettings.AddFoldSettings(mediaSizeRange, DeviceDataConvert.ToPreviewDocumentSetting(foldDefinition.FeedDirection), foldPositionList);
                    }
                }
                else
                {
                    // Default entries carry the same three positions but no sheet size, and go
                    // through AddDefaultFoldSettings.
                    List<FoldPosition> foldPositionList = new List<FoldPosition>();
                    FoldPosition foldPosition1 = new FoldPosition();
                    FoldPosition foldPosition2 = new FoldPosition();
                    FoldPosition foldPosition3 = new FoldPosition();

                    foreach (Quantity quantity in foldDefinition.Quantity)
                    {
                        if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.ThreeFoldExpressions.XSize_0_Fold)
                        {
                            foldPosition1.FoldSizeExpression = quantity.Value;
                            if (quantity.ToleranceSpecified)
                            {
                                foldPosition1.SizeErrorMargin = quantity.Tolerance;
                            }
                        }
                        else if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.ThreeFoldExpressions.XSize_1_Fold)
                        {
                            foldPosition2.FoldSizeExpression = quantity.Value;
                            if (quantity.ToleranceSpecified)
                            {
                                foldPosition2.SizeErrorMargin = quantity.Tolerance;
                            }
                        }
                        else if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.ThreeFoldExpressions.XSize_2_Fold)
                        {
                            foldPosition3.FoldSizeExpression = quantity.Value;
                            if (quantity.ToleranceSpecified)
                            {
                                foldPosition3.SizeErrorMargin = quantity.Tolerance;
                            }
                        }
                        else if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.ThreeFoldExpressions.XAlignment)
                        {
                            foldPosition2.AlignmentErrorMargin = ulong.Parse(quantity.Value);
                        }
                    }
                    foldPositionList.Add(foldPosition1);
                    foldPositionList.Add(foldPosition2);
                    foldPositionList.Add(foldPosition3);

                    if (foldDefinition.FeedDirection == SupportedFeedDirection.Both)
                    {
                        threeFoldModeSettings.AddDefaultFoldSettings(DeviceDataConvert.ToPreviewDocumentSetting(SupportedFeedDirection.LEF), foldPositionList);

                        threeFoldModeSettings.AddDefaultFoldSettings(DeviceDataConvert.ToPreviewDocumentSetting(SupportedFeedDirection.SEF), foldPositionList);
                    }
                    else
                    {
                        threeFoldModeSettings.AddDefaultFoldSettings(DeviceDataConvert.ToPreviewDocumentSetting(foldDefinition.FeedDirection), foldPositionList);
                    }
                }
            }
            //set limitation
            threeFoldModeSettings.SetDeviceLimitation(Parse(threeFold.FoldLimitations, printerDeviceUtility));

            return threeFoldModeSettings;
        }
        /// <summary>
        /// Builds the settings for one Z-fold mode. Position 0 takes its expression from the
        /// quantities as written. Positions 1 and 2 are derived from a horizontal line value:
        /// position 2's expression is assembled by text concatenation, and position 1 gets a fixed
        /// second-fold expression. Only the named-size branch has a fallback for when that value is
        /// absent.
        /// </summary>
        public ZFoldModeSettings CreateZFoldModeSettings(EFoldMode ZFoldMode, ZFoldTypeDef ZFoldTypeDef, IPrinterDeviceUtility printerDeviceUtility)
        {
            ZFoldModeSettings ZFoldModeSettings = new ZFoldModeSettings(ZFoldMode);

            foreach (FoldDefinition foldDefinition in ZFoldTypeDef.ZFoldDefinition)
            {
                if (foldDefinition.PaperSize != null && foldDefinition.PaperSize != string.Empty)
                {
                    PaperSize paperSize = printerDeviceUtility.GetPaperSize(foldDefinition.PaperSize);
                    MediaSizeSetting mediaSizeSetting = new MediaSizeSetting(new PageMediaSizeData() { PageMediaSize = paperSize.PaperSizeName, Namespace = paperSize.Namespace }, OrientationEnum.Portrait);

                    List<FoldPosition> foldPositionList = new List<FoldPosition>();
                    FoldPosition foldPosition_0 = new FoldPosition();
                    FoldPosition foldPosition_1 = new FoldPosition();
                    FoldPosition foldPosition_2 = new FoldPosition();

                    // Quantity keys other than these two are ignored. As in the three-fold
                    // builder, Quantity must not be null.
                    foreach (Quantity quantity in foldDefinition.Quantity)
                    {
                        if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.ZFoldExpressions.FoldSizeExpressionForZ1_Fold)
                        {
                            foldPosition_0.FoldSizeExpression = quantity.Value;
                            if (quantity.ToleranceSpecified)
                            {
                                foldPosition_0.SizeErrorMargin = quantity.Tolerance;
                            }
                        }
                        else if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.ZFoldExpressions.HorizontalLineX)
                        {
                            // Worked example: a value of 120 gives position 2 the EXSHEETSIZE
                            // constant, then the text 120, then the 1STFOLD constant, joined with
                            // no separator. The value is inserted as text and never parsed.
                            string tempHorizontalLineX = quantity.Value.ToString();
                            foldPosition_2.FoldSizeExpression = WELTAREL.PrinterLib.DeviceDataAccess.ZFoldExpressions.FoldSizeExpressionForZ1_Fold_EXSHEETSIZE + tempHorizontalLineX + WELTAREL.PrinterLib.DeviceDataAccess.ZFoldExpressions.FoldSizeExpressionForZ1_Fold_1STFOLD;
                            foldPosition_1.FoldSizeExpression = WELTAREL.PrinterLib.DeviceDataAccess.ZFoldExpressions.FoldSizeExpressionForZ1_Fold_2NDFOLD;

                            if (quantity.ToleranceSpecified)
                            {
                                // One tolerance covers both derived positions. Position 0 gets its
                                // margin only from its own quantity.
                                foldPosition_1.SizeErrorMargin = quantity.Tolerance;
                                foldPosition_2.SizeErrorMargin = quantity.Tolerance;
                            }
                        }
                    }
                    foldPositionList.Add(foldPosition_0);
                    // If no horizontal line value was seen, both derived expressions are still
                    // empty. This branch then falls back to a top-aligned expression for position
                    // 1 and adds only two positions; otherwise it adds three. Example: quantities
                    // with only the Z1 key give a list of two, and with both keys a list of three.
                    if (string.IsNullOrEmpty(foldPosition_1.FoldSizeExpression) && string.IsNullOrEmpty(foldPosition_2.FoldSizeExpression))
                    {
                        foldPosition_1.FoldSizeExpression = WELTAREL.PrinterLib.DeviceDataAccess.ZFoldExpressions.FoldSizeExpressionForZ1_Fold_TOPALIGNEDSHEETSIZE;

                        foldPositionList.Add(foldPosition_1);
                    }
                    else
                    {
                        foldPositionList.Add(foldPosition_1);
                        foldPositionList.Add(foldPosition_2);
                    }

                    if (foldDefinition.FeedDirection == SupportedFeedDirection.Both)
                    {
                        // Both directions receive the same list, whose length depends on the
                        // branch just taken.
                        ZFoldModeSettings.AddFoldSettings(mediaSizeSetting, DeviceDataConvert.ToPreviewDocumentSetting(SupportedFeedDirection.LEF), foldPositionList);

                        ZFoldModeSettings.AddFoldSettings(mediaSizeSetting, DeviceDataConvert.ToPreviewDocumentSetting(SupportedFeedDirection.SEF), foldPositionList);
                    }
                    else
                    {
                        ZFoldModeSettings.AddFoldSettings(mediaSizeSetting, DeviceDataConvert.ToPreviewDocumentSetting(foldDefinition.FeedDirection), foldPositionList);
                    }
                }
                else if (foldDefinition.PaperSizeRange != null && foldDefinition.PaperSizeRange != string.Empty)
                {
                    PaperSizeRange paperSizeRange = printerDeviceUtility.GetPaperSizeRange(foldDefinition.PaperSizeRange);
                    SheetSizeRange mediaSizeRange = new SheetSizeRange(paperSizeRange.MinWidth, paperSizeRange.MinHeight, paperSizeRange.MaxWidth, paperSizeRange.MaxHeight);

                    List<FoldPosition> foldPositionList = new List<FoldPosition>();
                    FoldPosition foldPosition_0 = new FoldPosition();
                    FoldPosition foldPosition_1 = new FoldPosition();
                    FoldPosition foldPosition_2 = new FoldPosition();

                    foreach (Quantity quantity in foldDefinition.Quantity)
                    {
                        if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.ZFoldExpressions.FoldSizeExpressionForZ1_Fold)
                        {
                            foldPosition_0.FoldSizeExpression = quantity.Value;
                            if (quantity.ToleranceSpecified)
                            {
                                foldPosition_0.SizeErrorMargin = quantity.Tolerance;
                            }
                        }
                        else if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.ZFoldExpressions.HorizontalLineX)
                        {
                            string tempHorizontalLineX = quantity.Value.ToString();
                            foldPosition_2.FoldSizeExpression = WELTAREL.PrinterLib.DeviceDataAccess.ZFoldExpressions.FoldSizeExpressionForZ1_Fold_EXSHEETSIZE + tempHorizontalLineX + WELTAREL.PrinterLib.DeviceDataAccess.ZFoldExpressions.FoldSizeExpressionForZ1_Fold_1STFOLD;
                            foldPosition_1.FoldSizeExpression = WELTAREL.PrinterLib.DeviceDataAccess.ZFoldExpressions.FoldSizeExpressionForZ1_Fold_2NDFOLD;

                            if (quantity.ToleranceSpecified)
                            {
                                foldPosition_1.SizeErrorMargin = quantity.Tolerance;
                                foldPosition_2.SizeErrorMargin = quantity.Tolerance;
                            }
                        }
                    }
                    // The range branch has no such fallback. It always adds three positions, so
                    // without a horizontal line value positions 1 and 2 keep empty expressions.
                    foldPositionList.Add(foldPosition_0);
                    foldPositionList.Add(foldPosition_1);
                    foldPositionList.Add(foldPosition_2);

                    if (foldDefinition.FeedDirection == SupportedFeedDirection.Both)
                    {
                        ZFoldModeSettings.AddFoldSettings(mediaSizeRange, DeviceDataConvert.ToPreviewDocumentSetting(SupportedFeedDirection.LEF), foldPositionList);

                        ZFoldModeSettings.AddFoldSettings(mediaSizeRange, DeviceDataConvert.ToPreviewDocumentSetting(SupportedFeedDirection.SEF), foldPositionList);
                    }
                    else
                    {
                        ZFoldModeSettings.AddFoldSettings(mediaSizeRange, DeviceDataConvert.ToPreviewDocumentSetting(foldDefinition.FeedDirection), foldPositionList);
                    }
                }
                else
                {
                    List<FoldPosition> foldPositionList = new List<FoldPosition>();
                    FoldPosition foldPosition_0 = new FoldPosition();
                    FoldPosition foldPosition_1 = new FoldPosition();
                    FoldPosition foldPosition_2 = new FoldPosition();

                    foreach (Quantity quantity in foldDefinition.Quantity)
                    {
                        if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.ZFoldExpressions.FoldSizeExpressionForZ1_Fold)
                        {
                            foldPosition_0.FoldSizeExpression = quantity.Value;
                            if (quantity.ToleranceSpecified)
                            {
                                foldPosition_0.SizeErrorMargin = quantity.Tolerance;
                            }
                        }
                        else if (quantity.Name == WELTAREL.PrinterLib.DeviceDataAccess.ZFoldExpressions.HorizontalLineX)
                        {
                            string tempHorizontalLineX = quantity.Value.ToString();
                            foldPosition_2.FoldSizeExpression = WELTAREL.PrinterLib.DeviceDataAccess.ZFoldExpressions.FoldSizeExpressionForZ1_Fold_EXSHEETSIZE + tempHorizontalLineX + WELTAREL.PrinterLib.DeviceDataAccess.ZFoldExpressions.FoldSizeExpressionForZ1_Fold_1STFOLD;
                            foldPosition_1.FoldSizeExpression = WELTAREL.PrinterLib.DeviceDataAccess.ZFoldExpressions.FoldSizeExpressionForZ1_Fold_2NDFOLD;

                            if (quantity.ToleranceSpecified)
                            {
                                foldPosition_1.SizeErrorMargin = quantity.Tolerance;
                                foldPosition_2.SizeErrorMargin = quantity.Tolerance;
                            }
                        }
                    }
                    // Default entries likewise always carry three positions, whether or not a
                    // horizontal line value was present.
                    foldPositionList.Add(foldPosition_0);
                    foldPositionList.Add(foldPosition_1);
                    foldPositionList.Add(foldPosition_2);

                    if (foldDefinition.FeedDirection == SupportedFeedDirection.Both)
                    {
                        ZFoldModeSettings.AddDefaultFoldSettings(DeviceDataConvert.ToPreviewDocumentSetting(SupportedFeedDirection.LEF), foldPositionList);

                        ZFoldModeSettings.AddDefaultFoldSettings(DeviceDataConvert.ToPreviewDocumentSetting(SupportedFeedDirection.SEF), foldPositionList);
                    }
                    else
                    {
                        ZFoldModeSettings.AddDefaultFoldSettings(DeviceDataConvert.ToPreviewDocumentSetting(foldDefinition.FeedDirection), foldPositionList);
                    }
                }
            }
            //set limitation
            ZFoldModeSettings.SetDeviceLimitation(Parse(ZFoldTypeDef.FoldLimitations, printerDeviceUtility));
            return ZFoldModeSettings;
        }

        /// <summary>
        /// Combines the limitations into one FoldDeviceLimitation, or returns null when there are
        /// none. Every entry is keyed by EPrintMode.Normal, and Dictionary.Add throws
        /// ArgumentException on a repeated key, so the array can hold at most one limitation. A
        /// null array throws on the foreach.
        /// </summary>
        private IFoldDeviceLimitation Parse(FoldLimitation[] foldLimitations, IPrinterDeviceUtility printerDeviceUtility)
        {
            FoldDeviceLimitation foldDeviceLimitation = null;
            Dictionary<EPrintMode, FoldDeviceSheetCountLimitation> foldDeviceSheetCountLimitationList = new Dictionary<EPrintMode, FoldDeviceSheetCountLimitation>();
            Dictionary<EPrintMode, List<PageMediaTypeData>> foldProhibitedMediaTypeList = new Dictionary<EPrintMode, List<PageMediaTypeData>>();

            foreach (FoldLimitation foldLimitation in foldLimitations)
            {
                // Both dictionaries get an entry even when a helper returns null. A limitation
                // without sheet limits therefore still gives a count of one, and a null value
                // reaches the setter.
                foldDeviceSheetCountLimitationList.Add(EPrintMode.Normal, Parse(foldLimitation, printerDeviceUtility));
                foldProhibitedMediaTypeList.Add(EPrintMode.Normal, Parse2(foldLimitation, printerDeviceUtility));
            }
            // The null checks let whichever block runs first create the object, so both setters
            // act on one instance. With an empty array neither block runs and the method returns
            // null.
            if (foldDeviceSheetCountLimitationList.Count > 0)
            {
                if (foldDeviceLimitation == null)
                {
                    foldDeviceLimitation = new FoldDeviceLimitation();
                }
                foldDeviceLimitation.SetSheetCountLimitation(foldDeviceSheetCountLimitationList);
            }
            if (foldProhibitedMediaTypeList.Count > 0)
            {
                if (foldDeviceLimitation == null)
                {
                    foldDeviceLimitation = new FoldDeviceLimitation();
                }
                foldDeviceLimitation.SetProhibitedMediaTypeLimitation(foldProhibitedMediaTypeList);
            }

            return foldDeviceLimitation;
        }

        /// <summary>
        /// Returns null when the limitation has no sheet limits. Otherwise each limit maps a paper
        /// type, looked up by name through the utility and converted, to its sheet count.
        /// </summary>
        private FoldDeviceSheetCountLimitation Parse(FoldLimitation foldLimitation, IPrinterDeviceUtility printerDeviceUtility)
        {
            if (foldLimitation.SheetLimitations != null)
            {
                FoldDeviceSheetCountLimitation foldDeviceSheetCountLimitation = new FoldDeviceSheetCountLimitation();

                foreach (SheetLimit sheetLimit in foldLimitation.SheetLimitations)
                {
                    foldDeviceSheetCountLimitation.AddSheetCountLimit(Parse(printerDeviceUtility.GetPaperType(sheetLimit.PaperType)), sheetLimit.Value);
                }
                return foldDeviceSheetCountLimitation;
            }
            return null;
        }
        /// <summary>
        /// Follows the same pattern as the sheet-count helper. It returns null when
        /// PaperTypeLimitations is null; otherwise it returns one media type per listed name, in
        /// input order, with duplicates kept.
        /// </summary>
        private List<PageMediaTypeData> Parse2(FoldLimitation foldLimitation, IPrinterDeviceUtility printerDeviceUtility)
        {
            if (foldLimitation.PaperTypeLimitations != null)
            {
                List<PageMediaTypeData> paperTypeLimitation = new List<PageMediaTypeData>();
                foreach (string paperType in foldLimitation.PaperTypeLimitations)
                {
                    paperTypeLimitation.Add(Parse(printerDeviceUtility.GetPaperType(paperType)));
                }
                return paperTypeLimitation;
            }
            return null;
        }
        /// <summary>
        /// Copies only the name and namespace of the resolved paper type into a new media type
        /// record; a null paperType throws here.
        /// </summary>
        private PageMediaTypeData Parse(PaperType paperType)
        {
            PageMediaTypeData pageMediaTypeData = new PageMediaTypeData() { PageMediaType = paperType.PaperTypeName, Namespace = paperType.Namespace };

            return pageMediaTypeData;
        }
    }
	
	    /// <summary>
	    /// Holds one fold line: a numeric size, a size expression string and two unsigned margins.
	    /// A position that no quantity touches keeps these defaults: zero size, an empty expression
	    /// and zero margins.
	    /// </summary>
	    public class FoldPosition
    {
        private double _foldSize = 0;
        private string _foldSizeExpression = string.Empty;
        /// <summary>
        /// The margins are ulong, so they can never be negative.
        /// </summary>
        private ulong _foldSizeErrorMargin = 0;
        private ulong _foldAlignmentErrorMargin = 0;

        public FoldPosition()
        {
        }

        public double FoldSize
        {
            get
            {
                return _foldSize;
            }
            set
            {
                _foldSize = value;
            }
        }
        /// <summary>
        /// The setter accepts null without a check. The Z-fold builder treats null and empty alike
        /// through string.IsNullOrEmpty.
        /// </summary>
        public string FoldSizeExpression
        {
            get
            {
                return _foldSizeExpression;
            }
            set
            {
                _foldSizeExpression = value;
            }
        }
        public ulong SizeErrorMargin
        {
            get
            {
                return _foldSizeErrorMargin;
            }
            set
            {
                _foldSizeErrorMargin = value;
            }
        }
        public ulong AlignmentErrorMargin
        {
            get
            {
                return _foldAlignmentErrorMargin;
            }
            set
            {
                _foldAlignmentErrorMargin = value;
            }
        }
    }
}
