/*
 * Holds one staple job's finishing state while sheets are processed: the staple control and
 * settings captured at construction, a reference edge length, a sent-sheet counter checked against
 * a maximum, and a pending device warning. Callers pass each sheet's media size to IsSameMediaSize
 * and its edge length to IsSameEdgeLength, and call IncrementSheetCount for each sheet before
 * reading the limit properties. ConsumeStapleDeviceWarning hands out the stored warning and
 * replaces it with an empty one.
 */
using PrintTicketLib.Device.PrintSettingsData;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.DeviceSimulation.Operators.PrinterFinisher;

namespace FoldProcessing
{
    class StapleFinishingState
    {
        private ISettingControl m_stapleControl;
        // for tracking edge length
        private int m_referenceEdgeLength;
        private JobFinishData m_finish;
        private BindingPositionSetting m_binding;
        private PageMediaTypeData m_mediaType;
        private PageMediaSizeData m_mediaSize;
        private JobMediaWeightData m_mediaWeight;
        private StapleDeviceWarning m_deviceWarning;

        /// <summary>
        /// Both tracking flags start true and only ever move to false, so a single mismatch is
        /// remembered for the life of this object.
        /// </summary>
        private bool m_isTrackingMediaSize = true;
        private bool m_isTrackingEdgeLength = true;

        /// <summary>
        /// Zero means no maximum has been set; see the MaxSheetCount setter and the two limit
        /// properties.
        /// </summary>
        private int m_maxSheetCount;
        private int m_sentSheetCount;
        private bool m_isFinalized;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stapleControl"></param>
        /// <param name="finish"></param>
        /// <param name="binding"></param>
        /// <param name="mediaType"></param>
        /// <param name="mediaSize"></param>
        /// <param name="mediaWeight"></param>
        /// <param name="mediaSizSetting"></param>
        /// <param name="deviceWarning"></param>
        /// <param name="foldLimit"></param>
        public StapleFinishingState(ISettingControl stapleControl, JobFinishData finish, BindingPositionSetting binding,
                            PageMediaTypeData mediaType, PageMediaSizeData mediaSize,
                            JobMediaWeightData mediaWeight, MediaSizeSetting mediaSizSetting,
                            StapleDeviceWarning deviceWarning, FoldLimitSetting foldLimit)
        {
            m_stapleControl = stapleControl;
            m_finish = finish;
            m_binding = binding;
            m_mediaType = mediaType;
            m_mediaSize = mediaSize;
            m_mediaWeight = mediaWeight;
            m_deviceWarning = deviceWarning;            

            // IsEnabled reads m_finish and m_stapleControl, so the assignments above must come
            // first.
            if (IsEnabled)
            {
                // Left or right binding takes the effective height as the reference edge; every
                // other binding position takes the effective width.
                if ((BindingPositionEnum.Left == m_binding.BindingPosition) ||
                    (BindingPositionEnum.Right == m_binding.BindingPosition))
                {
                    // get initial staple side
                    m_referenceEdgeLength = mediaSizSetting.EffectiveMediaSizeHeightInMicrons;
                }
                else
                {
                    // get initial staple side
                    m_referenceEdgeLength = mediaSizSetting.EffectiveMediaSizeWidthInMicrons;
                }
            }
            else
            {
                // A zero reference makes IsSameEdgeLength skip its comparison, so a disabled
                // staple never reports an edge mismatch.
                m_referenceEdgeLength = 0;
            }

            this.FoldLimit = foldLimit;
        }

        public JobFinishData Staple
        {
            get { return m_finish; }
        }

        public FoldLimitSetting FoldLimit
        {
            get; private set;
        }

       /// <summary>
        /// When building parts, check all sheet in a set for valid properties
        /// against staple.
        /// </summary>
        /// <param name="currentMediaSize"></param>
        /// <returns></returns>
        public bool IsSameMediaSize(PageMediaSizeData currentMediaSize)
        {
            // Once false, the flag is not evaluated again; after one sheet of a different width,
            // every later call returns false even for matching sheets.
            if (m_isTrackingMediaSize)
            {
                m_isTrackingMediaSize &= (currentMediaSize.PageMediaSizeWidth == m_mediaSize.PageMediaSizeWidth);
                m_isTrackingMediaSize &= (currentMediaSize.PageMediaSizeHeight == m_mediaSize.PageMediaSizeHeight);
            }

            return m_isTrackingMediaSize;
        }

        public int ReferenceStapleEdgeLength
        {
            get { return m_referenceEdgeLength; }
            set { m_referenceEdgeLength = value; }
        }

        /// <summary>
        /// When building parts, check all sheet in a set for valid properties
        /// against staple. 
        /// </summary>
        /// <param name="currentEdgeLength"></param>
        /// <returns></returns>
        public bool IsSameEdgeLength(int currentEdgeLength)
        {
            // While the reference is zero the comparison is skipped; setting
            // ReferenceStapleEdgeLength later does not reset a flag that is already false.
            if (m_isTrackingEdgeLength && (m_referenceEdgeLength != 0))
            {
                m_isTrackingEdgeLength &= (currentEdgeLength == m_referenceEdgeLength);
            }

            return m_isTrackingEdgeLength;
        }

        public int MaxSheetCount
        {
            get { return m_maxSheetCount; }
            set
            {
                // Stores a value only while no positive maximum is held and the value is larger,
                // so the first positive value wins: from 0, setting 50 stores 50, then 30 or 80 is
                // ignored; setting -5 from 0 is also ignored.
                if ((m_maxSheetCount <= 0) && (m_maxSheetCount < value))
                    m_maxSheetCount = value;
            }
        }

        public void IncrementSheetCount()
        {
            // Counts only when the finish data is enabled; unlike IsEnabled, the staple control's
            // state is not checked here.
            if (m_finish != null && m_finish.IsEnabled)
                m_sentSheetCount++;
        }

        public bool IsSheetCountLimitExceeded
        {
            // Strictly greater: with MaxSheetCount 50, 51 sent sheets exceed the limit but 50 do
            // not.
            get { return ((MaxSheetCount > 0) && (m_sentSheetCount > MaxSheetCount)); }
        }

        public bool IsSheetCountLimitReached
        {
            // True at or above the maximum: with MaxSheetCount 50, 50 sent sheets count as
            // reached; a zero maximum is never reached.
            get { return ((MaxSheetCount > 0) && !(m_sentSheetCount < MaxSheetCount)); }
        }

        public int SentSheetCount
        {
            get { return m_sentSheetCount; }
        }

        public ISettingControl StapleControl
        {
            get { return m_stapleControl; }
        }
        /// <summary>
        /// All sheets may not have the same staple.
        /// STapling is enabled: for either sheets or coverpage.
        /// </summary>
        public bool IsEnabled
        {
            // Requires both the job finish data and the staple control to be enabled; a null
            // finish reads as disabled.
            get { return ((null != m_finish) && m_finish.IsEnabled && m_stapleControl.IsEnabled); }
        }

        public BindingPositionSetting Binding
        {
            get { return m_binding; }
        }

        public PageMediaTypeData MediaType
        {
            get { return m_mediaType; }
            set { m_mediaType = value; }
        }

        public PageMediaSizeData MediaSize
        {
            get { return m_mediaSize; }
            set { m_mediaSize = value; }
        }

        public JobMediaWeightData MediaWeight
        {
            get { return m_mediaWeight; }
            set { m_mediaWeight = value; }
        }

        public StapleDeviceWarning StapleDeviceWarning
        {
            get { return m_deviceWarning; }
        }

        public StapleDeviceWarning ConsumeStapleDeviceWarning()
        {
            StapleDeviceWarning temp = m_deviceWarning;
            // Swapping in a new default warning means each stored warning is handed out once;
            // later reads of StapleDeviceWarning see the empty one.
            m_deviceWarning = new StapleDeviceWarning();
            return temp;
        }

        public bool IsFinalized
        {
            get { return m_isFinalized; }
            set { m_isFinalized = value; }
        }

    }
}
