namespace WELTAREL.DeviceSimulation.Operators.PrinterCore
{
    /// <summary>
    /// Two values kept together. A class, so a stored pair is shared by reference and its members
    /// can be set after construction (the booklet sessions fill Second later).
    /// </summary>
    public class Pair<T1, T2>
    {
        public Pair()
        {
        }

        public Pair(T1 first, T2 second)
        {
            First = first;
            Second = second;
        }

        public T1 First { get; set; }

        public T2 Second { get; set; }
    }
}
