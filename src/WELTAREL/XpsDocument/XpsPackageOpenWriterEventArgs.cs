/*
 * Event argument type that carries no data beyond EventArgs.
 */
namespace WELTAREL.XpsDocument
{
    using System;

    public class XpsPackageOpenWriterEventArgs : EventArgs
    {
        public XpsPackageOpenWriterEventArgs()
        {
        }
    }
}
