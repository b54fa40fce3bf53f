/*
 * Stores a job's two-colour option and its colour as two enum values and moves them between this
 * object and an XML print ticket. Each public read, write or remove call first rejects a null
 * ticket. It then builds a new JobTwoColorPTHandler over that ticket and calls the handler's Get,
 * Set or Delete. The private helpers report Success and return true whenever the handler call
 * returns without throwing, so any failure reaches the caller as an exception. Equals and
 * GetHashCode use only the two enum values.
 */
using System;
using System.Xml;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PTHandler;
using PrintTicketHandlers;

namespace PrintTicketLib.Device.PrintSettingsData
{
    /// <summary>
    /// Holds the two-colour mode and colour. A null ticket throws ArgumentNullException in all
    /// public ticket methods.
    /// </summary>
    public class JobTwoColorData : IPrintTicketData
    {
        #region members

        /// <summary>
        /// Both fields start at their enums' Min members (set in the constructor) and change only
        /// through the properties or a successful retrieve.
        /// </summary>
        private JobTwoColorSchema.EJobTwoColorOption m_TwoColor;
        private JobTwoColorSchema.EJobTwoColorColorOption m_TwoColorColor;
        
        #endregion


        #region public properties

        public JobTwoColorSchema.EJobTwoColorOption TwoColor
        {
            get
            {
                return this.m_TwoColor;
            }
            set
            {
                this.m_TwoColor = value;
            }
        }

        public JobTwoColorSchema.EJobTwoColorColorOption TwoColorColor
        {
            get
            {
                return this.m_TwoColorColor;
            }
            set
            {
                this.m_TwoColorColor = value;
            }
        }

        #endregion


        #region constructors

        public JobTwoColorData()
        {
            // A fresh object with these starting values is also the temporary that RetrieveFrom
            // hands to the handler.
            this.m_TwoColor = JobTwoColorSchema.EJobTwoColorOption.EJobTwoColorOptionMin;
            this.m_TwoColorColor = JobTwoColorSchema.EJobTwoColorColorOption.EJobTwoColorOptionMin;
        }

        #endregion


        #region public methods

        public override bool Equals(object obj)
        {
            // The exact GetType comparison makes a subclass instance unequal to a base instance
            // even with the same values; once it passes, the as-casts below cannot give null.
            return obj != null
                && obj.GetType() == this.GetType()
                && (obj as JobTwoColorData).TwoColor.Equals(this.TwoColor)
                && (obj as JobTwoColorData).TwoColorColor.Equals(this.TwoColorColor)
                ;
        }

        public override int GetHashCode()
        {
            // XOR of the two enum hashes; it matches Equals, which compares the same two fields.
            return this.TwoColor.GetHashCode()
                ^ this.TwoColorColor.GetHashCode()
                ;
        }

        #endregion


        #region IPrintJobTicketData 実装メンバ

        public bool RetrieveFrom(System.Xml.XmlDocument printTicket)
        {
            EPrintTicketResult result;
            // The one-argument overloads discard the result code and return only the success flag.
            return this.RetrieveFrom(printTicket, out result);
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            if (printTicket == null)
            {
                throw new System.ArgumentNullException(StringTable.PrintTicketParamName(), StringTable.PrintTicketNullMessage());
            }
            JobTwoColorData jobTwoColorData = new JobTwoColorData();
            // Reads into a temporary object so this object's fields change only when the read
            // succeeds.
            bool success = this.RetrieveFrom(jobTwoColorData, printTicket, out result);
            if (success)
            {
                // Both values are copied together. A handler exception skips this copy, leaving
                // the object's previous values intact.
                this.TwoColor = jobTwoColorData.TwoColor;
                this.TwoColorColor = jobTwoColorData.TwoColorColor;
            }
            return success;
        }

        public bool ApplyTo(System.Xml.XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return this.ApplyTo(printTicket, out result);
        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            if (printTicket == null)
            {
                throw new System.ArgumentNullException(StringTable.PrintTicketParamName(), StringTable.PrintTicketNullMessage());
            }
            // Passes this object itself, so the handler writes the current values.
            JobTwoColorData inData = this;
            // The private overload passes inData to the handler by ref, so the handler works on
            // this object directly.
            return this.ApplyTo(inData, printTicket, out result);
        }

        public bool RemoveFrom(System.Xml.XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return this.RemoveFrom(printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            if (printTicket == null)
            {
                throw new System.ArgumentNullException(StringTable.PrintTicketParamName(), StringTable.PrintTicketNullMessage());
            }
            // Removal needs no data from this object; the handler deletes the setting from the
            // ticket.
            return this.RemoveFromPrintTicket(printTicket, out result);
        }


        #endregion

        #region private methods
        private bool RetrieveFrom(JobTwoColorData outData, System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Get receives the temporary by ref and fills its properties from the ticket; reaching
            // the next line means the read did not throw.
            this.CreatePTHandler(printTicket).Get(ref outData);
            result = EPrintTicketResult.Success;
            return true;
        }
        private bool ApplyTo(JobTwoColorData inData, System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
        {
            // The handler writes TwoColor and TwoColorColor into the ticket; the success result
            // follows only if Set returns normally.
            this.CreatePTHandler(printTicket).Set(ref inData);
            result = EPrintTicketResult.Success;
            return true;
        }

        private bool RemoveFromPrintTicket(System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Delete acts only on the ticket, and this object's field values stay as they were.
            this.CreatePTHandler(printTicket).Delete();
            result = EPrintTicketResult.Success;
            return true;
        }

        private IPrintTicketHandler<JobTwoColorData> CreatePTHandler(XmlDocument printTicket)
        {
            // A new handler is created for every call and none is stored, so each operation works
            // on whatever ticket it is given.
            return new JobTwoColorPTHandler(printTicket);
        }

        #endregion
    }
}
