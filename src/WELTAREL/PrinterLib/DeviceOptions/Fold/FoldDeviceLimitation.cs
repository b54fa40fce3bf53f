/*
 * Holds per-print-mode limits for the fold device and answers whether a sheet's weight and media
 * type are allowed and how many sheets may be used; it also builds Z-fold position lists.
 * FoldDeviceLimitation starts with empty tables, which its setters replace wholesale with tables
 * read from settings. A null or empty weight table accepts every weight, but a non-empty table
 * with no entry for the mode rejects it. ZFoldModeSettings exposes the base class's mode, type and
 * device limitation. It picks a fold position template by the default flag, by a custom size range
 * or by an exact media size, and by paper feed direction. It then evaluates each template's size
 * expression against the sheet's fold length into new FoldPosition objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PrintTicketLib.Device.PrintSettingsData;
using WELTAREL.PreviewDocument.Settings;

namespace WELTAREL.PrinterLib.DeviceOptions.Fold
{
    /// <summary>
    /// 折り機能のデバイス制限情報
    /// </summary>
    public class FoldDeviceLimitation : IFoldDeviceLimitation
    {
        /// <summary>
        /// 原紙用紙枚数
        /// </summary>
        private Dictionary<EPrintMode, FoldDeviceSheetCountLimitation> SheetCountLimitation;

        /// <summary>
        /// 紙厚
        /// </summary>
        private Dictionary<EPrintMode, SheetWeightRange> SheetWeightLimitation;

        /// <summary>
        /// 絵紙用紙タイプ
        /// </summary>
        private Dictionary<EPrintMode, List<PageMediaTypeData>> ProhibitedMediaTypeLimitation;
        #region 初期化
        /// <summary>
        /// 折り機能のデバイス制限情報を初期化する
        /// </summary>
        public FoldDeviceLimitation()
        {
            // Starting with empty tables rather than null means that, before any setter runs,
            // IsValidSheetWeight and IsValidMediaType return true and GetSheetCountLimit returns
            // 0.
            SheetWeightLimitation = new Dictionary<EPrintMode, SheetWeightRange>();
            SheetCountLimitation = new Dictionary<EPrintMode, FoldDeviceSheetCountLimitation>();
            ProhibitedMediaTypeLimitation = new Dictionary<EPrintMode, List<PageMediaTypeData>>();
        }
        #endregion 初期化
        /// <summary>
        /// 設定された用紙の種類が折り機能を使用可能な用紙の厚みであるかを判断する
        /// </summary>
        /// <param name="sheetWeight">用紙の種類</param>
        /// <param name="printMode">片面印刷または両面印刷</param>
        /// <returns>用紙の種類は使用可能の時はtrue、使用不可能の時はfalse</returns>
        public bool IsValidSheetWeight(JobMediaWeightData sheetWeight, EPrintMode printMode)
        {
            // Starts false so that a non-empty table with no entry for printMode rejects the
            // sheet.
            bool isValid = false;
            // The sheet's whole weight range must lie inside the mode's limit, with the bounds
            // included; for example, a limit of 64–300 accepts 80–105 but rejects 52–105 because
            // 52 < 64.
            if (null != this.SheetWeightLimitation && this.SheetWeightLimitation.ContainsKey(printMode) &&
                sheetWeight.WeightRangeMin >= this.SheetWeightLimitation[printMode].Min &&
                sheetWeight.WeightRangeMax <= this.SheetWeightLimitation[printMode].Max)
            {
                isValid = true;
            }
            // 対象機種に未定義の場合は制限なし
            if (null == this.SheetWeightLimitation || this.SheetWeightLimitation.Count == 0)
            {
                // This check runs after the range test, so a null or empty table accepts any
                // weight even though the range test above could not pass for it.
                isValid = true;
            }

            return isValid;
        }

        /// <summary>
        /// 設定された用紙の種類が折り機能を使用可能な用紙の種類であるかを判断する
        /// </summary>
        /// <param name="mediaType">用紙の種類</param>
        /// <param name="printMode">片面印刷または両面印刷</param>
        /// <returns>用紙の種類は使用可能の時はtrue、使用不可能の時はfalse</returns>
        public bool IsValidMediaType(PageMediaTypeData mediaType, EPrintMode printMode)
        {
            // Starts true, so a mode with no entry or with a null list prohibits nothing.
            bool isValid = true;
            if (null != this.ProhibitedMediaTypeLimitation && 
                this.ProhibitedMediaTypeLimitation.ContainsKey(printMode) &&
                null != this.ProhibitedMediaTypeLimitation[printMode])
            {
                foreach (PageMediaTypeData pmt in this.ProhibitedMediaTypeLimitation[printMode])
                {
                    // && binds tighter than ||, so there are two cases. An entry with an empty
                    // type name prohibits any pre-punched media when the entry itself is
                    // pre-punched. An entry with a type name prohibits only media equal to it.
                    if (string.IsNullOrEmpty(pmt.PageMediaType) && 
                        pmt.IsPrePunched() && mediaType.IsPrePunched() ||
                        !string.IsNullOrEmpty(pmt.PageMediaType) && pmt.Equals(mediaType))
                    {
                        isValid = false;
                        // The first matching entry decides the result; the entries after it are
                        // not checked.
                        break;
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// 用紙の種類に対する最大用紙枚数を取得する
        /// </summary>
        /// <param name="mediaType">用紙の種類</param>
        /// <param name="printMode">片面印刷または両面印刷</param>
        /// <returns>デバイスの制限枚数</returns>
        public ulong GetSheetCountLimit(PageMediaTypeData mediaType, EPrintMode printMode)
        {
            // Stays 0 when the table is null, lacks printMode or holds null for it; otherwise the
            // per-mode object picks the limit for mediaType.
            ulong limit = 0;

            if (null != this.SheetCountLimitation && 
                this.SheetCountLimitation.ContainsKey(printMode) && 
                null != this.SheetCountLimitation[printMode])
            {
                limit = this.SheetCountLimitation[printMode].GetSheetCountLimit(mediaType);
            }

            return limit;
        }

        /// <summary>
        /// 設定ファイルから読み込んだ値を保存する
        /// </summary>
        /// <param name="sheetWeightLimitation">万工紙の厚みの情報</param>
        public void SetSheetWeightLimitation(Dictionary<EPrintMode, SheetWeightRange> sheetWeightLimitation)
        {
            // Stores the caller's reference as is; passing null or an empty table lifts the weight
            // restriction for every mode.
            this.SheetWeightLimitation = sheetWeightLimitation;
        }

        /// <summary>
        /// 設定ファイルから読み込んだ値を保存する
        /// </summary>
        /// <param name="sheetCountLimitation">原紙用紙枚数の情報</param>
        public void SetSheetCountLimitation(Dictionary<EPrintMode, FoldDeviceSheetCountLimitation> sheetCountLimitation)
        {
            // Null, or a table without the mode, makes GetSheetCountLimit return 0 for that mode.
            this.SheetCountLimitation = sheetCountLimitation;
        }

        /// <summary>
        /// 設定ファイルから読み込んだ値を保存する
        /// </summary>
        /// <param name="prohibitedMediaTypeList">絵紙用紙タイプリスト</param>
        public void SetProhibitedMediaTypeLimitation(Dictionary<EPrintMode, List<PageMediaTypeData>> 
                                                      prohibitedMediaTypeList)
        {
            // Null, or a table without the mode, makes IsValidMediaType accept every media type
            // for that mode.
            this.ProhibitedMediaTypeLimitation = prohibitedMediaTypeList;
        }
    }

    /// <summary>
    /// Z折りモードの設定情報
    /// </summary>
    public class ZFoldModeSettings : FoldModeSettings, IFoldModeSettings
    {
        #region コンストラクタ
        /// <summary>
        /// Z折りモードの設定情報を初期化する
        /// </summary>
        /// <param name="foldMode">折りモード</param>
        public ZFoldModeSettings(EFoldMode foldMode) : base(foldMode)
        {
        }
        #endregion コンストラクタ

        #region プロパティ
        /// <summary>
        /// 折りモードを表す列挙値を取得する
        /// </summary>
        public EFoldMode FoldMode
        {
            // Forwards the base class's FoldMode2; FoldModeType and FoldDeviceLimitation below
            // forward FoldModeType2 and DeviceLimitation the same way.
            get { return FoldMode2; }
        }

        /// <summary>
        /// 折りモードのタイプを表す列挙値を取得する
        /// </summary>
        public EFoldModeType FoldModeType
        {
            get { return FoldModeType2; }
        }

        /// <summary>
        /// 折り機能のデバイス制限情報にアクセスするインタフェースを取得する
        /// </summary>
        public IFoldDeviceLimitation FoldDeviceLimitation
        {
            get { return DeviceLimitation; }
        }
        #endregion プロパティ

        #region メソッド
        /// <summary>
        /// 指定した用紙、用紙フィード方向での折り設定項目のリストを返す
        /// </summary>
        /// <param name="mediaSize">対象の用紙</param>
        /// <param name="paperFeedDirection">対象の用紙のフィード方向</param>
        /// <param name="isDefault">Default折り位置か否か</param>
        /// <returns>指定した用紙、用紙フィード方向での折り設定項目のリスト</returns>
        public List<FoldPosition> GetFoldSettings(MediaSizeSetting mediaSize, EPaperFeedDirection paperFeedDirection, bool isDefault)
        {
            // The default flag skips size matching and uses the template for the feed direction
            // from DefaultFoldSettings.
            if (isDefault)
            {
                return DefaultFoldModeSettings(mediaSize, DefaultFoldSettings[paperFeedDirection]);
            }
            else
            {
                // Custom sizes are matched by width and height ranges; named sizes are matched by
                // equality with a listed MediaSizeSetting.
                if (mediaSize.MediaSizeName == WELTAREL.PreviewDocument.Settings.MediaSizeTable.Instance.CustomMediaSize)
                {
                    foreach (KeyValuePair<SheetSizeRange, Dictionary<EPaperFeedDirection, List<FoldPosition>>> entry in SheetSizeRangeFolds)
                    {
                        // The first range that contains the size and also has a template for this
                        // feed direction wins; a containing range without that direction does not
                        // stop the search.
                        if (entry.Key.IsWithinRange(mediaSize.MediaSizeWidthInMicrons, mediaSize.MediaSizeHeightInMicrons))
                        {
                            Dictionary<EPaperFeedDirection, List<FoldPosition>> foldPositionOfSPFeed = null;
                            foldPositionOfSPFeed = entry.Value;
                            if (foldPositionOfSPFeed.ContainsKey(paperFeedDirection))
                            {
                                return DefaultFoldModeSettings(mediaSize, foldPositionOfSPFeed[paperFeedDirection]);
                            }
                        }
                    }
                }
                else
                {
                    foreach (KeyValuePair<MediaSizeSetting, Dictionary<EPaperFeedDirection, List<FoldPosition>>> entry in MediaSizeFolds)
                    {
                        if (mediaSize.Equals(entry.Key))
                        {
                            Dictionary<EPaperFeedDirection, List<FoldPosition>> foldPositionOfSPFeed = null;
                            foldPositionOfSPFeed = entry.Value;
                            if (foldPositionOfSPFeed.ContainsKey(paperFeedDirection))
                            {
                                return DefaultFoldModeSettings(mediaSize, foldPositionOfSPFeed[paperFeedDirection]);
                            }
                        }
                    }
                }
            }

            // Null means no template matched the size and feed direction, so the caller gets no
            // list rather than an empty one.
            return null;
        }

        /// <summary>
        /// 指定した用紙、用紙フィード方向での折り設定項目のリストを返す
        /// </summary>
        /// <param name="mediaSize">対象の用紙</param>
        /// <param name="fposlist">対象用紙の折位置リスト</param>
        /// <returns>指定した用紙、用紙フィード方向での折り設定項目のリスト</returns>
        private List<FoldPosition> DefaultFoldModeSettings(MediaSizeSetting mediaSize, List<FoldPosition> fposlist)
        {
            // The template list is only read; results go into new FoldPosition objects, so the
            // shared templates keep their expressions unchanged.
            List<FoldPosition> fpList = fposlist;
            WELTAREL.PrinterLib.Utilities.ExpressionEvaluatorLite eval = new WELTAREL.PrinterLib.Utilities.ExpressionEvaluatorLite();
            double foldLength = 0;
            // The fold runs along the width for landscape media and along the height otherwise;
            // for example, landscape media with an effective width of 420000 gives a fold length
            // of 420000.
            if (mediaSize.MediaOrientation == OrientationEnum.Landscape)
            {
                foldLength = mediaSize.EffectiveMediaSizeWidthInMicrons;
            }
            else
            {
                foldLength = mediaSize.EffectiveMediaSizeHeightInMicrons;
            }
            // The four delegates supply the helper's values: the fold length, then the evaluated
            // sizes of the first three template entries. They capture eval and fpList, so
            // fpList[0] to fpList[2] are indexed only when the helper invokes that delegate.
            FoldFinisherOptionExpressionHelper helper = new FoldFinisherOptionExpressionHelper(
                                                                ((object param)=>
                                                                { return foldLength; }),
                                                                ((object param) =>
                                                                { return eval.Execute(fpList[0].FoldSizeExpression); }),
                                                                ((object param) =>
                                                                { return eval.Execute(fpList[1].FoldSizeExpression); }),
                                                                ((object param) =>
                                                                { return eval.Execute(fpList[2].FoldSizeExpression); }));
            // Assigned only after the helper exists because the helper's delegates call eval
            // itself; from here on an expression can refer to the fold length and to other
            // entries' sizes.
            eval.VariableLookup = helper.VariableLookup;

            List<FoldPosition> foldList = new List<FoldPosition>();
            foreach (FoldPosition fp in fpList)
            {
                FoldPosition foldPosition = new FoldPosition();
                foldPosition.AlignmentErrorMargin = fp.AlignmentErrorMargin;
                foldPosition.SizeErrorMargin = fp.SizeErrorMargin;
                // The delegates call eval.Execute on every invocation, so a size that another
                // expression refers to is evaluated again rather than taken from foldList.
                foldPosition.FoldSize = eval.Execute(fp.FoldSizeExpression);
                foldList.Add(foldPosition);
            }
            return foldList;
        }
        #endregion メソッド
    }
}
