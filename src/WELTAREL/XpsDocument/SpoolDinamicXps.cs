/*
 * Event data for the XPS data generator. One type carries the delegate that opens readers on the
 * spool data being built. The other tells cancel handlers whether an error dialog was already
 * shown.
 */
using System;

using WELTAREL.XpsDocument;

namespace WELTAREL.XpsDocument
{
    /// <summary>
    /// XpsDataMerger raises this before any source is copied, so handlers can keep the delegate and
    /// read the spool later.
    /// </summary>
    public class XpsDataGeneratorInitializeEventArgs : EventArgs
    {
        /// <summary>
        /// Xpsデータ追加先のスプールXpsデータを操作するためのデリゲート
        /// </summary>
        private GetXpsPackageReaderDelegate getSpoolXpsReaderDelegate;
        /// <summary>
        /// Xpsデータ追加先のスプールXpsデータを操作するためのデリゲート
        /// </summary>
        public GetXpsPackageReaderDelegate GetSpoolXpsReaderDelegate { get { return this.getSpoolXpsReaderDelegate; } }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="getSpoolXpsReader">Xpsデータ追加先のスプールXpsデータを操作するためのデリゲート</param>
        public XpsDataGeneratorInitializeEventArgs(GetXpsPackageReaderDelegate getSpoolXpsReader)
        {
            this.getSpoolXpsReaderDelegate = getSpoolXpsReader;
        }
    }

    /// <summary>
    /// XpsDataMerger passes false here when a merge ends without completing.
    /// </summary>
    public class XpsDataGeneratorCancelledEventArgs : EventArgs
    {
        /// <summary>
        /// Error dialogが表示されたらtrue
        /// </summary>
        public bool ErrorMessageDisplayed = false;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="errorMessageDisplayed">Error dialogが表示されたらtrue</param>
        public XpsDataGeneratorCancelledEventArgs(bool errorMessageDisplayed)
        {
            this.ErrorMessageDisplayed = errorMessageDisplayed;
        }
    }
}
