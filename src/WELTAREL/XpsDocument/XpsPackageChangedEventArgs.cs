/*
 * Event data for a change to an XPS package: the kind of change as an EXpsPackageChangeType and
 * the part URIs it touched.
 */
using System;
using System.Collections.Generic;

namespace WELTAREL.XpsDocument
{
    #region XPSDocumentEvent
    public class XpsPackageChangedEventArgs : EventArgs
    {
        EXpsPackageChangeType _xpschangetype;
        IEnumerable<Uri> _listAffectedUri;


        public EXpsPackageChangeType ChangeType
        {
            get
            {
                return _xpschangetype;
            }
        }

        public IEnumerable<Uri> AffectedUris
        {
            get
            {
                return _listAffectedUri;
            }
        }

        public XpsPackageChangedEventArgs(
            EXpsPackageChangeType changetype,
            IEnumerable<Uri> affecteduris)
        {
            _xpschangetype = changetype;
            // Stores the caller's sequence itself rather than a copy, so later changes to it show
            // through AffectedUris.
            _listAffectedUri = affecteduris;
        }
    }
#endregion

}
