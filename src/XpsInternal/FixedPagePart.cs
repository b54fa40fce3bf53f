/*
 * A fixed page part kept as a stream plus a print ticket and a list of resource parts. Resources
 * are added by SetPagePart, found and removed by their URI, and enumerated through a
 * PartEnumerator over a copy of the list. New page content arrives through GetWriteStream: writes
 * go to a PrintWriteStreamAdapter, and when it is closed, the written stream replaces the page's
 * own.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.IO;
using System.Windows.Markup;
using WELTAREL.XpsDocument;

namespace XpsInternal
{
    internal class FixedPagePart : StreamPartBase  , IFixedPage, IPartBase
    {
        private IPartPrintTicket _fixedpagepartprintTicket;

        private List<IPartBase> _fixedpagepartsList = new List<IPartBase>();


        public FixedPagePart(Stream stream,   string uri ,
            EXpsCompressionOptions compression,
            IPartPrintTicket printticket,  List <IPartBase> partslist) : base( stream, uri,compression)
        {
            _fixedpagepartprintTicket = printticket;
            // A list passed in is used as it is, not copied, so later changes the caller makes to
            // it show up on this page; null gives an empty list.
            if (partslist != null)
            {
                _fixedpagepartsList = partslist;
            }
            else
            {
                _fixedpagepartsList = new List<IPartBase>();
            }
        }

        /// <summary>
        /// Same as the first constructor, except that the page's stream comes from the base
        /// constructor and is handed back through the out parameter; the generator fills it with
        /// WriteToStream.
        /// </summary>
        public FixedPagePart(string uri, EXpsCompressionOptions compression, IPartPrintTicket printticket,
           List< IPartBase> partslist , out Stream stream) : base(uri, compression, out stream)
        {
            _fixedpagepartprintTicket = printticket;
            if (partslist != null)
            {
                _fixedpagepartsList = partslist;
            }
            else
            {
                _fixedpagepartsList = new List<IPartBase>();
            }

        }

        #region IFixedPage 実装

        /// <summary>
        /// Throws E_ElementNotFound instead of returning null when no ticket was set.
        /// </summary>
        public void GetPrintTicket(
            out IPartPrintTicket ppPrintTicket
            )
        {
            ppPrintTicket = _fixedpagepartprintTicket;
            if (ppPrintTicket == null)
            {
                throw new E_ElementNotFound();
            }
        }

        /// <summary>
        /// Finds the first part whose URI string compares equal to uri and returns its IPartBase
        /// COM interface pointer.
        /// </summary>
        public void GetPagePart(
[MarshalAs(UnmanagedType.LPWStr)] string uri,
out IntPtr ppUnk
)
        {
            IPartBase ipartbase = _fixedpagepartsList.Find(delegate(IPartBase res)
                                                                                {
                                                                                    string resuri;
                                                                                    res.GetUri(out   resuri);
                                                                                    return resuri.CompareTo(uri) == 0;
                                                                                });
            ppUnk = Marshal.GetComInterfaceForObject(ipartbase, typeof(IPartBase));
             
        }

        /// <summary>
        /// Each call makes a new adapter; what is written reaches the page only when that adapter's
        /// Close runs WriteStream.
        /// </summary>
        public void GetWriteStream(
            out IPrintWriteStream ppWriteStream
            )
        {
            ppWriteStream = new PrintWriteStreamAdapter(new PrintWriteStreamDelegate(WriteStream));
        }

        /// <summary>
        /// Receives the bytes written through GetWriteStream; they become the page's content.
        /// </summary>
        private void WriteStream(Stream stream)
        {
            // The stream is taken as the adapter passes it, without rewinding.
            this.stream = stream;
        }

        public void SetPrintTicket(IPartPrintTicket pPrintTicket)
        {
            _fixedpagepartprintTicket = pPrintTicket;
        }

        public void SetPagePart(
[MarshalAs(UnmanagedType.IUnknown)] object pUnk
)
        {
            
            // The cast throws if pUnk is not an IPartBase. An object List.Contains already finds
            // is not added again, so a resource attached for several pages appears once.
            IPartBase ipartbase = (IPartBase)pUnk;
            if (_fixedpagepartsList.Contains(ipartbase) == false)
            {
                _fixedpagepartsList.Add(ipartbase);
            }
        }

        public void DeleteResource(
            [MarshalAs(UnmanagedType.LPWStr)] string uri)
        {
            // Removes the first part with a matching URI; if none matches, Find yields null and
            // Remove changes nothing.
            _fixedpagepartsList.Remove(
                _fixedpagepartsList.Find(delegate(IPartBase res)
                                                                                {
                                                                                    string resuri;
                                                                                    res.GetUri(out   resuri);
                                                                                    return resuri.CompareTo(uri) == 0;
                                                                                }));
        }

        public void GetXpsPartIterator(out
            IXpsPartIterator pXpsPartIt)
        {
            // The iterator gets a copy, so later adds or deletes on this page do not shift its
            // position.
            List<IPartBase> reslist =
                new List< IPartBase>(_fixedpagepartsList);
            pXpsPartIt = new PartEnumerator(reslist);
        }


        #endregion
    }
}
