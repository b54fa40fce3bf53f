/*
 * Holds print settings values as plain objects and moves them into, out of and away from an
 * XmlDocument print ticket. PageOutputColorData, JobPIBackCoverData and JobBackCoverData share one
 * pattern: the public RetrieveFrom, ApplyTo and RemoveFrom overloads call private Get, Set and
 * Delete. These create a new handler for the given document on every call and forward to it. Reads
 * go into a fresh temporary object and are copied into the instance only when Get returns true,
 * while writes pass the instance itself. Equality and hash codes are by value over the same
 * fields, and JobOutputModeData only holds a value.
 */
using System;
using System.Xml;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PTHandler;

namespace PrintTicketLib.Device.PrintSettingsData
{
#region PageOutputColorData (from PageColorData.cs)

    /// <summary>
    /// Output color option and device bits per pixel, copied to and from the ticket through
    /// PageOutputColorHandler.
    /// </summary>
    public class PageOutputColorData : IPrintTicketData
    {
        private PrintTicketSchema.PageOutputColorSchema.EPageOutputColorOption pageOutputColor;
        /// <summary>
        /// Stays 0 until it is set or read from a ticket.
        /// </summary>
        private int deviceBitsPerPixel;

        public PageOutputColorSchema.EPageOutputColorOption PageOutputColor
        {
            get { return pageOutputColor; }
            set { pageOutputColor = value; }
        }

        public int DeviceBitsPerPixel
        {
            get { return deviceBitsPerPixel; }
            set { deviceBitsPerPixel = value; }
        }

        public PageOutputColorData()
        {
        }

        //
        // 関数: Equals(object obj)
        //
        // 機能:
        //　引数に設定された値と、本インスタンスの値を比較した結果を返す。
        //
        // 引数:
        //　obj 比較対象
        //　
        // 返り値:
        //　値が等しければtrue
        //
        public override bool Equals(object obj)
        {
            // Comparing exact types means an instance of a derived class never equals a base
            // instance, even when both fields match.
            if (obj == null || obj.GetType() != GetType()) return false;

            return (
            (obj as PageOutputColorData).PageOutputColor == PageOutputColor &&
            (obj as PageOutputColorData).DeviceBitsPerPixel == DeviceBitsPerPixel
            );
        }

        //
        // 関数: GetHashCode()
        //
        // 機能:
        //　GetHashCode() で返すハッシュ値を計算する。
        //
        // 引数:
        //　なし
        //　
        // 返り値:
        // パラメータ値から作成したハッシュ値を返す
        //
        public override int GetHashCode()
        {
            // The hash is built only from the compared values, so objects that Equals reports as
            // equal give equal hashes.
            return PageOutputColor.GetHashCode() ^
                              DeviceBitsPerPixel.GetHashCode();
        }

        /// <summary>
        /// プリントチケットデータから値を読み込む
        /// </summary>
        /// <param name="printTicket">プリントチケットデータ</param>
        /// <returns>成功すればtrue</returns>
        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RetrieveFrom(printTicket, out result);
        }

        /// <summary>
        /// プリントチケットデータから値を読み込む
        /// </summary>
        /// <param name="printTicket">プリントチケットデータ</param>
        /// <param name="result">プリントチケット解釈結果code値</param>
        /// <returns>成功すればtrue</returns>
        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Reading into a temporary keeps this instance unchanged if the handler throws.
            // Because Get as written returns true, both fields are otherwise always overwritten.
            PageOutputColorData temp = new PageOutputColorData();
            result = EPrintTicketResult.Success;
            bool ret = Get(temp, printTicket, out result);
            if (ret == true)
            {
                PageOutputColor = temp.PageOutputColor;
                DeviceBitsPerPixel = temp.DeviceBitsPerPixel;
            }
            return ret;
        }

        /// <summary>
        /// プリントチケットデータに値を設定する
        /// </summary>
        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return ApplyTo(printTicket, out result);
        }

        /// <summary>
        /// プリントチケットデータに値を設定する
        /// </summary>
        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // temp refers to this same object, not a copy, so the handler sees the current field
            // values.
            PageOutputColorData temp = this;
            return Set(temp, printTicket, out result);
        }

        /// <summary>
        /// プリントチケットから値を取り除く
        /// </summary>
        public bool RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RemoveFrom(printTicket, out result);
        }

        /// <summary>
        /// プリントチケットから値を取り除く
        /// </summary>
        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            return Delete(printTicket, out result);
        }

        /// <summary>
        /// The result is always Success and the return value is true. A failure in the handler
        /// reaches the caller only as an exception.
        /// </summary>
        private bool Get(PageOutputColorData arg, XmlDocument printTicket, out EPrintTicketResult result)
        {
            // arg is a local copy of the reference. If the handler assigned a new object to it,
            // RetrieveFrom would not see it; only changes made to the object's fields reach temp.
            CreateHandler(printTicket).Get(ref arg);
            result = EPrintTicketResult.Success;
            return true;
        }

        private bool Set(PageOutputColorData arg, XmlDocument printTicket, out EPrintTicketResult result)
        {
            CreateHandler(printTicket).Set(ref arg);
            result = EPrintTicketResult.Success;
            return true;
        }

        private bool Delete(XmlDocument printTicket, out EPrintTicketResult result)
        {
            CreateHandler(printTicket).Delete();
            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// A new handler is built for each call, so no state about the ticket is kept between
        /// calls.
        /// </summary>
        private IPrintTicketHandler<PageOutputColorData> CreateHandler(XmlDocument printTicket)
        {
            return new PrintTicketHandlers.PageOutputColorHandler(printTicket);
        }
    }
#endregion

#region JobPIBackCoverData (from JobCoverData.cs)

    /// <summary>
    /// Back-cover mode, tray and page count, read and written through JobPIBackCoverPTHandler.
    /// </summary>
    public class JobPIBackCoverData : IPrintTicketData
    {
        /// <summary>
        /// Job PI back cover mode.
        /// </summary>
        public PrintTicketLib.Device.PrintTicketSchema.JobPICoverSchema.EJobPICoverModeOption JobPIBackCoverMode { get; set; }

        /// <summary>
        /// Job PI back cover tray.
        /// </summary>
        public string JobPIBackCoverTray { get; set; }

        /// <summary>
        /// Job PI back cover pages.
        /// </summary>
        public int JobPIBackCoverPages { get; set; }

        /// <summary>
        /// A null JobPIBackCoverTray, as after a read with no tray in the ticket, is compared like
        /// any other value.
        /// </summary>
        public override bool Equals(object obj)
        {
            // string.Equals is ordinal and case-sensitive here, so trays "Tray1" and "tray1" are
            // not equal.
            if (obj != null && obj.GetType() == GetType() &&
                (obj as JobPIBackCoverData).JobPIBackCoverMode.Equals(JobPIBackCoverMode) &&
                (obj as JobPIBackCoverData).JobPIBackCoverPages.Equals(JobPIBackCoverPages) &&
                string.Equals((obj as JobPIBackCoverData).JobPIBackCoverTray, JobPIBackCoverTray))
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Built from the values Equals compares; a null JobPIBackCoverTray adds 0.
            return JobPIBackCoverMode.GetHashCode() ^ JobPIBackCoverPages.GetHashCode()
                ^ (JobPIBackCoverTray == null ? 0 : JobPIBackCoverTray.GetHashCode());
        }
        #region IPrintTicketData Members

        public bool RetrieveFrom(System.Xml.XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RetrieveFrom(printTicket, out result);
        }

        public bool RetrieveFrom(System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
        {
            // JobPIBackCoverPTHandler.Get sets all three values, and pages are at least 1. After
            // reading a ticket with no page value, JobPIBackCoverPages is therefore 1, not 0.
            JobPIBackCoverData temp = new JobPIBackCoverData();

            bool ret = Get(temp, printTicket, out result);
            if (ret == true)
            {
                JobPIBackCoverMode = temp.JobPIBackCoverMode;
                JobPIBackCoverPages = temp.JobPIBackCoverPages;
                JobPIBackCoverTray = temp.JobPIBackCoverTray;
            }


            return ret;
        }

        public bool ApplyTo(System.Xml.XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return ApplyTo(printTicket, out result);
        }

        public bool ApplyTo(System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
        {
            // The handler's Set deletes the existing entries before writing. With a mode other
            // than On, the off option is written whatever the tray holds.
            JobPIBackCoverData temp = this;
            return Set(temp, printTicket, out result);
        }

        public bool RemoveFrom(System.Xml.XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RemoveFrom(printTicket, out result);
        }

        public bool RemoveFrom(System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Removes both the back-cover feature and the page parameter through the handler's
            // Delete.
            return Delete(printTicket, out result);
        }

        #endregion

        #region private methods


        /// <summary>
        /// Same pattern as PageOutputColorData: the result is always Success and the return value
        /// is true.
        /// </summary>
        private bool Get(JobPIBackCoverData arg, XmlDocument printTicket, out EPrintTicketResult result)
        {
            CreateHandler(printTicket).Get(ref arg);
            result = EPrintTicketResult.Success;
            return true;
        }

        private bool Set(JobPIBackCoverData arg, XmlDocument printTicket, out EPrintTicketResult result)
        {
            CreateHandler(printTicket).Set(ref arg);
            result = EPrintTicketResult.Success;
            return true;
        }

        private bool Delete(XmlDocument printTicket, out EPrintTicketResult result)
        {
            CreateHandler(printTicket).Delete();
            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// A JobPIBackCoverPTHandler is created over the given document each time.
        /// </summary>
        private IPrintTicketHandler<JobPIBackCoverData> CreateHandler(XmlDocument printTicket)
        {
            return new JobPIBackCoverPTHandler(printTicket);
        }
        #endregion
    }
#endregion

#region JobOutputModeData (from JobCoverData.cs)

    /// <summary>
    /// Holds only the output mode. It has no base type and no ticket read or write methods.
    /// </summary>
    public class JobOutputModeData
    {
        /// <summary>
        /// Job output mode.
        /// </summary>
        public PrintTicketLib.Device.PrintTicketSchema.JobOutputModeSchema.EJobOutputModeOption JobOutputMode { get; set; }
    }
#endregion

#region JobBackCoverData (from JobCoverData.cs)

    /// <summary>
    /// Back-cover mode and tray, read and written through JobBackCoverPTHandler.
    /// </summary>
    public class JobBackCoverData : IPrintTicketData
    {
        /// <summary>
        /// Job back cover mode.
        /// </summary>
        public PrintTicketLib.Device.PrintTicketSchema.JobCoverSchema.EJobCoverModeOption JobBackCoverMode { get; set; }

        /// <summary>
        /// Job back cover tray.
        /// </summary>
        public string JobBackCoverTray { get; set; }

        public override bool Equals(object obj)
        {
            // The tray comparison treats a null JobBackCoverTray like any other value.
            if (obj != null && obj.GetType() == GetType() &&
                (obj as JobBackCoverData).JobBackCoverMode.Equals(JobBackCoverMode) &&
                string.Equals((obj as JobBackCoverData).JobBackCoverTray, JobBackCoverTray))
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Uses the same fields as Equals, and a null tray adds 0. Ordinal string equality
            // implies equal string hashes, so objects that are equal get equal hash codes.
            return JobBackCoverMode.GetHashCode()
                ^ (JobBackCoverTray == null ? 0 : JobBackCoverTray.GetHashCode());
        }
        #region IPrintTicketData Members

        public bool RetrieveFrom(System.Xml.XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RetrieveFrom(printTicket, out result);
        }

        public bool RetrieveFrom(System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
        {
            JobBackCoverData temp = new JobBackCoverData();

            bool ret;
            // ret takes the value Get returns, and the if tests that value. The fields are copied
            // only when it is true.
            if (ret = Get(temp, printTicket, out result))
            {
                JobBackCoverMode = temp.JobBackCoverMode;
                JobBackCoverTray = temp.JobBackCoverTray;
            }


            return ret;
        }

        public bool ApplyTo(System.Xml.XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return ApplyTo(printTicket, out result);
        }

        public bool ApplyTo(System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
        {
            // temp is this instance itself, not a copy.
            JobBackCoverData temp = this;
            return Set(temp, printTicket, out result);
        }

        public bool RemoveFrom(System.Xml.XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RemoveFrom(printTicket, out result);
        }

        public bool RemoveFrom(System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Removal is delegated to Delete, which creates a handler and calls its Delete.
            return Delete(printTicket, out result);
        }

        #endregion

        #region private methods


        private bool Get(JobBackCoverData arg, XmlDocument printTicket, out EPrintTicketResult result)
        {
            // A change made through arg reaches temp in RetrieveFrom, because both refer to the
            // same object.
            CreateHandler(printTicket).Get(ref arg);
            result = EPrintTicketResult.Success;
            return true;
        }

        private bool Set(JobBackCoverData arg, XmlDocument printTicket, out EPrintTicketResult result)
        {
            CreateHandler(printTicket).Set(ref arg);
            result = EPrintTicketResult.Success;
            return true;
        }

        private bool Delete(XmlDocument printTicket, out EPrintTicketResult result)
        {
            CreateHandler(printTicket).Delete();
            result = EPrintTicketResult.Success;
            return true;
        }

        private IPrintTicketHandler<JobBackCoverData> CreateHandler(XmlDocument printTicket)
        {
            // A new JobBackCoverPTHandler is created for each call.
            return new JobBackCoverPTHandler(printTicket);
        }
        #endregion
    }
#endregion

}
