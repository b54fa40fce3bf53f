/*
 * Groups the URIs of one package part: the part itself, its print ticket, its thumbnail, and a
 * list of resource URIs. The first three can be replaced. The resource list is created empty in
 * the constructor.
 */
using System;
using System.Collections.Generic;

namespace XpsInternal
{
    internal class PartUriSet
    {
        private Uri uri;
        private Uri ptUri;
        private Uri thumbnailUri;
        private List<Uri> resourceUris;

        public Uri Uri
        {
            get { return this.uri; }
            set { this.uri = value; }
        }

        public Uri PTUri
        {
            get { return this.ptUri; }
            set { this.ptUri = value; }
        }

        public Uri ThumbnailUri
        {
            get { return this.thumbnailUri; }
            set { this.thumbnailUri = value; }
        }

        /// <summary>
        /// There is no setter, so callers add to and remove from this same list instance.
        /// </summary>
        public List<Uri> ResourceUris
        {
            get { return this.resourceUris; }
        }

        public PartUriSet(Uri uri, Uri pturi, Uri thumbnailuri)
        {
            this.uri = uri;
            this.ptUri = pturi;
            this.thumbnailUri = thumbnailuri;
            this.resourceUris = new List<Uri>();
        }
    }
}
