/*
 * Turns a page-range string into an ascending array of positive integers. The string is split into
 * items on s_itemSeparators. Each item is either a single integer or a pair of bounds split on
 * s_rangeSeparators, and a range is expanded to every number it covers. Items must rise strictly
 * and may not overlap. A malformed, empty, non-positive or out-of-order item throws
 * FormatException, so the caller gets either the whole list or an exception.
 */
using System;
using System.Collections.Generic;

namespace PrintTicketLib.Device.PTHandler
{
    public class NumberRangeParser
    {
        private static string[] s_itemSeparators = { PrintTicketHandlers.StringTable.pe() };
        private static string[] s_rangeSeparators = { PrintTicketHandlers.StringTable.т() };

        public static int[] GetNumberListFromRange(string numberRange)
        {
            SortedList<int, int> numbers = new SortedList<int, int>();
            int lastNumber = 0;
            string range = numberRange;

            // An empty string is rejected here, while a null argument fails on the Length call
            // with NullReferenceException.
            if (range.Length == 0)
            {
                throw new FormatException(String.Format(PrintTicketHandlers.StringTable.Μ(), numberRange));
            }

            string[] items = range.Split(s_itemSeparators, StringSplitOptions.None);
            if (items.Length == 0)
            {
                throw new FormatException(String.Format(PrintTicketHandlers.StringTable.ч(), numberRange));
            }

            foreach (string item in items)
            {
                // An empty item, such as one left by two separators in a row, is rejected.
                if (item.Length == 0)
                {
                    throw new FormatException(String.Format(PrintTicketHandlers.StringTable.ц(), numberRange));
                }

                int number;
                // An item that does not parse as an integer is treated as a range below.
                if (int.TryParse(item, out number))
                {
                    if (!IsValidNumber(number))
                    {
                        throw new FormatException(String.Format(PrintTicketHandlers.StringTable.acc(), number, numberRange));
                    }
                    // lastNumber holds the highest number accepted so far, starting at 0, and each
                    // item must exceed it. A single 2 followed by another 2, or 5 followed by 3,
                    // throws.
                    if (number <= lastNumber)
                    {
                        throw new FormatException(String.Format(PrintTicketHandlers.StringTable.acc(), number, numberRange));
                    }

                    numbers.Add(number, number);
                    lastNumber = number;
                }
                else
                {
                    // Empty pieces are dropped, so a range must yield exactly two non-empty
                    // bounds.
                    string[] bounds = item.Split(s_rangeSeparators, StringSplitOptions.RemoveEmptyEntries);
                    if (bounds.Length != 2)
                    {
                        throw new FormatException(String.Format(PrintTicketHandlers.StringTable.ш(), item));
                    }

                    int start, end;
                    if (!int.TryParse(bounds[0], out start) || !int.TryParse(bounds[1], out end))
                    {
                        throw new FormatException(String.Format(PrintTicketHandlers.StringTable.ш(), item));
                    }
                    if (!IsValidNumber(start))
                    {
                        throw new FormatException(String.Format(PrintTicketHandlers.StringTable.щ(), start, item));
                    }
                    if (!IsValidNumber(end))
                    {
                        throw new FormatException(String.Format(PrintTicketHandlers.StringTable.щ(), end, item));
                    }
                    if (start > end)
                    {
                        throw new FormatException(String.Format(PrintTicketHandlers.StringTable.ъ(), start, end));
                    }
                    // Since start is at most end, this check comes down to the range starting
                    // above the previous item. After a single 2, a range with bounds 4 and 6 adds
                    // 4, 5 and 6, and the result is {2, 4, 5, 6}.
                    if (start <= lastNumber || end <= lastNumber)
                    {
                        throw new FormatException(String.Format(PrintTicketHandlers.StringTable.ы(), numberRange));
                    }

                    for (int n = start; n <= end; n++)
                    {
                        numbers.Add(n, n);
                    }
                    lastNumber = end;
                }
            }

            // The ordering checks keep keys unique, so SortedList.Add never meets a duplicate, and
            // the keys come out ascending.
            int[] result = new int[numbers.Keys.Count];
            numbers.Keys.CopyTo(result, 0);
            return result;
        }

        private static bool IsValidNumber(int number)
        {
            // Zero and negative numbers are rejected; the only upper limit is the range of int.
            return number > 0;
        }
    }
}
