namespace WELTAREL.XpsDocument
{
    public interface IXpsPackagePartWriter
    {
        /// <summary>
        /// Parts are added from document level down to page level, following the method order
        /// below.
        /// </summary>
        void AddIXpsDocument(IXpsDocument iXpsDoc);

        void AddIFixedDocumentSequence(IFixedDocumentSequence iFixedDocSeq);

        void AddIFixedDocument(IFixedDocument iFixedDoc);

        /// <summary>
        /// A page belongs to the fixed document most recently added.
        /// </summary>
        void AddIFixedPage(IFixedPage iFixedPage);

        // call this function when we finishing using IXpsPackagePartWriter
        void CloseWriter();
    }
}
