/*
 * Holds a chapter setting, made of an option and a list of page numbers, and moves it into and out
 * of a print ticket XmlDocument through KMChapterPthndlr. Applying first deletes whatever chapter
 * entry the handler finds. It then hands the handler a fresh ChapterData that carries this
 * object's values. Retrieving lets the handler fill a fresh instance and copies its values back.
 * The overloads with an out result behave the same way and always report Success, and every method
 * returns true.
 */
using System.Collections.Generic;
using System.Xml;
using PrintTicketLib.TalbeDex.Schema;

namespace PrintTicketLib
{
	public class ChapterData : IPrintTicketData
	{
		private List<int> m_ChapterPages;
		
        private TalbeDex.Schema.KMChapterSchema.EChapterOption m_nChapterOption ;

        public TalbeDex.Schema.KMChapterSchema.EChapterOption ChapterOption
        {
            get { return m_nChapterOption; }
            set { m_nChapterOption = value; }
        }

        /// <summary>
        /// Reads true only when the option is ON, so any other option value counts as disabled.
        /// Setting false stores EChapterOptionMin and setting true stores ON.
        /// </summary>
        public bool Enabled
        {
            get 
            {
                if (m_nChapterOption == TalbeDex.Schema.KMChapterSchema.EChapterOption.ON)
                {
                    return true;
                }
                else
                {
                    return false;
                }


            }
            set 
            {
                if (!value)
                {
                    m_nChapterOption = TalbeDex.Schema.KMChapterSchema.EChapterOption.EChapterOptionMin;
                }
                else if (value)
                {
                    m_nChapterOption = TalbeDex.Schema.KMChapterSchema.EChapterOption.ON;
                }
            }
        }

		public List<int> ChapterPages
		{
			get{return m_ChapterPages;}
			set{m_ChapterPages = value;}
		}

		#region IPrintTicketData Members

		/// <summary>
		/// Removal runs first so that an earlier chapter entry is cleared before the handler
		/// writes. The copy shares this object's page list reference rather than duplicating the
		/// list.
		/// </summary>
		public bool ApplyTo(XmlDocument printTicket)
		{
			RemoveFrom(printTicket);
			
			KMChapterPthndlr phdlr = new KMChapterPthndlr(printTicket);
			ChapterData oData      = new ChapterData();
			oData.ChapterPages     = this.ChapterPages;
            oData.ChapterOption    = this.ChapterOption;
			phdlr.Set(ref oData);
			return true;

		}

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            RemoveFrom(printTicket);
             
            KMChapterPthndlr phdlr = new KMChapterPthndlr(printTicket);
            ChapterData oData = new ChapterData();
            oData.ChapterPages = this.ChapterPages;
            oData.ChapterOption = this.ChapterOption;
            phdlr.Set(ref oData);
            result = EPrintTicketResult.Success;
            return true;

        }

        /// <summary>
        /// After Get, this object's ChapterPages becomes the list held by the temporary instance,
        /// replacing the previous list reference.
        /// </summary>
        public bool RetrieveFrom(XmlDocument printTicket)
        {
            KMChapterPthndlr phdlr = new KMChapterPthndlr(printTicket);
            ChapterData oData = new ChapterData();
            phdlr.Get(ref oData);
            this.ChapterOption = oData.ChapterOption;
            this.ChapterPages  = oData.ChapterPages;

            return true;

        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            KMChapterPthndlr phdlr = new KMChapterPthndlr(printTicket);
            ChapterData oData = new ChapterData();
            phdlr.Get(ref oData);
            this.ChapterOption = oData.ChapterOption;
            this.ChapterPages  = oData.ChapterPages;

            result = EPrintTicketResult.Success;
            return true;

        }

        /// <summary>
        /// Deletion is left entirely to the handler built on the given document, and the result is
        /// true whether or not an entry existed.
        /// </summary>
        public bool RemoveFrom(XmlDocument printTicket)
        {
            KMChapterPthndlr phdlr = new KMChapterPthndlr(printTicket);
            phdlr.Delete();
            return true;
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            KMChapterPthndlr phdlr = new KMChapterPthndlr(printTicket);
            phdlr.Delete();

            result = EPrintTicketResult.Success;

            return true;
        }
		#endregion
		
		/// <summary>
		/// Starts with an empty, non-null page list and the EChapterOptionMin option.
		/// </summary>
		public ChapterData()
		{
			m_ChapterPages      = new List<int>();
			m_nChapterOption    = TalbeDex.Schema.KMChapterSchema.EChapterOption.EChapterOptionMin;
		}
	}
}
