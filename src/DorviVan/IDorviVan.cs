/*
 * Declares the contract for checking one page's XPS data against warning settings and returning a
 * single combined result. A caller passes in the print ticket streams, the fixed page stream, a
 * part iterator and reader, the warning and driver settings, a thumbnail stream and a logical-page
 * flag. Settings and results come in three matched pairs: blank page, small character and outside
 * print. Each result reports one of three enum states.
 */
using System;
using System.IO;
using XpsRasterizer;

namespace DorviVan
{
    public interface IDorviVan
    {
        /// <summary>
        /// The returned result bundles one sub-result per warning kind, mirroring the three setting
        /// groups that IWarningSetting exposes.
        /// </summary>
        IWarningResult DorviVan(Stream FixedDocSeqPTStream, Stream FixedDocPTStream, Stream FixedPageStream, IXpsPartIterator FixedPageParts, IXpsPartReader PartReader, IWarningSetting warningsetting, IDriverSetting driversetting, Stream ThumbnailStream, bool LogicalPage);
    }

    /// <summary>
    /// 白紙挿入アドバイスの設定インターフェイスです。
    /// </summary>
    public interface IBlankAdviceSetting
    {
        Boolean BlankPage { get; }
        /// <summary>
        /// BlankRate is an int while the result's dbBlankRate is a double, so a reported rate can
        /// carry a fraction that the setting cannot.
        /// </summary>
        int BlankRate { get; }
    }

    /// <summary>
    /// 白紙挿入アドバイスの出力インターフェイスです。
    /// </summary>
    public interface IBlankAdviceResult
    {
        BlankResultEnum iBlankResult { get; }
        double dbBlankRate { get; }
    }

    /// <summary>
    /// 小文字警告の設定インターフェイスです。
    /// </summary>
    public interface ISmallCharPrintAdviceSetting
    {
        Boolean SmallChar { get; }
        /// <summary>
        /// CharSize is unsigned, so a negative size cannot be expressed here.
        /// </summary>
        uint CharSize { get; }
    }

    /// <summary>
    /// 小文字警告の処理結果インターフェイスです。
    /// </summary>
    public interface ISmallCharPrintAdviceResult
    {
        SmallResultEnum iSmallResult { get; }
        /// <summary>
        /// Unlike every other result member in this file, iFontSize has a setter, so it can be
        /// written after the result object is handed out.
        /// </summary>
        int iFontSize { get; set; }
    }

    /// <summary>
    /// 折り返し警告の設定インターフェイスです。
    /// </summary>
    public interface IOutsidePrintAdviceSetting
    {
        Boolean OutsidePrint { get; }
    }

    /// <summary>
    /// 折り返し警告の処理結果インターフェイスです。
    /// </summary>
    public interface IOutsidePrintAdviceResult
    {
        OutsideResultEnum iOutsideResult { get; }
    }

    /// <summary>
    /// 警告の設定インターフェイスです。
    /// </summary>
    public interface IWarningSetting
    {
        IBlankAdviceSetting BlankAdviceSetting { get; }
        IOutsidePrintAdviceSetting OutsidePrintAdviceSetting { get; }
        ISmallCharPrintAdviceSetting SmallCharPrintAdviceSetting { get; }
    }

    /// <summary>
    /// 警告の処理結果インターフェイスです。
    /// </summary>
    public interface IWarningResult
    {
        IBlankAdviceResult BlankAdviceResult { get; }
        IOutsidePrintAdviceResult OutsidePrintAdviceResult { get; }
        ISmallCharPrintAdviceResult SmallCharPrintAdviceResult { get; }
    }

    /// <summary>
    /// 白紙挿入アドバイスの結果です。
    /// </summary>
    public enum BlankResultEnum
    { 
        /// <summary>
        /// Each result enum lists its negative state first, giving it the underlying value zero,
        /// which is also the value of a default-initialised field.
        /// </summary>
        DRADANIX_BLANKPAGE_NOT,
        DRADANIX_BLANKPAGE,
        DRADANIX_BLANKPAGE_OTHER
    }

    /// <summary>
    /// 小文字警告の結果です。
    /// </summary>
    public enum SmallResultEnum
    {
        DRADANIX_SMALLCHAR_NOT,
        DRADANIX_SMALLCHAR,
        DRADANIX_SMALLCHAR_OTHER
    }

    /// <summary>
    /// 折り返し警告の結果です。
    /// </summary>
    public enum OutsideResultEnum
    {
        DRADANIX_OUTSIDE_NOT,
        DRADANIX_OUTSIDE,
        DRADANIX_OUTSIDE_OTHER
    }

}
