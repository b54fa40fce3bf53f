/*
 * Steps through a fixed list of parts by index in COM enumerator style, with Reset, IsDone,
 * Current and Next. Current hands out the part's URI and a COM interface pointer typed by the
 * part's kind.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using System.Windows.Markup;
using WELTAREL.XpsDocument;


namespace XpsInternal
{
    internal class PartEnumerator : IXpsPartIterator
    {
        private List<IPartBase> _xpsResources;
        private Int32  _index;


        public PartEnumerator(
                                                List<IPartBase> xpsResources)
        {
            _xpsResources = xpsResources;
            _index = 0;
        }

        #region IXpsPartIterator メンバ

        public void Reset()
        {
            _index = 0;
        }

        /// <summary>
        /// Call only while IsDone is false; otherwise the index is past the end of the list. The
        /// checks run in a fixed order, so a part implementing several of these interfaces is
        /// returned as the first one matched. A part implementing none gives a zero pointer, with
        /// its URI still set.
        /// </summary>
        public void Current([MarshalAs(UnmanagedType.BStr)] out string pUri, out IntPtr ppXpsPart)
        {
            _xpsResources[_index].GetUri(out pUri);

            if (_xpsResources[_index] is IPartFont )
            {
                ppXpsPart = Marshal.GetComInterfaceForObject(_xpsResources[_index], typeof(IPartFont));
            }
            else if (_xpsResources[_index] is IPartImage)
            {
                ppXpsPart = Marshal.GetComInterfaceForObject(_xpsResources[_index], typeof(IPartImage));
            }
            else if (_xpsResources[_index] is IPartColorProfile)
            {
                ppXpsPart = Marshal.GetComInterfaceForObject(_xpsResources[_index], typeof(IPartColorProfile));
            }
            else if (_xpsResources[_index] is IPartResourceDictionary)
            {
                ppXpsPart = Marshal.GetComInterfaceForObject(_xpsResources[_index], typeof(IPartResourceDictionary));
            }
            else if (_xpsResources[_index] is IPartThumbnail)
            {
                ppXpsPart = Marshal.GetComInterfaceForObject(_xpsResources[_index], typeof(IPartThumbnail));
            }
            else
            {
                ppXpsPart = IntPtr.Zero;
            }

        }

        public bool IsDone()
        {
            return _index >= _xpsResources.Count;
        }

        /// <summary>
        /// There is no bounds check here; IsDone reports when the index has reached the count.
        /// </summary>
        public void Next()
        {
            _index++;
        }

        #endregion
    }
}
