using System;
using PrintTicketLib.Device.PTHandler;
using Xunit;
using Table = PrintTicketHandlers.StringTable;

namespace PrintPreview.Tests
{
    public class PrintTicketTests
    {
        private static string Range(int start, int end)
        {
            return start + Table.т() + end;
        }

        [Fact]
        public void PageRangeListsSinglePagesAndRangesInOrder()
        {
            int[] pages = NumberRangeParser.GetNumberListFromRange("1" + Table.pe() + Range(3, 5) + Table.pe() + "8");

            Assert.Equal(new[] { 1, 3, 4, 5, 8 }, pages);
        }
    }
}
