/*
 * Collects device warnings raised during device simulation and notifies subscribers through
 * WarningAdded each time one is added. Adding takes a lock on a private object, and the event is
 * raised after the lock is released. DoesWarningExist compares warnings by reason, result and
 * error summary, not by reference.
 */
using System;
using System.Collections.Generic;
using WELTAREL.DeviceSimulation;
using WELTAREL.DeviceSimulation.Pipeline;
using System.Runtime.CompilerServices;

namespace WELTAREL.PrintPreviewApp.Warnings
{
    /// <summary>
    /// デバイスシミュレーションから発生したデバイスワーニングを保持するクラスです。
    /// </summary>
    public class DeviceWarningList : IPrinterDevicePipelineWarnings
    {
        /// <summary>
        /// デバイスワーニング追加時のイベント
        /// </summary>
        public event EventHandler<DeviceWarningAddedEventArgs> WarningAdded;

        private Object _thisLock = new Object();

        /// <summary>
        /// デバイスワーニングリストを取得します。
        /// </summary>
        public IList<IDeviceWarning> DeviceWarningsCollection
        {
            get
            {
                // A read-only wrapper over the live list: it shows later additions but cannot be
                // used to change the list.
                return _deviceWarningsCollection.AsReadOnly();
            }
        }

        /// <summary>
        /// デバイスワーニングリスト。
        /// </summary>
        List<IDeviceWarning> _deviceWarningsCollection;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public DeviceWarningList()
        {
            _deviceWarningsCollection = new List<IDeviceWarning>();
        }

        /// <summary>
        /// デバイスワーニングを追加します。
        /// </summary>
        /// <param name="warning">デバイスワーニング</param>
        /// <returns>成功(true)、失敗(false)</returns>
        public bool Add(IDeviceWarning warning)
        {
            lock (_thisLock)
            {
                _deviceWarningsCollection.Add(warning);
            }

            // Raised outside the lock, so handlers run without holding it.
            OnWarningAdded(new DeviceWarningAddedEventArgs(warning));

            // Always returns true; null or repeated warnings are added without any check.
            return true;
        }

        private void OnWarningAdded(DeviceWarningAddedEventArgs e)
        {
            // With no subscribers the event field is null, and nothing is raised.
            if (WarningAdded != null)
            {
                WarningAdded(this, e);
            }
        }

        /// <summary>
        /// デバイスワーニングが存在するか否かを調べます
        /// </summary>
        /// <param name="warning">デバイスワーニング</param>
        /// <returns>存在する(true)、存在しない(false)</returns>
        public bool DoesWarningExist(IDeviceWarning warning)
        {
            bool retVal = false;
            // Find stops at the first element for which the lambda returns true, which leaves
            // retVal true. If no element matches, the last comparison leaves it false, and an
            // empty list never runs the lambda, so false is returned.
            _deviceWarningsCollection.Find(_warn=>
            {
                if (_warn.Reason == warning.Reason &&
                    _warn.Result == warning.Result &&
                    _warn.ErrorSummary == warning.ErrorSummary)
                {
                    return retVal = true;
                }
                return retVal = false;
            });
            return retVal;
        }
    }
}
