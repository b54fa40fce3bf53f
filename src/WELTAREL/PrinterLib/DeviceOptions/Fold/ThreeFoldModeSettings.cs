/*
 * Turns configured three-fold positions into concrete fold sizes for one sheet, for a settings
 * object whose mode is fixed by the constructor. GetFoldSettings picks a position list from one of
 * three tables held by the base class: the default table by feed direction, the range table for
 * custom sizes, or the named-size table otherwise. DefaultFoldModeSettings then evaluates each
 * position's size expression into a new FoldPosition. An expression can read the fold length taken
 * from the sheet's orientation. The fold variables always read as zero here.
 */
using System;
using System.Collections.Generic;

using WELTAREL.PreviewDocument.Settings;

namespace WELTAREL.PrinterLib.DeviceOptions.Fold
{
    /// <summary>
    /// 三つ折りモードの設定情報
    /// </summary>
    public class ThreeFoldModeSettings : FoldModeSettings, IFoldModeSettings
    {
        #region コンストラクタ
        /// <summary>
        /// 三つ折りモードの設定情報を初期化する
        /// </summary>
        public ThreeFoldModeSettings() : base(EFoldMode.ThreeFoldIn)
        {
        }
        #endregion コンストラクタ

        #region プロパティ
        /// <summary>
        /// 折りモードを表す列挙値を取得する
        /// </summary>
        public EFoldMode FoldMode
        {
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
            if (isDefault)
            {
                // Throws KeyNotFoundException when the default table has no entry for the feed
                // direction.
                return DefaultFoldModeSettings(mediaSize, DefaultFoldSettings[paperFeedDirection]);
            }
            else
            {
                // Custom sizes are matched by range, named sizes by equality. The first matching
                // entry that has the feed direction is used.
                if (mediaSize.MediaSizeName == WELTAREL.PreviewDocument.Settings.MediaSizeTable.Instance.CustomMediaSize)
                {
                    foreach (KeyValuePair<SheetSizeRange, Dictionary<EPaperFeedDirection, List<FoldPosition>>> entry in SheetSizeRangeFolds)
                    {
                        // The range test uses the nominal width and height. The fold length
                        // computed later uses the effective dimensions instead.
                        if (entry.Key.IsWithinRange(mediaSize.MediaSizeWidthInMicrons, mediaSize.MediaSizeHeightInMicrons))
                        {
                            Dictionary<EPaperFeedDirection, List<FoldPosition>> foldPositionOfSPFeed = null;
                            foldPositionOfSPFeed = entry.Value;
                            // A size that matches but lacks this feed direction does not end the
                            // search. Later entries in the table are still tried.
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
                        // Matching relies on MediaSizeSetting.Equals. If several entries compare
                        // equal, the earliest one that has the feed direction is used.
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

            // Null when no size or feed-direction entry matched.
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
            WELTAREL.PrinterLib.Utilities.ExpressionEvaluatorLite eval = new WELTAREL.PrinterLib.Utilities.ExpressionEvaluatorLite();
            // The lambda below captures this variable. It must hold its final value before any
            // expression is evaluated.
            double foldLength = 0;
            if (mediaSize.MediaOrientation == OrientationEnum.Landscape)
            {
                // Landscape folds along the width, otherwise along the height.
                foldLength = mediaSize.EffectiveMediaSizeWidthInMicrons;
            }
            else
            {
                foldLength = mediaSize.EffectiveMediaSizeHeightInMicrons;
            }
            // 折位置変数"C1"～"C3"は定義されていないため常に0を返す
            FoldFinisherOptionExpressionHelper helper = new FoldFinisherOptionExpressionHelper(
                                                                ((object param) =>
                                                                { return foldLength; }),
                                                                ((object param) =>
                                                                { return 0; }),
                                                                ((object param) =>
                                                                { return 0; }),
                                                                ((object param) =>
                                                                { return 0; }));
            // The lookup must be attached before the loop. Without it, the expressions could not
            // resolve the fold length or the fold variables.
            eval.VariableLookup = helper.VariableLookup;

            List<FoldPosition> foldList = new List<FoldPosition>();
            // The configured list is read directly. An empty list gives an empty result, not null,
            // so callers can tell no positions apart from no match.
            foreach (FoldPosition fp in fposlist)
            {
                // A new position is built for each entry, so the table's expressions stay
                // unevaluated for later calls with other sheet sizes.
                FoldPosition foldPosition = new FoldPosition();
                foldPosition.AlignmentErrorMargin = fp.AlignmentErrorMargin;
                foldPosition.SizeErrorMargin = fp.SizeErrorMargin;
                // An expression that refers to another fold's size gets 0 for it. Only the fold
                // length yields a nonzero variable value.
                foldPosition.FoldSize = eval.Execute(fp.FoldSizeExpression);
                foldList.Add(foldPosition);
            }
            // Each call returns a fresh list, so callers may change it without touching the
            // configured tables.
            return foldList;
        }
        #endregion メソッド
    }
}
