/*
 * Keeps at most one warning per logical page number in a dictionary and tells subscribers when
 * warnings are added or removed. AddWarning overwrites any existing entry for the page and raises
 * the added event each time. RemoveWarning raises the removed event only when the page actually
 * had a warning. ClearAllWarnings goes through RemoveWarning, so each cleared page raises its own
 * removed event. The event accessors lock the instance, but the dictionary operations take no
 * lock.
 */
using System;
using PageEditorSharedDataLib;
using PageEditorLib.PageEditorWarnings;
using System.Collections.Generic;
using PageEditorLib;

namespace PageEditorLib.PageEditorWarnings
{
    /// <summary>
    /// Carries only the page number, because the warning has already left the dictionary when the
    /// event is raised.
    /// </summary>
    public class RemovedWarningEventArgs
    {
        private int m_LogicalPageNum;

        public RemovedWarningEventArgs()
        {
        }

        public int LogicalPageNumber
        {
            get { return m_LogicalPageNum; }
            set { m_LogicalPageNum = value; }
        }
    }

    

    public class PageEditorWarningManager : IPageEditorWarningManager, IPageEditorWarningContainer
    {
        Dictionary<int, PageEditorWarning> m_Warnings;
        AddedWarningEventHandler m_AddedWarningEvent;
        RemovedWarningEventHandler m_RemovedWarningEvent;

        public PageEditorWarningManager()
        {
            m_Warnings = new Dictionary<int, PageEditorWarning>();
        }

        public void AddWarning(int logicalPageNum, PageEditorWarning warning)
        {
            // The indexer replaces an existing warning without raising a removed event for the old
            // one; only the added event follows.
            m_Warnings[logicalPageNum] = warning;

            if (m_AddedWarningEvent != null)
            {
                AddedWarningEventArgs e = new AddedWarningEventArgs();
                e.LogicalPageNumber = logicalPageNum;
                e.Warning = warning;

                // Handlers run synchronously on the caller's thread before AddWarning returns.
                m_AddedWarningEvent(e);
            }
        }

        public void RemoveWarning(int logicalPageNum)
        {
            PageEditorWarning warning = default(PageEditorWarning);
            // A page with no warning is a no-op and raises no event.
            if (m_Warnings.TryGetValue(logicalPageNum, out warning))
            {
                m_Warnings.Remove(logicalPageNum);

                if (m_RemovedWarningEvent != null)
                {
                    RemovedWarningEventArgs e = new RemovedWarningEventArgs();
                    e.LogicalPageNumber = logicalPageNum;

                    m_RemovedWarningEvent(e);
                }
            }
        }

        public void ClearAllWarnings()
        {
            if (m_Warnings.Count > 0)
            {
                // The keys are copied first because RemoveWarning changes the dictionary, and
                // removing entries while enumerating Keys would throw InvalidOperationException.
                int[] keys = new int[m_Warnings.Count];
                m_Warnings.Keys.CopyTo(keys, 0);

                for (int i = 0; i < keys.Length; i++)
                {
                    this.RemoveWarning(keys[i]);
                }
            }
        }

        public event AddedWarningEventHandler AddedWarningEvent
        {
            // Synchronized on an instance accessor locks this object while the handler is
            // combined.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
#pragma warning disable
            add { m_AddedWarningEvent += value; }
#pragma warning restore 0067
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
#pragma warning disable
            remove { m_AddedWarningEvent -= value; }
#pragma warning restore 0067
        }

        public event RemovedWarningEventHandler RemovedWarningEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
#pragma warning disable
            add { m_RemovedWarningEvent += value; }
#pragma warning restore 0067
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
#pragma warning disable
            remove { m_RemovedWarningEvent -= value; }
#pragma warning restore 0067
        }

        /// <summary>
        /// Returns the live dictionary, so changes made through it raise neither event.
        /// </summary>
        public Dictionary<int, PageEditorWarning> Warnings
        {
            get { return m_Warnings; }
        }
    }
}
