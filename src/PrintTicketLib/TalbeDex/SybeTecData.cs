/*
 * Holds input, output and half page sizes, with two flags that pick how the output size follows
 * the input, and moves them to and from a print ticket through a SybeTecPthndlr made for each
 * call. DoUsePaperSize and DoPaperSizeTwice copy the input size to the output, set their own flag
 * and clear the other, so at most one flag is set after either call. The Reset methods clear one
 * flag and leave the sizes alone. ApplyTo removes the stored data before writing, and RetrieveFrom
 * reads into a fresh instance and copies every field. Each public operation comes as a pair, with
 * and without a result, and all of them return true.
 */
using System.Xml;

namespace PrintTicketLib.TalbeDex
{
    public class SybeTecData : IPrintTicketData
    {
        public SybeTecProp inputPage;
        public SybeTecProp outputPage;
        public SybeTecProp halfPage;
        public bool m_bIsUsePaperSize;
        public bool m_bIsPaperSizeTwice;


        /// <summary>
        /// A new object starts with three fresh sizes and both flags false; these are the values
        /// RetrieveFrom copies for anything GetData does not fill.
        /// </summary>
        public SybeTecData()
        {
            inputPage = new SybeTecProp();
            outputPage = new SybeTecProp();
            halfPage = new SybeTecProp();
            m_bIsUsePaperSize = false;
            m_bIsPaperSizeTwice = false;
        }

        public void SetOutputSizeToInputSize()
        {
            // Output takes the input size; both flag-setting methods call this first.
            outputPage = inputPage;
        }

        public void DoUsePaperSize()
        {
            this.SetOutputSizeToInputSize();
            m_bIsUsePaperSize = true;
            m_bIsPaperSizeTwice = false;
        }

        /// <summary>
        /// Clears only the flag; the output size copied by DoUsePaperSize stays.
        /// </summary>
        public void ResetUsePaperSize()
        {
            m_bIsUsePaperSize = false;
        }

        public bool IsUsePaperSize()
        {
            return m_bIsUsePaperSize;
        }

        public void DoPaperSizeTwice()
        {
            // The paper-size-twice mode uses the input size too, and it clears the use-paper-size
            // flag, so the two modes are not both set after this call.
            this.SetOutputSizeToInputSize();
            m_bIsPaperSizeTwice = true;
            m_bIsUsePaperSize = false;
        }

        public bool IsPaperSizeTwice()
        {
            return m_bIsPaperSizeTwice;
        }

        public void ResetPaperSizeTwice()
        {
            m_bIsPaperSizeTwice = false;
        }

        public bool ApplyTo(XmlDocument printTicket)
        {
            RemoveFrom(printTicket);    // keyword is not exclusive but one featured

            // SetData writes onto a ticket whose earlier data was just removed by DeleteData.
            PrintTicketHandler.SybeTecPthndlr pthandler = new PrintTicketLib.TalbeDex.PrintTicketHandler.SybeTecPthndlr(printTicket);
            pthandler.SetData(this);
            return true;    // always return success
        }

        /// <summary>
        /// Repeats ApplyTo above and also reports Success.
        /// </summary>
        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            RemoveFrom(printTicket);    // keyword is not exclusive but one featured

            PrintTicketHandler.SybeTecPthndlr pthandler = new PrintTicketLib.TalbeDex.PrintTicketHandler.SybeTecPthndlr(printTicket);
            pthandler.SetData(this);

            result = EPrintTicketResult.Success;// always return success
            return true;
        }

        public bool RetrieveFrom(XmlDocument printTicket)
        {
            SybeTecData data = new SybeTecData();

            PrintTicketHandler.SybeTecPthndlr pthandler = new PrintTicketLib.TalbeDex.PrintTicketHandler.SybeTecPthndlr(printTicket);
            pthandler.GetData(data);

            // All five fields are overwritten, including both flags, so the ticket's state
            // replaces this object's previous mode choice.
            this.inputPage = data.inputPage;
            this.m_bIsPaperSizeTwice = data.m_bIsPaperSizeTwice;
            this.m_bIsUsePaperSize = data.m_bIsUsePaperSize;
            this.outputPage = data.outputPage;
            this.halfPage= data.halfPage;

            return true;    // always return success
        }

        /// <summary>
        /// Same as the overload above, with Success set for the result.
        /// </summary>
        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            SybeTecData data = new SybeTecData();
            result = EPrintTicketResult.Success;

            PrintTicketHandler.SybeTecPthndlr pthandler = new PrintTicketLib.TalbeDex.PrintTicketHandler.SybeTecPthndlr(printTicket);
            pthandler.GetData(data);

            this.inputPage = data.inputPage;
            this.m_bIsPaperSizeTwice = data.m_bIsPaperSizeTwice;
            this.m_bIsUsePaperSize = data.m_bIsUsePaperSize;
            this.outputPage = data.outputPage;
            this.halfPage = data.halfPage;

            return true;    // always return success
        }

        public bool RemoveFrom(XmlDocument printTicket)
        {
            PrintTicketHandler.SybeTecPthndlr pthandler = new PrintTicketLib.TalbeDex.PrintTicketHandler.SybeTecPthndlr(printTicket);
            pthandler.DeleteData();
            return true;    // always return success
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            PrintTicketHandler.SybeTecPthndlr pthandler = new PrintTicketLib.TalbeDex.PrintTicketHandler.SybeTecPthndlr(printTicket);
            pthandler.DeleteData();

            result = EPrintTicketResult.Success;// always return success
            return true;    
        }

        /// <summary>
        /// Unlike RemoveFrom, this calls DeleteOutputPaperSize, and RemoveInputPaper calls
        /// DeletePaperSize, instead of deleting all the data.
        /// </summary>
        public bool RemoveOutputPaper(XmlDocument printTicket)
        {
            PrintTicketHandler.SybeTecPthndlr pthandler = new PrintTicketLib.TalbeDex.PrintTicketHandler.SybeTecPthndlr(printTicket);
            pthandler.DeleteOutputPaperSize();
            return true;    // always return success
        }

        public bool RemoveOutputPaper(XmlDocument printTicket, out EPrintTicketResult result)
        {
            PrintTicketHandler.SybeTecPthndlr pthandler = new PrintTicketLib.TalbeDex.PrintTicketHandler.SybeTecPthndlr(printTicket);
            pthandler.DeleteOutputPaperSize();

            result = EPrintTicketResult.Success;// always return success
            return true;
        }

        public bool RemoveInputPaper(XmlDocument printTicket)
        {
            PrintTicketHandler.SybeTecPthndlr pthandler = new PrintTicketLib.TalbeDex.PrintTicketHandler.SybeTecPthndlr(printTicket);
            pthandler.DeletePaperSize();
            return true;    // always return success
        }

        public bool RemoveInputPaper(XmlDocument printTicket, out EPrintTicketResult result)
        {
            PrintTicketHandler.SybeTecPthndlr pthandler = new PrintTicketLib.TalbeDex.PrintTicketHandler.SybeTecPthndlr(printTicket);
            pthandler.DeletePaperSize();

            result = EPrintTicketResult.Success;// always return success
            return true;
        }
    }

}
