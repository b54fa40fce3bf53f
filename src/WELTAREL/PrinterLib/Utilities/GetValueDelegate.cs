/*
 * Declares a callback that computes a double from an untyped parameter.
 */
namespace WELTAREL.PrinterLib.Utilities
{
    public delegate double GetValueDelegate(object param);
}
