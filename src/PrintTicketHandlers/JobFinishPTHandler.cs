using System.Xml;
using PrintTicketLib;
using PrintTicketLib.Device;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;

namespace PrintTicketHandlers
{
	internal partial class JobFinishPTHandler : PTHandler, IPrintTicketHandler<JobFinishData>
	{
		public JobFinishPTHandler(XmlDocument printTicket) : base(ref printTicket)
		{
		}

		public void Get(ref JobFinishData data)
		{
			data.JobFinish = this.GetJobFinish();
		}

		public void Set(ref JobFinishData data)
		{
			// Deleting before appending keeps a single finishing feature in the ticket.
			Delete();
			XmlElement elem = this.SetJobFinish(data.JobFinish);
			this.AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, elem);
		}

		public void Delete()
		{
			// Finishing is a maker feature, so it is deleted through DeleteKmFeature rather than
			// the public schema path.
			this.DeleteKmFeature(JobFinishSchema.JOBFINISH_FEATURE);
		}

		/// <summary>
		/// Reads the finishing option; an option missing from the ticket or not in the option table
		/// gives the Min value.
		/// </summary>
		private JobFinishSchema.EJobFinishOption GetJobFinish()
		{
			string strOption;
			GetKmFeatureValue(JobFinishSchema.JOBFINISH_FEATURE, out strOption);
			return (JobFinishSchema.EJobFinishOption)GetOptionIndex(strOption, JobFinishSchema.JOBFINISH_OPTIONS);
		}

		/// <summary>
		/// Builds the finishing feature node with the option named by the enum value.
		/// </summary>
		private XmlElement SetJobFinish(JobFinishSchema.EJobFinishOption option)
		{
			XmlElement featureElement, optionElement;
			CreateKmNamedFeature(JobFinishSchema.JOBFINISH_FEATURE, JobFinishSchema.JOBFINISH_OPTIONS[(int)option], out featureElement, out optionElement);
			return featureElement;
		}
	}
}
