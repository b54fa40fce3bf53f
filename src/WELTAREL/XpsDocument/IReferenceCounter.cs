/*
 * Contract for paired AddRef and Release calls plus an IsReleased check.
 */
namespace WELTAREL.XpsDocument
{
    public interface IReferenceCounter
    {
        void AddRef();
        void Release();
        bool IsReleased
        {
            get;
        }
    }
}
