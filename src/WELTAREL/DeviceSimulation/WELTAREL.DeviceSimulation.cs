/*
 * Device feature kinds, a read-only warning contract and shutdown reasons. A warning gives its
 * feature, text fields, job-wide flag, start and end device pages, and a settable visited flag.
 */
namespace WELTAREL.DeviceSimulation
{
	public enum EDeviceSimulation
	{
		Staple,
		Punch,
		Fold,
		CenterErase,
		Booklet,
		CenterStaple,
		AdfAvailable,
		AdfUnavailable,
		AdfUnable,
		FinAvailable,
		FinUnavailable,
		FinUnable,
		Unknown
	}
	public interface IDeviceWarning
	{
		EDeviceSimulation Setting
		{
			get;
		}

		string SettingString
		{
			get;
		}

		string ErrorSummary
		{
			get;
		}

		string Reason
		{
			get;
		}

		string Result
		{
			get;
		}

		/// <summary>
		/// This is only a getter; the fold processors set it through the concrete FoldDeviceWarning
		/// type.
		/// </summary>
		bool IsEntireJob
		{
			get;
		}

		uint StartDevicePage
		{
			get;
		}

		uint EndDevicePage
		{
			get;
		}

		bool IsVisited
		{
			get;
			set;
		}
	}
	public enum PrinterDeviceShutdownReason
	{
		JOB_FINISHED,
		JOB_CANCELLED,
		UNSPECIFIED
	}
}
