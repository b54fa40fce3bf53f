namespace WELTAREL.PrinterLib
{
	using System;
	using System.Runtime.InteropServices;

	public partial class PrintingPreferences
	{
		private partial struct TicketBuffer
		{
			/// <summary>
			/// Allocates an unmanaged block of the given byte count for the driver to write its
			/// settings into. It must be released with freeAllocatedMemory.
			/// </summary>
			public static TicketBuffer createWithAllocatedMemory(uint size)
			{
				TicketBuffer buffer = new TicketBuffer();
				buffer.size = size;
				buffer.data = Marshal.AllocHGlobal(new IntPtr(size));
				return buffer;
			}

			/// <summary>
			/// Releases a block allocated by createWithAllocatedMemory.
			/// </summary>
			public static void freeAllocatedMemory(TicketBuffer buffer)
			{
				Marshal.FreeHGlobal(buffer.data);
			}
		}
	}
}
