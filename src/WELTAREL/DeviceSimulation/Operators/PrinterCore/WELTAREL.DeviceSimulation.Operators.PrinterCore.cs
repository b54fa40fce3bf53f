/*
 * Declares a lookup contract that takes a reference sheet's media size, feed edge and orientation,
 * a binding edge, and the current sheet's same three values. It returns an int paired with an
 * OrientationEnum.
 */
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib;
using static PrintTicketLib.Device.PrintTicketSchema.DocumentBindingEdgeSchema;

namespace WELTAREL.DeviceSimulation.Operators.PrinterCore
{
	public interface IImageRotateTable
	{
		Pair<int, OrientationEnum> GetImageRotateSettings(MediaSizeSetting refSheetMediaSize, EPaperFeedDirection refSheetFeedEdge, OrientationEnum refSheetOrientation, EDocumentBindingOption bindingEdge, MediaSizeSetting currentSheetMediaSize, EPaperFeedDirection currentSheetFeedEdge, OrientationEnum currentSheetOrientation);
	}
}
