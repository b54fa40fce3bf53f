/*
 * Holds the bind shift settings as plain properties: on/off option, mode, unit, front and back
 * lengths, and same-length mode. Read-only flags derive from these by comparing each property with
 * one enum member. RetrieveFrom, ApplyTo and RemoveFrom each create a BindShiftHandler on the
 * given document and call its Get, Set or Delete. The overloads without a result argument discard
 * it.
 */
using PrintTicketLib;
using BindShiftHandlers;
using PrintTicketLib.TalbeDex.Schema;
using System;
using System.Xml;

namespace PrintTicketLib.TalbeDex
{
    public class KMBindShiftData : IPrintTicketData
    {
        public KMBindShiftData() 
        {   
        }
        
        public KMBindShiftSchema.EBindShiftOption Option { get; set; }
        public KMBindShiftSchema.EBindShiftModeOption Mode { get; set; }
        public KMBindShiftSchema.EBindShiftUnitOption Unit { get; set; }
        public Int32 LengthFront { get; set; }
        public Int32 LenghtBack { get; set; }
        public KMBindShiftSchema.EBindShiftSameLengthOption SameLengthMode { get; set; }

        public Boolean IsEnabled
        {
            get { return this.Option == KMBindShiftSchema.EBindShiftOption.On; }
        }

        public Boolean IsModeParallel
        {
            get { return this.Mode == KMBindShiftSchema.EBindShiftModeOption.Parallel; }
        }

        /// <summary>
        /// Compares with the enum's Min member rather than a named member.
        /// </summary>
        public Boolean IsModeAuto
        {
            get { return this.Mode == KMBindShiftSchema.EBindShiftModeOption.EBindShiftModeOptionMin; }
        }

        public Boolean IsUnitMm
        {
            // Like IsModeAuto, this compares with the Min member of the unit enum.
            get { return this.Unit == KMBindShiftSchema.EBindShiftUnitOption.EBindShiftUnitOptionMin; }
        }

        public Boolean IsUnitInch
        {
            get { return this.Unit == KMBindShiftSchema.EBindShiftUnitOption.Inch; }
        }

        public Boolean IsSameLengthEnabled
        {
            get { return this.SameLengthMode == KMBindShiftSchema.EBindShiftSameLengthOption.On; }
        }

        #region IPrintTicketData 成員

        public Boolean RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;

            return RetrieveFrom(printTicket, out result);
        }

        /// <summary>
        /// `this` cannot be passed by ref inside a class, so the handler fills a separate instance
        /// and its six properties are copied over afterwards. The method returns true with Success
        /// whenever Get does not throw; any exception from the handler reaches the caller.
        /// </summary>
        public Boolean RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            KMBindShiftData printTicketData = new KMBindShiftData();

            BindShiftHandler handler = new BindShiftHandler(printTicket);
            handler.Get(ref printTicketData);

            this.Option = printTicketData.Option;
            this.Mode = printTicketData.Mode;
            this.Unit = printTicketData.Unit;
            this.LengthFront = printTicketData.LengthFront;
            this.LenghtBack = printTicketData.LenghtBack;
            this.SameLengthMode = printTicketData.SameLengthMode;

            result = EPrintTicketResult.Success;
            return true;
        }

        public Boolean ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult result;

            return ApplyTo(printTicket, out result);
        }

        /// <summary>
        /// All six properties are copied into a new instance, and that copy is passed by ref.
        /// Anything Set does to its argument therefore never reaches this object. The result is
        /// Success and true whenever Set does not throw.
        /// </summary>
        public Boolean ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            KMBindShiftData data = new KMBindShiftData();

            data.Option = this.Option;
            data.Mode = this.Mode;
            data.Unit = this.Unit;
            data.LengthFront = this.LengthFront;
            data.LenghtBack = this.LenghtBack;
            data.SameLengthMode = this.SameLengthMode;
            BindShiftHandler handler = new BindShiftHandler(printTicket);

            handler.Set(ref data);

            result = EPrintTicketResult.Success;
            return true;
        }

        public Boolean RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;

            return RemoveFrom(printTicket, out result);
        }

        /// <summary>
        /// Delegates to the handler's Delete and reports Success; the properties of this object are
        /// left as they were.
        /// </summary>
        public Boolean RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {            

            BindShiftHandler handler = new BindShiftHandler(printTicket);
            handler.Delete();

            result = EPrintTicketResult.Success;
            return true;
        }
        #endregion
    }
}
