/*
 * Holds one fixed page's URI, the URI of its print ticket and a list of PartUriSet entries for its
 * content. Both URIs can be replaced later; the list is created empty, and only its contents can
 * change.
 */
using System;
using System.Collections.Generic;

namespace XpsInternal
{
    internal class FixedPageEntry
    {
        private Uri _uri;
        private Uri _ptUri;
        private List<PartUriSet> _fixedPageContentsList;

        public Uri Uri
        {
            get { return _uri; }
            set { _uri = value; }
        }

        public Uri PTUri
        {
            get { return _ptUri; }
            set { _ptUri = value; }
        }

        public List<PartUriSet> FixedPageContentsList
        {
            get { return _fixedPageContentsList; }
        }

        public FixedPageEntry(Uri uri, Uri pturi)
        {
            _uri = uri;
            _ptUri = pturi;
            _fixedPageContentsList = new List<PartUriSet>();
        }
    }
}
