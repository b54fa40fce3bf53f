/*
 * Builds a staple capability object for one printer from that printer's staple settings.
 * GetStapleInfo first builds two limitation sets, one from the StapleLimitations entries and one
 * from the CenterStapleLimitations entries, and hands both to a new PrinterDeviceStapleInfo. It
 * then copies the three wire lengths and registers staple positions for one-staple mode,
 * two-staple mode and center stapling, in that order. Each mode method reads the same
 * printerDeviceUtility settings, resolves named Quantity entries through GetTargetQuantity, and
 * adds one position per definition, or two when the feed direction is Both. The remaining helpers
 * translate schema enum values into the staple enums; every member is static and no state is kept
 * between calls.
 */
using System;
using System.Collections.Generic;
using PrintTicketLib.Device.PrintSettingsData;
using static PrintTicketLib.Device.PrintTicketSchema.JobFinishSchema;
using WELTAREL.PrinterLib.Customize;
using SheetLimits;

namespace WELTAREL.PrinterLib.DeviceOptions.Staple
{
    /// <summary>
    /// 装置ステープル情報ファクトリ
    /// </summary>
    public class PrinterDeviceStapleInfoFactory
    {
        /// <summary>
        /// ステープル情報を取得する
        /// </summary>
        /// <param name="printerDeviceUtility">プリンタ装置ユーティリティ</param>
        /// <param name="jobFinish">JobFinish情報</param>
        /// <returns>
        /// ステープル情報
        /// </returns>
        public static IPrinterDeviceStapleInfo GetStapleInfo(IPrinterDeviceUtility printerDeviceUtility,
                                                                        EJobFinishOption jobFinish)
        {
            // Both limitation objects are fully built before the constructor runs and are passed
            // in whole. The later steps only add wire lengths and staple positions to stapleInfo
            // and never touch the limitations. Each builder calls GetStapleSettings on its own, so
            // settings with neither limitation list still produce a stapleInfo holding two empty
            // limitation sets.
            PrinterDeviceStapleInfo stapleInfo = new PrinterDeviceStapleInfo("",
                                                                       CreateOneStapleLimitationClass(printerDeviceUtility),
                                                                       CreateCenterStapleLimitationClass(printerDeviceUtility));
            //------------------------------------------------------------
            // ステープルデバイス情報を設定する
            //------------------------------------------------------------
            SetStapleDeviceInfo(stapleInfo,
                                printerDeviceUtility);

            //------------------------------------------------------------
            // デバイスステープル情報のステープルモード1のみを設定する
            //------------------------------------------------------------
            SetStapleMode1Info(stapleInfo,
                               printerDeviceUtility,
                               jobFinish);

            //------------------------------------------------------------
            // デバイスステープル情報のステープルモード2のみを設定する
            //------------------------------------------------------------
            SetStapleMode2Info(stapleInfo,
                               printerDeviceUtility);

            //------------------------------------------------------------
            // デバイスステープル情報の中綴じのみを設定する
            //------------------------------------------------------------
            SetStapleMode3Info(stapleInfo,
                               printerDeviceUtility);
            // The same instance is returned after all four setters have changed it. A mode whose
            // block is not flagged as specified adds nothing, so the result can hold positions for
            // only some modes, or for none at all.
            return stapleInfo;
        }

        /// <summary>
        /// ステープルデバイス情報を設定する
        /// </summary>
        /// <param name="stapleInfo">デバイスステープル情報</param>
        /// <param name="printerDeviceUtility">プリンタ装置ユーティリティ</param>
        private static void SetStapleDeviceInfo(PrinterDeviceStapleInfo stapleInfo,
                                                IPrinterDeviceUtility printerDeviceUtility)
        {
            // Each wire length is read without checking OneStapleSpecified, TwoStapleSpecified or
            // CenterStapleSpecified, unlike the mode methods below. Each value is narrowed to int
            // by an explicit cast.
            stapleInfo.OneStapleWireLength = (int)printerDeviceUtility.GetStapleSettings().OneStaple.WireLength;
            // Two-staple wire length, read the same way as the one-staple length above.
            stapleInfo.TwoStapleWireLength = (int)printerDeviceUtility.GetStapleSettings().TwoStaple.WireLength;
            // Center-staple wire length. It is stored on stapleInfo even when
            // CenterStapleSpecified is false and SetStapleMode3Info therefore adds no center
            // positions.
            stapleInfo.CenterStapleWireLength = (int)printerDeviceUtility.GetStapleSettings().CenterStaple.WireLength;
        }

        /// <summary>
        /// ステープル制限クラスを作成する(ステープルモード1用)
        /// </summary>
        /// <param name="printerDeviceUtility">プリンタ装置ユーティリティ</param>
        /// <returns>
        /// ステープル制限クラス
        /// </returns>
        private static IStapleDeviceLimitation CreateOneStapleLimitationClass(IPrinterDeviceUtility printerDeviceUtility)
        {
            // ステープル制限クラス
            StapleDeviceLimitation stapleLimit = new StapleDeviceLimitation();

            // The settings are fetched once and reused for the whole walk. Three nested lists are
            // each checked for null before they are enumerated: limitation groups, limitations,
            // and sheet limits.
            Customize.Staple stapleSettings = printerDeviceUtility.GetStapleSettings();

            // A null outer list means no limitations are described, so the empty
            // StapleDeviceLimitation created above is returned unchanged.
            if (stapleSettings.StapleLimitations == null)
            {
                // ExPRTメンテされた仕様ではないため、制限は一切なし
                return stapleLimit;
            }

            // ステープル制限を作成する
            foreach (StapleLimitations stapleLimitations in stapleSettings.StapleLimitations)
            {
                // A null inner list ends the whole build and returns a newly created empty
                // limitation object. Any limits already added to stapleLimit from earlier groups
                // are not part of that result.
                if (stapleLimitations.StapleLimitation == null)
                {
                    // ExPRTメンテされた仕様ではないため、制限は一切なし
                    return new StapleDeviceLimitation();
                }
                foreach (StapleLimitation stapleLimitation in stapleLimitations.StapleLimitation)
                {
                    // The same rule applies one level down. A limitation without sheet limits
                    // returns a new empty object, and every limit gathered so far in this method
                    // is left out of the result.
                    if (stapleLimitation.SheetLimit == null)
                    {
                        // ExPRTメンテされた仕様ではないため、制限は一切なし
                        return new StapleDeviceLimitation();
                    }
                    // Each sheet limit adds one Normal-mode entry. The media type is resolved by
                    // looking up sheetLimit.PaperType twice, once for its namespace and once for
                    // its name. It is paired with the enclosing limitation's minimum and maximum
                    // staple edge length, the sheet count and the limitation's ZFold value. For
                    // example, a limitation with two SheetLimit entries adds two entries with the
                    // same edge lengths. SheetLimit.Value is a ulong, and the int cast in the
                    // default unchecked context keeps only its low 32 bits.
                    foreach (SheetLimit sheetLimit in stapleLimitation.SheetLimit)
                    {
                        // ステープル制限を作成する
                        stapleLimit.AddTypeLimit(EPrintMode.Normal,
                                                        new ZFoldCapability(new PageMediaTypeData{
                                                                                                   Namespace = printerDeviceUtility.GetPaperType(sheetLimit.PaperType).Namespace, 
                                                                                                   PageMediaType = printerDeviceUtility.GetPaperType(sheetLimit.PaperType).PaperTypeName},
                                                                                   stapleLimitation.MinStapleEdgeLength,
                                                                                   stapleLimitation.MaxStapleEdgeLength,
                                                                                   (int)sheetLimit.Value,
                                                                                   stapleLimitation.ZFold));
                    }
                }
            }

            // This is reached only when every list met on the way was non-null. A list that exists
            // but is empty also ends here, and contributes no limits.
            return stapleLimit;
        }
        
        /// <summary>
        /// ステープル制限クラスを作成する(中綴じ用)
        /// </summary>
        /// <param name="printerDeviceUtility">プリンタ装置ユーティリティ</param>
        /// <returns>
        /// ステープル制限クラス
        /// </returns>
        private static IStapleDeviceLimitation CreateCenterStapleLimitationClass(IPrinterDeviceUtility printerDeviceUtility)
        {
            // ステープル制限クラス
            StapleDeviceLimitation stapleLimit = new StapleDeviceLimitation();

            // Center stapling reads CenterStapleLimitations instead of StapleLimitations, but
            // walks the same three levels.
            Customize.Staple stapleSettings = printerDeviceUtility.GetStapleSettings();
            // A null center list returns the empty object created above, just as the one-staple
            // builder does for its list.
            if (stapleSettings.CenterStapleLimitations == null)
            {
                // ExPRTメンテされた仕様ではないため、制限は一切なし
                return stapleLimit;
            }

            // ステープル制限を作成する
            foreach (CenterStapleLimitations stapleLimitations in stapleSettings.CenterStapleLimitations)
            {
                // Unlike the one-staple builder, a null list here returns stapleLimit itself.
                // Limits added from earlier groups are kept, and only the rest of the walk is
                // skipped.
                if (stapleLimitations.StapleLimitation == null)
                {
                    // ExPRTメンテされた仕様ではないため、制限は一切なし
                    return stapleLimit;
                }
                // Each StapleLimitation supplies the edge-length bounds shared by all of its sheet
                // limits.
                foreach (StapleLimitation stapleLimitation in stapleLimitations.StapleLimitation)
                {
                    // The same early return applies to a limitation without sheet limits. Entries
                    // gathered before it stay in the result, and entries after it are never read.
                    if (stapleLimitation.SheetLimit == null)
                    {
                        // ExPRTメンテされた仕様ではないため、制限は一切なし
                        return stapleLimit;
                    }
                    // Each center-staple entry carries the media type, the edge-length bounds and
                    // the sheet count. No ZFold argument is passed, unlike the entries built from
                    // the StapleLimitations list.
                    foreach (SheetLimit sheetLimit in stapleLimitation.SheetLimit)
                    {
                        // ステープル制限を作成する
                        stapleLimit.AddTypeLimit(EPrintMode.Normal,
                                                              new ZFoldCapability(new PageMediaTypeData{
                                                                                                          Namespace = printerDeviceUtility.GetPaperType(sheetLimit.PaperType).Namespace, 
                                                                                                          PageMediaType = printerDeviceUtility.GetPaperType(sheetLimit.PaperType).PaperTypeName},
                                                                                        stapleLimitation.MinStapleEdgeLength,
                                                                                        stapleLimitation.MaxStapleEdgeLength,
                                                                                        (int)sheetLimit.Value));
                    }
                }
            }

            // Returned after a full walk. The object is still empty if every list present was
            // empty.
            return stapleLimit;
        }

        /// <summary>
        /// デバイスステープル情報のステープルモード1のみを設定する
        /// </summary>
        /// <param name="stapleInfo">デバイスステープル情報</param>
        /// <param name="printerDeviceUtility">プリンタ装置ユーティリティ</param>
        /// <param name="jobFinish">JobFinish</param>
        private static void SetStapleMode1Info(PrinterDeviceStapleInfo stapleInfo,
                                               IPrinterDeviceUtility printerDeviceUtility,
                                               EJobFinishOption jobFinish)
        {
            // ステープルモード2の時はExPRTのjobFinish指定でArticleOneStapleExを使用します。
            OneStaple oneStaple;
            // Any job-finish value other than Any2Point selects the OneStaple block, and Any2Point
            // selects OneStapleEx. In both cases the block's Specified flag is checked first. When
            // that flag is false the method returns without adding any one-staple positions.
            if (jobFinish != EJobFinishOption.Any2Point)
            {
                // Without a OneStapleSpecified flag, stapleInfo keeps only its wire lengths and
                // limitations at this stage.
                if (!printerDeviceUtility.GetStapleSettings().OneStapleSpecified)
                {
                    // ステープルモード1の記述がないので何も返さない
                    return;
                }
                oneStaple = printerDeviceUtility.GetStapleSettings().OneStaple;
            }
            else if (jobFinish == EJobFinishOption.Any2Point)
            {
                // With Any2Point only OneStapleEx is consulted. A configuration that specifies
                // OneStaple but not OneStapleEx therefore adds no one-staple positions for such a
                // job.
                if (!printerDeviceUtility.GetStapleSettings().OneStapleExSpecified)
                {
                    return;
                }
                // From here on, both blocks are handled identically through the shared oneStaple
                // variable.
                oneStaple = printerDeviceUtility.GetStapleSettings().OneStapleEx;
            }
            else
            {
                return;
            }

            // ステープルモード1の情報を作成し、ステープルデバイス情報に登録する
            foreach (OneStapleDefinition stapleDef in oneStaple.OneStapleDefinition)
            {
                // X.base.offstをExPRTから取得
                Quantity xBaseOffsetSide = GetTargetQuantity(stapleDef.Quantity,
                                                             IStapleFormulaProps.PropertyNameStaplePositionXBaseOffsetSide,
                                                             null);
                
                // Y.ofstを取得
                Quantity yOffset = GetTargetQuantity(stapleDef.Quantity,
                                                     IStapleFormulaProps.PropertyNameStaplePositionYOffset,
                                                     null);
                
                // Offset.wsを取得
                Quantity offsetWs = GetTargetQuantity(stapleDef.Quantity,
                                                      IStapleFormulaProps.PropertyNameStapleOffsetWireSaddleNoOffset,
                                                      null);
                
                // The three quantities above are resolved with formulas set to null, so their
                // stored values are used exactly as written. A non-empty PaperSize id ties the
                // positions to one named paper size. Null and the empty string both fall through
                // to the range branch.
                if (!string.IsNullOrEmpty(stapleDef.PaperSize))
                {
                    // 紙種指定したデバイスの場合
                    PaperSize paperSize = printerDeviceUtility.GetPaperSize(stapleDef.PaperSize);

                    // Both is expanded into two positions with identical data: the first with
                    // ShortEdge, the second with LongEdge. Any other FeedDirection adds a single
                    // position whose edge comes from GetBindingEdge.
                    if (stapleDef.FeedDirection == SupportedFeedDirection.Both)
                    {
                        // FeedDirectionがBothの場合は同じ紙種指定のステープル情報を
                        // SefとLefで2つ作成するので、何もせずにSefとLef用に
                        // ループさせる
                        EStapleBindingEdge stapleBindingEdge = EStapleBindingEdge.ShortEdge;
                        // The loop runs exactly twice, and stapleBindingEdge is switched only
                        // after the first AddStaplePosition call. A Both definition for one paper
                        // size therefore registers a ShortEdge entry and then a LongEdge entry.
                        // Both share the same X offset, Y offset and wire offset points, side,
                        // orientation and angle.
                        for (int i = 0; i < 2; i++)
                        {
                            // バインディング設定
                            stapleInfo.AddStaplePosition(EStapleMode.OneStapleMode,
                                                         GetStaplePositionSide(stapleDef.Side),
                                                         stapleBindingEdge,
                                                         paperSize.Namespace,
                                                         paperSize.PaperSizeName,
                                                         new RawStaplePosition(new RawStaplePoint(xBaseOffsetSide.Value,
                                                                                                  xBaseOffsetSide.Tolerance),
                                                                               new RawStaplePoint(yOffset.Value,
                                                                                                  yOffset.Tolerance),
                                                                               new RawStaplePoint(offsetWs.Value,
                                                                                                  offsetWs.Tolerance),
                                                                               GetStaplePositionType(stapleDef.Type),
                                                                               stapleDef.Angle));

                            // バインディングエッジの値をLefにする
                            stapleBindingEdge = EStapleBindingEdge.LongEdge;
                        }
                    }
                    else
                    {
                        // FeedDirectionがBothじゃなければ値をそのまま渡す
                        stapleInfo.AddStaplePosition(EStapleMode.OneStapleMode,
                                                     GetStaplePositionSide(stapleDef.Side),
                                                     GetBindingEdge(stapleDef.FeedDirection),
                                                     paperSize.Namespace,
                                                     paperSize.PaperSizeName,
                                                     new RawStaplePosition(new RawStaplePoint(xBaseOffsetSide.Value,
                                                                                              xBaseOffsetSide.Tolerance),
                                                                           new RawStaplePoint(yOffset.Value,
                                                                                              yOffset.Tolerance),
                                                                           new RawStaplePoint(offsetWs.Value,
                                                                                              offsetWs.Tolerance),
                                                                           GetStaplePositionType(stapleDef.Type),
                                                                           stapleDef.Angle));
                    }
                }
                else
                {
                    // 紙種指定がない場合は、印刷データと
                    // デバイスのサイズを比較する
                    PaperSizeRange paperSizeRange;
                    // Only null counts as "no range" here, whereas PaperSize above is tested with
                    // IsNullOrEmpty. An empty PaperSizeRange string is therefore looked up by id
                    // through GetPaperSizeRange. Without a range, the bounds run from 0 to
                    // ulong.MaxValue in both width and height, so every sheet size lies inside
                    // them.
                    if (stapleDef.PaperSizeRange == null)
                    {
                        // PaperSizeもPaperSizeRangeも指定がない場合は
                        // 印刷データと紙種を比較する代わりに最大のサイズで比較する
                        paperSizeRange = new PaperSizeRange(){MinWidth = ulong.MinValue,
                                                              MinHeight = ulong.MinValue,
                                                              MaxWidth = ulong.MaxValue,
                                                              MaxHeight = ulong.MaxValue};
                    }
                    else
                    {
                        // The named range is resolved through the utility. Its four bounds are
                        // copied into a new SheetSizeRange for each position added below.
                        paperSizeRange = printerDeviceUtility.GetPaperSizeRange(stapleDef.PaperSizeRange);
                    }

                    // The same Both expansion as in the named-size branch, except that each
                    // position carries a SheetSizeRange instead of a paper namespace and name.
                    if (stapleDef.FeedDirection == SupportedFeedDirection.Both)
                    {
                        // FeedDirectionがBothの場合は同じ紙種指定のステープル情報を
                        // SefとLefで2つ作成するので、何もせずにSefとLef用に
                        // ループさせる
                        EStapleBindingEdge stapleBindingEdge = EStapleBindingEdge.ShortEdge;
                        // Two passes, ShortEdge first and LongEdge second. Each pass builds its
                        // own SheetSizeRange from the same four bounds.
                        for (int i = 0; i < 2; i++)
                        {
                            // バインディング設定
                            stapleInfo.AddStaplePosition(EStapleMode.OneStapleMode,
                                                         GetStaplePositionSide(stapleDef.Side),
                                                         stapleBindingEdge,
                                                         new SheetSizeRange(paperSizeRange.MinWidth,
                                                                            paperSizeRange.MinHeight,
                                                                            paperSizeRange.MaxWidth,
                                                                            paperSizeRange.MaxHeight),
                                                         new RawStaplePosition(new RawStaplePoint(xBaseOffsetSide.Value,
                                                                                                  xBaseOffsetSide.Tolerance),
                                                                               new RawStaplePoint(yOffset.Value,
                                                                                                  yOffset.Tolerance),
                                                                               new RawStaplePoint(offsetWs.Value,
                                                                                                  offsetWs.Tolerance),
                                                                               GetStaplePositionType(stapleDef.Type),
                                                                               stapleDef.Angle));

                            // バインディングエッジの値をLefにする
                            stapleBindingEdge = EStapleBindingEdge.LongEdge;
                        }
                    }
                    else
                    {
                        // FeedDirectionがBothじゃなければ値をそのまま渡す
                        stapleInfo.AddStaplePosition(EStapleMode.OneStapleMode,
                                                     GetStaplePositionSide(stapleDef.Side),
                                                     GetBindingEdge(stapleDef.FeedDirection),
                                                     new SheetSizeRange(paperSizeRange.MinWidth,
                                                                        paperSizeRange.MinHeight,
                                                                        paperSizeRange.MaxWidth,
                                                                        paperSizeRange.MaxHeight),
                                                     new RawStaplePosition(new RawStaplePoint(xBaseOffsetSide.Value,
                                                                                              xBaseOffsetSide.Tolerance),
                                                                           new RawStaplePoint(yOffset.Value,
                                                                                              yOffset.Tolerance),
                                                                           new RawStaplePoint(offsetWs.Value,
                                                                                              offsetWs.Tolerance),
                                                                           GetStaplePositionType(stapleDef.Type),
                                                                           stapleDef.Angle));
                    }
                }

            }
        }

        /// <summary>
        /// デバイスステープル情報のステープルモード2のみを設定する
        /// </summary>
        /// <param name="stapleInfo">デバイスステープル情報</param>
        /// <param name="printerDeviceUtility">プリンタ装置ユーティリティ</param>
        private static void SetStapleMode2Info(PrinterDeviceStapleInfo stapleInfo,
                                               IPrinterDeviceUtility printerDeviceUtility)
        {
            // Two-staple positions are added only when TwoStapleSpecified is true. Otherwise
            // stapleInfo keeps whatever one-staple positions were added before.
            if (!printerDeviceUtility.GetStapleSettings().TwoStapleSpecified)
            {
                // ステープルモード2の記述がないので何も返さない
                return;
            }
            // The TwoStaple Formulas table lets a Quantity's stored value act as a formula id.
            // When the table is null, GetTargetQuantity uses the stored values directly.
            Formulas formulas = printerDeviceUtility.GetStapleSettings().TwoStaple.Formulas;

            // ステープルモード2の情報を作成し、ステープルデバイス情報に登録する
            foreach (TwoStapleDefinition stapleDef in printerDeviceUtility.GetStapleSettings().TwoStaple.TwoStapleDefinition)
            {
                // X1.baseを取得
                Quantity x1Base = GetTargetQuantity(stapleDef.Quantity,
                                                    IStapleFormulaProps.PropertyNameStaplePositionX1Base,
                                                    formulas);
                // X2.baseを取得
                Quantity x2Base = GetTargetQuantity(stapleDef.Quantity,
                                                    IStapleFormulaProps.PropertyNameStaplePositionX2Base,
                                                    formulas);

                // Y.baseを取得
                Quantity yBase = GetTargetQuantity(stapleDef.Quantity,
                                                   IStapleFormulaProps.PropertyNameStaplePositionYBase,
                                                   formulas);

                // X1 base, X2 base and Y base are resolved through the formulas for each
                // definition. They fill the three point slots that mode 1 fills with its X offset,
                // Y offset and wire offset. Every two-staple position uses NearSide, Parallel
                // orientation and an angle of 0; only the paper match and the binding edge vary.
                if (!string.IsNullOrEmpty(stapleDef.PaperSize))
                {
                    // 紙種指定したデバイスの場合
                    PaperSize paperSize = printerDeviceUtility.GetPaperSize(stapleDef.PaperSize);

                    // Both again yields a ShortEdge entry followed by a LongEdge entry, each with
                    // the same three points.
                    if (stapleDef.FeedDirection == SupportedFeedDirection.Both)
                    {
                        // FeedDirectionがBothの場合は同じ紙種指定のステープル情報を
                        // SefとLefで2つ作成するので、何もせずにSefとLef用に
                        // ループさせる
                        EStapleBindingEdge stapleBindingEdge = EStapleBindingEdge.ShortEdge;
                        // i only counts the two passes. The edge is changed after the first call,
                        // so the first entry is ShortEdge.
                        for (int i = 0; i < 2; i++)
                        {
                            // バインディング設定
                            stapleInfo.AddStaplePosition(EStapleMode.TwoStapleMode,
                                                         EStaplePositionSide.NearSide,
                                                         stapleBindingEdge,
                                                         paperSize.Namespace,
                                                         paperSize.PaperSizeName,
                                                         new RawStaplePosition(new RawStaplePoint(x1Base.Value,
                                                                                                  x1Base.Tolerance),
                                                                               new RawStaplePoint(x2Base.Value,
                                                                                                  x2Base.Tolerance),
                                                                               new RawStaplePoint(yBase.Value,
                                                                                                  yBase.Tolerance),
                                                                               EStapleOrientationType.Parallel,
                                                                               0));

                            // バインディングエッジの値をLefにする
                            stapleBindingEdge = EStapleBindingEdge.LongEdge;
                        }
                    }
                    else
                    {
                        // FeedDirectionがBothじゃなければ値をそのまま渡す
                        stapleInfo.AddStaplePosition(EStapleMode.TwoStapleMode,
                                                     EStaplePositionSide.NearSide,
                                                     GetBindingEdge(stapleDef.FeedDirection),
                                                     paperSize.Namespace,
                                                     paperSize.PaperSizeName,
                                                     new RawStaplePosition(new RawStaplePoint(x1Base.Value,
                                                                                              x1Base.Tolerance),
                                                                           new RawStaplePoint(x2Base.Value,
                                                                                              x2Base.Tolerance),
                                                                           new RawStaplePoint(yBase.Value,
                                                                                              yBase.Tolerance),
                                                                           EStapleOrientationType.Parallel,
                                                                           0));
                    }
                }
                else
                {
                    // 紙種指定がない場合は、印刷データと
                    // デバイスのサイズを比較する
                    PaperSizeRange paperSizeRange;
                    // As in mode 1, only a null range id selects the unbounded range from 0 to
                    // ulong.MaxValue. Any other string, including an empty one, is resolved by id.
                    if (stapleDef.PaperSizeRange == null)
                    {
                        // PaperSizeもPaperSizeRangeも指定がない場合は
                        // 印刷データと紙種を比較する代わりに最大のサイズで比較する
                        paperSizeRange = new PaperSizeRange(){MinWidth = ulong.MinValue,
                                                              MinHeight = ulong.MinValue,
                                                              MaxWidth = ulong.MaxValue,
                                                              MaxHeight = ulong.MaxValue};
                    }
                    else
                    {
                        // The resolved bounds are shared by every position this definition adds.
                        paperSizeRange = printerDeviceUtility.GetPaperSizeRange(stapleDef.PaperSizeRange);
                    }

                    // The range branch mirrors the named-size branch, with the SheetSizeRange
                    // built from the resolved or unbounded bounds.
                    if (stapleDef.FeedDirection == SupportedFeedDirection.Both)
                    {
                        // FeedDirectionがBothの場合は同じ紙種指定のステープル情報を
                        // SefとLefで2つ作成するので、何もせずにSefとLef用に
                        // ループさせる
                        EStapleBindingEdge stapleBindingEdge = EStapleBindingEdge.ShortEdge;
                        // Same two-pass expansion: ShortEdge on the first pass, LongEdge on the
                        // second.
                        for (int i = 0; i < 2; i++)
                        {
                            // バインディング設定
                            stapleInfo.AddStaplePosition(EStapleMode.TwoStapleMode,
                                                         EStaplePositionSide.NearSide,
                                                         stapleBindingEdge,
                                                         new SheetSizeRange(paperSizeRange.MinWidth,
                                                                            paperSizeRange.MinHeight,
                                                                            paperSizeRange.MaxWidth,
                                                                            paperSizeRange.MaxHeight),
                                                         new RawStaplePosition(new RawStaplePoint(x1Base.Value,
                                                                                                  x1Base.Tolerance),
                                                                           new RawStaplePoint(x2Base.Value,
                                                                                              x2Base.Tolerance),
                                                                           new RawStaplePoint(yBase.Value,
                                                                                              yBase.Tolerance),
                                                                           EStapleOrientationType.Parallel,
                                                                           0));

                            // バインディングエッジの値をLefにする
                            stapleBindingEdge = EStapleBindingEdge.LongEdge;
                        }
                    }
                    else
                    {
                        // FeedDirectionがBothじゃなければ値をそのまま渡す
                        stapleInfo.AddStaplePosition(EStapleMode.TwoStapleMode,
                                                     EStaplePositionSide.NearSide,
                                                     GetBindingEdge(stapleDef.FeedDirection),
                                                     new SheetSizeRange(paperSizeRange.MinWidth,
                                                                        paperSizeRange.MinHeight,
                                                                        paperSizeRange.MaxWidth,
                                                                        paperSizeRange.MaxHeight),
                                                     new RawStaplePosition(new RawStaplePoint(x1Base.Value,
                                                                                              x1Base.Tolerance),
                                                                           new RawStaplePoint(x2Base.Value,
                                                                                              x2Base.Tolerance),
                                                                           new RawStaplePoint(yBase.Value,
                                                                                              yBase.Tolerance),
                                                                           EStapleOrientationType.Parallel,
                                                                           0));
                    }
                }
            }
        }

        /// <summary>
        /// デバイスステープル情報の中綴じのみを設定する
        /// </summary>
        /// <param name="stapleInfo">デバイスステープル情報</param>
        /// <param name="printerDeviceUtility">プリンタ装置ユーティリティ</param>
        private static void SetStapleMode3Info(PrinterDeviceStapleInfo stapleInfo,
                                               IPrinterDeviceUtility printerDeviceUtility)
        {
            // Center stapling follows the two-staple flow but reads the CenterStaple block. Each
            // position also gets a StapleEdgeLengthRange built from the definition's minimum and
            // maximum edge lengths, passed together with their Specified flags.
            if (!printerDeviceUtility.GetStapleSettings().CenterStapleSpecified)
            {
                // 中綴じの記述がないので何も返さない
                return;
            }
            // The center-staple Formulas table is separate from the two-staple one. A null table
            // leaves the stored quantity values unchanged.
            Formulas formulas = printerDeviceUtility.GetStapleSettings().CenterStaple.Formulas;

            // 中綴じの情報を作成し、ステープルデバイス情報に登録する
            foreach (CenterStapleDefinition stapleDef in printerDeviceUtility.GetStapleSettings().CenterStaple.CenterStapleDefinition)
            {
                // X1.baseを取得
                Quantity x1Base = GetTargetQuantity(stapleDef.Quantity,
                                                    IStapleFormulaProps.PropertyNameStaplePositionX1Base,
                                                    formulas);
                // X2.baseを取得
                Quantity x2Base = GetTargetQuantity(stapleDef.Quantity,
                                                    IStapleFormulaProps.PropertyNameStaplePositionX2Base,
                                                    formulas);

                // Y.baseを取得
                Quantity yBase = GetTargetQuantity(stapleDef.Quantity,
                                                   IStapleFormulaProps.PropertyNameStaplePositionYBase,
                                                   formulas);

                // Named-size branch: one position, or two for Both, each tied to the paper size's
                // namespace and name and to the edge-length range.
                if (!string.IsNullOrEmpty(stapleDef.PaperSize))
                {
                    // 紙種指定したデバイスの場合
                    PaperSize paperSize = printerDeviceUtility.GetPaperSize(stapleDef.PaperSize);

                    // For Both, the ShortEdge entry is added first and the LongEdge entry second,
                    // each with its own StapleEdgeLengthRange built from the same values.
                    if (stapleDef.FeedDirection == SupportedFeedDirection.Both)
                    {
                        // FeedDirectionがBothの場合は同じ紙種指定のステープル情報を
                        // SefとLefで2つ作成するので、何もせずにSefとLef用に
                        // ループさせる
                        EStapleBindingEdge stapleBindingEdge = EStapleBindingEdge.ShortEdge;
                        // Exactly two iterations, with the binding edge switched after the first
                        // call.
                        for (int i = 0; i < 2; i++)
                        {
                            // バインディング設定
                            stapleInfo.AddStaplePosition(EStapleMode.CenterStapleMode,
                                                         EStaplePositionSide.NearSide,
                                                         stapleBindingEdge,
                                                         paperSize.Namespace,
                                                         paperSize.PaperSizeName,
                                                         new StapleEdgeLengthRange(stapleDef.MinStapleEdgeLength,
                                                                                   stapleDef.MinStapleEdgeLengthSpecified,
                                                                                   stapleDef.MaxStapleEdgeLength,
                                                                                   stapleDef.MaxStapleEdgeLengthSpecified),
                                                         new RawStaplePosition(new RawStaplePoint(x1Base.Value,
                                                                                                  x1Base.Tolerance),
                                                                               new RawStaplePoint(x2Base.Value,
                                                                                                  x2Base.Tolerance),
                                                                               new RawStaplePoint(yBase.Value,
                                                                                                  yBase.Tolerance),
                                                                               EStapleOrientationType.Parallel,
                                                                               0));

                            // バインディングエッジの値をLefにする
                            stapleBindingEdge = EStapleBindingEdge.LongEdge;
                        }
                    }
                    else
                    {
                        // FeedDirectionがBothじゃなければ値をそのまま渡す
                        stapleInfo.AddStaplePosition(EStapleMode.CenterStapleMode,
                                                     EStaplePositionSide.NearSide,
                                                     GetBindingEdge(stapleDef.FeedDirection),
                                                     paperSize.Namespace,
                                                     paperSize.PaperSizeName,
                                                     new StapleEdgeLengthRange(stapleDef.MinStapleEdgeLength,
                                                                               stapleDef.MinStapleEdgeLengthSpecified,
                                                                               stapleDef.MaxStapleEdgeLength,
                                                                               stapleDef.MaxStapleEdgeLengthSpecified),
                                                     new RawStaplePosition(new RawStaplePoint(x1Base.Value,
                                                                                              x1Base.Tolerance),
                                                                           new RawStaplePoint(x2Base.Value,
                                                                                              x2Base.Tolerance),
                                                                           new RawStaplePoint(yBase.Value,
                                                                                              yBase.Tolerance),
                                                                           EStapleOrientationType.Parallel,
                                                                           0));
                    }
                }
                else
                {
                    // 紙種指定がない場合は、印刷データと
                    // デバイスのサイズを比較する
                    PaperSizeRange paperSizeRange;
                    // Only a null range id selects the unbounded range; an empty string is
                    // resolved by id like any other value.
                    if (stapleDef.PaperSizeRange == null)
                    {
                        // PaperSizeもPaperSizeRangeも指定がない場合は
                        // 印刷データと紙種を比較する代わりに最大のサイズで比較する
                        paperSizeRange = new PaperSizeRange(){MinWidth = ulong.MinValue,
                                                              MinHeight = ulong.MinValue,
                                                              MaxWidth = ulong.MaxValue,
                                                              MaxHeight = ulong.MaxValue};
                    }
                    else
                    {
                        // The named range bounds are copied into each SheetSizeRange built below.
                        paperSizeRange = printerDeviceUtility.GetPaperSizeRange(stapleDef.PaperSizeRange);
                    }

                    // Range branch: each position carries both a SheetSizeRange and a
                    // StapleEdgeLengthRange, in that argument order.
                    if (stapleDef.FeedDirection == SupportedFeedDirection.Both)
                    {
                        // FeedDirectionがBothの場合は同じ紙種指定のステープル情報を
                        // SefとLefで2つ作成するので、何もせずにSefとLef用に
                        // ループさせる
                        EStapleBindingEdge stapleBindingEdge = EStapleBindingEdge.ShortEdge;
                        // Two passes with identical data, ShortEdge then LongEdge.
                        for (int i = 0; i < 2; i++)
                        {
                            // バインディング設定
                            stapleInfo.AddStaplePosition(EStapleMode.CenterStapleMode,
                                                         EStaplePositionSide.NearSide,
                                                         stapleBindingEdge,
                                                         new SheetSizeRange(paperSizeRange.MinWidth,
                                                                            paperSizeRange.MinHeight,
                                                                            paperSizeRange.MaxWidth,
                                                                            paperSizeRange.MaxHeight),
                                                         new StapleEdgeLengthRange(stapleDef.MinStapleEdgeLength,
                                                                                   stapleDef.MinStapleEdgeLengthSpecified,
                                                                                   stapleDef.MaxStapleEdgeLength,
                                                                                   stapleDef.MaxStapleEdgeLengthSpecified),
                                                         new RawStaplePosition(new RawStaplePoint(x1Base.Value,
                                                                                              x1Base.Tolerance),
                                                                           new RawStaplePoint(x2Base.Value,
                                                                                              x2Base.Tolerance),
                                                                           new RawStaplePoint(yBase.Value,
                                                                                              yBase.Tolerance),
                                                                           EStapleOrientationType.Parallel,
                                                                           0));

                            // バインディングエッジの値をLefにする
                            stapleBindingEdge = EStapleBindingEdge.LongEdge;
                        }
                    }
                    else
                    {
                        // FeedDirectionがBothじゃなければ値をそのまま渡す
                        stapleInfo.AddStaplePosition(EStapleMode.CenterStapleMode,
                                                     EStaplePositionSide.NearSide,
                                                     GetBindingEdge(stapleDef.FeedDirection),
                                                     new SheetSizeRange(paperSizeRange.MinWidth,
                                                                        paperSizeRange.MinHeight,
                                                                        paperSizeRange.MaxWidth,
                                                                        paperSizeRange.MaxHeight),
                                                     new StapleEdgeLengthRange(stapleDef.MinStapleEdgeLength,
                                                                               stapleDef.MinStapleEdgeLengthSpecified,
                                                                               stapleDef.MaxStapleEdgeLength,
                                                                               stapleDef.MaxStapleEdgeLengthSpecified),
                                                     new RawStaplePosition(new RawStaplePoint(x1Base.Value,
                                                                                              x1Base.Tolerance),
                                                                           new RawStaplePoint(x2Base.Value,
                                                                                              x2Base.Tolerance),
                                                                           new RawStaplePoint(yBase.Value,
                                                                                              yBase.Tolerance),
                                                                           EStapleOrientationType.Parallel,
                                                                           0));
                    }
                }
            }
        }

        /// <summary>
        /// 対象となるList<Quantity>から指定された名前の値を取り出す
        /// </summary>
        /// <param name="quantities">List<Quantity></param>
        /// <param name="qname">Quantity名</param>
        /// <param name="formulas">foemula</param>
        private static Quantity GetTargetQuantity(Quantity[] quantities,
                                                  string qname,
                                                  Formulas formulas)
        {
            // This default Quantity is returned when no element matches. It has null Name and
            // Value, Tolerance 0 and ToleranceSpecified false, and callers pass its Value and
            // Tolerance on unchanged.
            Quantity qValue = new Quantity();

            // Every element is checked and this loop never breaks, so when several elements share
            // qname the last one decides the result. quantities must not be null, since it is
            // enumerated directly.
            foreach (Quantity quantity in quantities)
            {
                // Names are compared with the string == operator, which is ordinal and
                // case-sensitive.
                if (quantity.Name == qname)
                {
                    // formulaから値を探し、値が存在したら置き換える
                    bool formulaHit = false;
                    // With formulas supplied, the matched element's Value is treated as a formula
                    // id. For example, an element with Name A, Value f1 and Tolerance 2, plus a
                    // formula with id f1 and value 10, gives a result with Name A, Value 10 and
                    // Tolerance 2. When formulas is non-null, its Formula array is enumerated and
                    // must be non-null as well.
                    if (formulas != null)
                    {
                        foreach (FormulasFormula formula in formulas.Formula)
                        {
                            // The first formula whose id equals the stored value wins.
                            if (quantity.Value == formula.id)
                            {
                                // Quantity is a struct, so this copy can take the formula value
                                // without altering the element stored in the quantities array. The
                                // copy keeps the element's Name, Tolerance and ToleranceSpecified.
                                qValue = new Quantity(quantity);
                                qValue.Value = formula.value;
                                formulaHit = true;
                                // This break ends only the formula search; the outer loop still
                                // visits the remaining quantities.
                                break;
                            }
                        }
                    }
                    // formulaから値を探し、なければそのままの要素を返す
                    if (!formulaHit)
                    {
                        // With no formula match, or with no formulas at all, the element is
                        // returned exactly as stored. A value that names no formula id is kept
                        // literally; for example, Value 10 with no formula whose id is 10 stays
                        // 10.
                        qValue = quantity;
                    }
                }
            }

            // The result is either the default, a copy with a substituted value, or an unmodified
            // element.
            return qValue;
        }

        /// <summary>
        /// ステープル面情報の列挙型を返す。
        /// </summary>
        /// <param name="stapleSide">XmlShema上でのステープル面</param>
        /// <returns>
        /// ステープル面
        /// </returns>
        private static EStaplePositionSide GetStaplePositionSide(StapleSide stapleSide)
        {
            // NearSide is the fallback for any StapleSide value not listed below.
            EStaplePositionSide staplePositionSide = EStaplePositionSide.NearSide;
            switch (stapleSide)
            {
                case StapleSide.NearSide:
                    staplePositionSide = EStaplePositionSide.NearSide;
                    break;
                case StapleSide.FarSide:
                    // The schema's FarSide maps to BackSide in the staple enum; the two names
                    // differ, and the mapping is fixed here.
                    staplePositionSide = EStaplePositionSide.BackSide;
                    break;
            }

            return staplePositionSide;
        }

        /// <summary>
        /// SupportedFeedDirection情報から、バインディングエッジ情報の列挙型を返す。
        /// </summary>
        /// <param name="supportedFeedDirection">印刷用紙送り方向情報</param>
        /// <returns>
        /// バインディングエッジ
        /// </returns>
        private static EStapleBindingEdge GetBindingEdge(SupportedFeedDirection supportedFeedDirection)
        {
            // The cast converts by underlying numeric value, not by name. This overload therefore
            // maps correctly only where SupportedFeedDirection and FeedDirection give LEF and SEF
            // the same numbers. The callers above reach it only for values other than Both.
            return GetBindingEdge((FeedDirection)supportedFeedDirection);
        }

        /// <summary>
        /// Feed情報から、バインディングエッジ情報の列挙型を返す。
        /// </summary>
        /// <param name="feedDirection">印刷用紙送り方向情報</param>
        /// <returns>
        /// バインディングエッジ
        /// </returns>
        private static EStapleBindingEdge GetBindingEdge(FeedDirection feedDirection)
        {
            // ShortEdge is the result for every FeedDirection value other than LEF and SEF.
            EStapleBindingEdge stapleBindingEdge = EStapleBindingEdge.ShortEdge;
            switch (feedDirection)
            {
                case FeedDirection.LEF:
                    // LEF maps to LongEdge, the same edge the Both expansion assigns to its second
                    // entry.
                    stapleBindingEdge = EStapleBindingEdge.LongEdge;
                    break;
                case FeedDirection.SEF:
                    // SEF maps to ShortEdge, matching the first entry of the Both expansion.
                    stapleBindingEdge = EStapleBindingEdge.ShortEdge;
                    break;
            }

            return stapleBindingEdge;
        }

        /// <summary>
        /// ステープル面情報を返す
        /// </summary>
        /// <param name="stapleOrientation">ステープル方向情報</param>
        /// <returns>
        /// ステープル面情報
        /// </returns>
        private static EStapleOrientationType GetStaplePositionType(StapleOrientation stapleOrientation)
        {
            // Diagonal is returned for any StapleOrientation value other than Parallel, including
            // values with no case below. Only mode 1 uses this mapping; modes 2 and center always
            // pass Parallel.
            EStapleOrientationType stapleOrientationType = EStapleOrientationType.Diagonal;
            switch (stapleOrientation)
            {
                case StapleOrientation.Diagonal:
                    stapleOrientationType = EStapleOrientationType.Diagonal;
                    break;
                case StapleOrientation.Parallel:
                    stapleOrientationType = EStapleOrientationType.Parallel;
                    break;
            }

            return stapleOrientationType;
        }
    }
}
