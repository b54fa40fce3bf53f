/*
 * Carries one staple warning for the device simulation: reason and result text, an error summary,
 * the device page range and whether it covers the whole job, the staple setting it concerns, and a
 * visited flag. The parameterless constructor yields an empty warning for the entire job with
 * pages 0 and setting Staple; the other constructor fills these fields from its arguments.
 */
using System.Resources;
using FoldProcessing;

namespace WELTAREL.DeviceSimulation.Operators.PrinterFinisher
{
    public class StapleDeviceWarning : IDeviceWarning
    {
        private ResourceManager m_resourceManager;
        private EDeviceSimulation m_setting;
        private string m_summary;
        private string m_reason;
        private string m_result;
        private bool m_isEntireJob;
        private uint m_startPage;
        private uint m_endPage;

        public StapleDeviceWarning()
        {
            m_reason = null;
            m_result = null;
            m_isEntireJob = true;
            m_startPage = 0;
            m_endPage = 0;
            m_setting = EDeviceSimulation.Staple;
            // The resource manager is built from a name returned by StringTable together with the
            // executing assembly.
            m_resourceManager = new ResourceManager(StringTable.DecodeTextAt382Len110(), System.Reflection.Assembly.GetExecutingAssembly());
            IsVisited = false;
        }

        public StapleDeviceWarning(string reason, string result, bool isEntireJob, uint startPage, uint endPage, bool isCenterStaple)
        {
            m_reason = reason;
            m_result = result;
            m_isEntireJob = isEntireJob;
            m_startPage = startPage;
            m_endPage = endPage;
            // The flag picks CenterStaple or Staple; IsEntireJob has no setter, so the value
            // assigned above is fixed for this object.
            m_setting = isCenterStaple ? EDeviceSimulation.CenterStaple : EDeviceSimulation.Staple;
            IsVisited = false;
        }

        public EDeviceSimulation Setting
        {
            get { return m_setting; }
            set { m_setting = value; }
        }

        public string ErrorSummary
        {
            get { return m_summary; }
            set { m_summary = value; }
        }

        public string Reason
        {
            get { return m_reason; }
            set { m_reason = value; }
        }

        public string Result
        {
            get { return m_result; }
            set { m_result = value; }
        }

        public bool IsEntireJob
        {
            get { return m_isEntireJob; }
        }

        public uint StartDevicePage
        {
            get { return m_startPage; }
            set { m_startPage = value; }
        }

        public uint EndDevicePage
        {
            get { return m_endPage; }
            set { m_endPage = value; }
        }

        public bool IsVisited
        {
            get; set;
        }


        public string SettingString
        {
            // Returns the enum member name, for example "CenterStaple" when that setting is
            // chosen.
            get { return Setting.ToString(); }
        }
    }
}
