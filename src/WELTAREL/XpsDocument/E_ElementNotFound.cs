/*
 * Exception type thrown when a requested part is absent; it always carries a fixed HResult.
 */
namespace WELTAREL.XpsDocument
{
    using System;

    public class E_ElementNotFound : ApplicationException
    {
        public E_ElementNotFound()
        {
            this.HResult = -2147023728;
        }
    }
}
