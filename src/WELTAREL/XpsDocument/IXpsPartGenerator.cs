/*
 * Yields parts in order: begin with a factory, fetch each part with its Type, then end.
 */
using System;

namespace WELTAREL.XpsDocument
{
    public interface IXpsPartGenerator
    {
        Boolean GetXpsPartBegin(IXpsPartFactory xpspartfactory);

        void GetNextXpsPart(out Object xpspart, out Type xpsparttype);

        void GetXpsPartEnd();

        void Cancel();
    }
}
