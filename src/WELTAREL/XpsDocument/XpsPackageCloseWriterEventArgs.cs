/*
 * Empty event data: the event carries no values beyond the fact that it was raised.
 */
using System;


namespace WELTAREL.XpsDocument
{
    public class XpsPackageCloseWriterEventArgs : EventArgs
    {
        public XpsPackageCloseWriterEventArgs()
        {
        }
    }

  

}
