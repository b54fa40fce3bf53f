/*
 * Holds the job image shift settings, an option plus front and back offset pairs, and copies them
 * to and from a print ticket XML document. ImageShiftInfo is a plain offset pair with value
 * equality. JobImageShiftData exposes the option and the two pairs and derives IsEnabled and
 * IsPrinter from the option. RetrieveFrom, ApplyTo and RemoveFrom each create a new
 * JobImageShiftHandler bound to the given document and call its Get, Set or Delete, and in this
 * code each of them reports success. Reading goes through a temporary object, so this instance
 * changes only when the read reports success.
 */
using PrintTicketLib.Device.PrintTicketSchema;

using System.Xml;



namespace PrintTicketLib.Device.PrintSettingsData
{
    /// <summary>
    /// ƪ̃Xbv̐ݒ\
    /// </summary>
    public class ImageShiftInfo
    {
        /// <summary>
        /// p
        /// </summary>
        public int HorizontalOffset;

        /// <summary>
        /// c
        /// </summary>
        public int VerticalOffset;

        /// <summary>
        /// IuWFNg̓avȒl̔r
        /// </summary>
        /// <param name="obj">IuWFNg</param>
        /// <returns>̏̏ꍇ^A܂false</returns>
        public override bool Equals(object obj)
        {
            // The runtime types must match exactly, so an instance of a derived class never equals
            // a base ImageShiftInfo, even with the same offsets.
            return ((null != obj) &&
                    (obj.GetType() == this.GetType()) &&
                    ((obj as ImageShiftInfo).HorizontalOffset.Equals(this.HorizontalOffset)) &&
                    ((obj as ImageShiftInfo).VerticalOffset.Equals(this.VerticalOffset)));
        }

        /// <summary>
        /// n bV
        /// </summary>
        public override int GetHashCode()
        {
            // The hash is built from the offsets only, so infos that are Equal hash alike.
            return HorizontalOffset.GetHashCode()
                    ^ VerticalOffset.GetHashCode();
        }
    }

    /// <summary>
    /// Ɨpf[^
    /// [v`P[g
    /// </summary>
    public class JobImageShiftData : IPrintTicketData
    {
        /// <summary>
        /// Ɨpv`P[g̗LŗL
        /// [v`P[g̖{Ԃ͕{N煉NfataStore@\Ɋւ
        /// </summary>
        private PrintTicketLib.Device.PrintTicketSchema.JobImageShiftSchema.EJobImageShiftOption JOBIMAGESHIFTOPTION;

        /// <summary>
        /// 
        /// [v`P[g̗LŗL{vpeBȊ̃t
        /// @\̐Ȃǂ󂯂
        /// </summary>
        public PrintTicketLib.Device.PrintTicketSchema.JobImageShiftSchema.EJobImageShiftOption JobImageShift
        {
            get
            {
                return JOBIMAGESHIFTOPTION;
            }
            set
            {
                JOBIMAGESHIFTOPTION = value;
            }
        }

        /// <summary>
        /// v[g`P[g̗L㎎p\
        /// </summary>
        public bool IsEnabled
        {
            // Any option other than EJobImageShiftOptionMin counts as enabled; the handler uses
            // this same test to decide whether offsets are read and written.
            get { return !(JOBIMAGESHIFTOPTION == PrintTicketLib.Device.PrintTicketSchema.JobImageShiftSchema.EJobImageShiftOption.EJobImageShiftOptionMin); }
        }

        /// <summary>
        /// [v[v[v`P[g̗Lf[^Lȏꍇ^Ԃ
        /// </summary>
        public bool IsPrinter
        {
            // True only for the Engine and Controller options; every other option, including
            // EJobImageShiftOptionMin, gives false.
            get { return ((JOBIMAGESHIFTOPTION == PrintTicketLib.Device.PrintTicketSchema.JobImageShiftSchema.EJobImageShiftOption.Engine) || (JOBIMAGESHIFTOPTION == PrintTicketLib.Device.PrintTicketSchema.JobImageShiftSchema.EJobImageShiftOption.Controller)); }
        }

        /// <summary>
        /// [v`P[g̗Ldrׁ[^LȏꍇtBuURC[^c[UẂ^Ԃ
        /// </summary>
        public bool IsDriver
        {
            // Constant false, whatever the option holds.
            get { return false ; }
        }

        #region Propeties
        /// <summary>
        /// v`P[gƗ߂pi[^i[̂Ɏg
        /// </summary>
        private ImageShiftInfo frontImageShift;

        /// <summary>
        /// v`P[gƗ߂pi[^i[̂ԂɎg
        /// </summary>
        private ImageShiftInfo backImageShift;

        /// <summary>
        /// 
        /// [v`P[g̗LŗL{vpeBȊ̃t
        /// @\̐Ȃǂ󂯂
        /// v`P[ǧ`
        /// </summary>
        public ImageShiftInfo Front
        {
            get
            {
                return frontImageShift;
            }
            set
            {
                frontImageShift = value;
            }
        }

        /// <summary>
        /// 
        /// [v`P[g̗LŗL{vpeBȊ̃t
        /// @\̐Ȃǂ󂯂
        /// v`P[g̗
        /// </summary>
        public ImageShiftInfo Back
        {
            get
            {
                return backImageShift;
            }
            set
            {
                backImageShift = value;
            }
        }
        #endregion

        #region Interface Implement
        /// <summary>
        /// IuWFNg̓avȒl̔r
        /// </summary>
        /// <param name="obj">IuWFNg</param>
        /// <returns>̏̏ꍇ^A܂false</returns>
        public override bool Equals(object obj)
        {
            // object.Equals treats two null sides as equal and a single null side as unequal, and
            // otherwise calls ImageShiftInfo.Equals, so offsets are compared by value.
            return ((null != obj) &&
                    (obj.GetType() == this.GetType()) &&
                    ((obj as JobImageShiftData).JobImageShift.Equals(this.JobImageShift)) &&
                    (object.Equals((obj as JobImageShiftData).Front, this.Front)) &&
                    (object.Equals((obj as JobImageShiftData).Back, this.Back)));
        }

        /// <summary>
        /// n bV
        /// </summary>
        public override int GetHashCode()
        {
            // Null sides add 0 to the hash. Only the compared values feed the hash, so equal
            // objects share a hash.
            return JobImageShift.GetHashCode()
                    ^ (Front != null ? Front.GetHashCode() : 0)
                    ^ (Back != null ? Back.GetHashCode() : 0);
        }

        /// <summary>
        /// v`P[gɌݒۑ
        /// </summary>
        /// <param name="printTicket">v`P[g</param>
        /// <returns>true:,false:sv</returns>
        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RetrieveFrom(printTicket, out result);
        }

        /// <summary>
        /// v`P[gɌݒۑ
        /// </summary>
        /// <param name="printTicket">v`P[g</param>
        /// <param name="result">v`P[װ</param>
        /// <returns>true:,false:sv</returns>
        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // The read goes into a fresh object whose Front and Back start null; the handler sets
            // them only when the option is not EJobImageShiftOptionMin, so after reading such a
            // ticket this object's Front and Back become null.
            JobImageShiftData data = new JobImageShiftData();
            result = EPrintTicketResult.Success;
            bool operationResult = ExecuteRetrieveFrom(data, printTicket, out result);
            if (operationResult == true)
            {
                // All three values are copied together, which replaces any offsets this object
                // held before.
                this.JobImageShift = data.JobImageShift;
                this.Front = data.Front;
                this.Back = data.Back;
            }
            return operationResult;
        }

        /// <summary>
        /// v`P[gݒԖ傷
        /// </summary>
        /// <param name="printTicket">v`P[g</param>
        /// <returns>true:,false:sv</returns>
        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return ApplyTo(printTicket, out result);
        }

        /// <summary>
        /// v`P[gݒԖ傷
        /// </summary>
        /// <param name="printTicket">v`P[g</param>
        /// <param name="result">v`P[װ</param>
        /// <returns>true:,false:sv</returns>
        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // The handler writes from this very object, so Set sees the current option, Front and
            // Back.
            JobImageShiftData data = this;
            return ExecuteApplyTo(data, printTicket, out result);
        }

        /// <summary>
        /// v`P[g폜
        /// </summary>
        /// <param name="printTicket">v`P[g</param>
        /// <returns>true:,false:sv</returns>
        public bool RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RemoveFrom(printTicket, out result);
        }

        /// <summary>
        /// v`P[g폜
        /// </summary>
        /// <param name="printTicket">v`P[g</param>
        /// <param name="result">v`P[װ</param>
        /// <returns>true:,false:sv</returns>
        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            return ExecuteRemoveFrom(printTicket, out result);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Ɨpf[^̎擾s
        /// </summary>
        private bool ExecuteRetrieveFrom(JobImageShiftData jobImageShiftData, XmlDocument printTicket, out EPrintTicketResult result)
        {
            IPrintTicketHandler<JobImageShiftData> ptHandler = JobImageShiftDataHandler(printTicket);
            ptHandler.Get(ref jobImageShiftData);

            // Success and true are reported once Get returns; an exception from the handler is not
            // caught here and reaches the caller.
            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// v`P[gݒԖ傷
        /// </summary>
        /// <param name="printTicket">v`P[g</param>
        private bool ExecuteApplyTo(JobImageShiftData jobImageShiftData, XmlDocument printTicket, out EPrintTicketResult result)
        {
            IPrintTicketHandler<JobImageShiftData> ptHandler = JobImageShiftDataHandler(printTicket);
            ptHandler.Set(ref jobImageShiftData);

            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// v`P[g폜
        /// </summary>
        /// <param name="printTicket">v`P[g</param>
        private bool ExecuteRemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            IPrintTicketHandler<JobImageShiftData> ptHandler = JobImageShiftDataHandler(printTicket);
            ptHandler.Delete();

            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// v`P[gdlerꍇ̏
        /// </summary>
        /// <param name="printTicket">v`P[g</param>
        private IPrintTicketHandler<JobImageShiftData> JobImageShiftDataHandler(XmlDocument printTicket)
        {
            // Each call builds a new handler on the given document, so the three operations can
            // work on different tickets and share no handler state.
            return new PrintTicketHandlers.JobImageShiftHandler(printTicket);
        }
        #endregion
    }
}
