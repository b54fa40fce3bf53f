/*
 * Iterator over package parts that returns each part's URI and content type through out
 * parameters.
 */
namespace WELTAREL.Rasterizer.XpsUtilities
{
    public interface IXpsPartIterator
    {
        #region Methods

        void Current(out string uri, out string contenttype);

        bool IsDone();

        void Next();

        void Reset();

        #endregion
    }
}
