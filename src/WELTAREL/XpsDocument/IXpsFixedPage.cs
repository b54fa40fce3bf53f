/*
 * Lets an implementing object supply its content as a WPF FixedPage.
 */
using System.Windows.Documents;

namespace WELTAREL.XpsDocument
{
    public interface IXpsFixedPage
    {
        FixedPage GetFixedPage();
    }
}
