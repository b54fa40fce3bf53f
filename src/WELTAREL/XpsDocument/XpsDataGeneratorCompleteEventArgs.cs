/*
 * Immutable event data that carries an IXpsPartGenerator and a GetXpsPackageReaderDelegate to a
 * handler; both are set once in the constructor and exposed only through read-only properties, and
 * either may be null since nothing checks them.
 */
using System;



using System.IO.Packaging;

using System.Windows.Xps.Serialization;


using System.Xml.Xsl;

namespace WELTAREL.XpsDocument
{
    public  class XpsDataGeneratorCompleteEventArgs : EventArgs
    {
        private GetXpsPackageReaderDelegate _getSpoolXpsReader;
        private IXpsPartGenerator _defaultspoolxps;

        public IXpsPartGenerator DefaultSpoolXps
        {
            get { return _defaultspoolxps; }
        }

        public GetXpsPackageReaderDelegate GetSpoolXpsReaderDelegate
        {
            get { return _getSpoolXpsReader; }
        }

        public XpsDataGeneratorCompleteEventArgs(IXpsPartGenerator defaultspoolxps, GetXpsPackageReaderDelegate getSpoolXpsReader)
        {
            _defaultspoolxps = defaultspoolxps;
            _getSpoolXpsReader = getSpoolXpsReader;
        }
    }
}
