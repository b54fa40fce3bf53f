using PrintTicketLib.Device.PrintTicketSchema;
using System.Xml;


namespace PrintTicketLib.Device.PrintSettingsData
{
	/// <summary>
	/// Job name setting; all operations go through a fresh JobNamePTHandler for each ticket.
	/// </summary>
	public class JobNameData : IPrintTicketData
	{
		/// <summary>
		/// 기본 생성자
		/// </summary>
		/// <remarks></remarks>
		public JobNameData()
		{
		}

		/// <summary>
		/// 현재 작업의 이름 속성
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public string JobName { get; set; }

		/// <summary>
		/// XmlDocument로부터 JobNameData 정보를 읽어들이기
		/// </summary>
		/// <param name="printTicket">입력 XmlDocument 객체</param>
		/// <returns>결과가 성공이면 true, 실패면 false 반환</returns>
		/// <remarks></remarks>
		public bool RetrieveFrom(XmlDocument printTicket)
		{
			EPrintTicketResult result;

			return RetrieveFrom(printTicket, out result);
		}

		/// <summary>
		/// XmlDocument로부터 JobNameData 정보를 읽어들이고 반환 값을 EPrintTicketResult로 반환
		/// </summary>
		/// <param name="printTicket">입력 XmlDocument 객체</param>
		/// <param name="result">읽기 결과를 반환, 성공하면 EPrintTicketResult.Success, 실패하면 EPrintTicketResult.Fail 반환</param>
		/// <returns>결과가 성공이면 true, 실패면 false 반환</returns>
		/// <remarks></remarks>
		public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
		{
			// Reads into a new object, so JobName is replaced only when the read reports success.
			JobNameData data = new JobNameData();

			if (DoRetrieveFrom(data, printTicket, out result))
			{
				JobName = data.JobName;

				return true;
			}

			return false;
		}

		/// <summary>
		/// XmlDocument에 JobNameData 정보를 설정
		/// </summary>
		/// <param name="printTicket">Output XmlDocument 객체</param>
		/// <returns>결과가 성공이면 true, 실패면 false 반환</returns>
		/// <remarks></remarks>
		public bool ApplyTo(XmlDocument printTicket)
		{
			EPrintTicketResult result;

			return ApplyTo(printTicket, out result);
		}

		/// <summary>
		/// XmlDocument에 JobNameData  정보를 설정하고 반환 값을 EPrintTicketResult로 반환
		/// </summary>
		/// <param name="printTicket">Output XmlDocument 객체</param>
		/// <param name="result">설정 결과를 반환, 성공하면 EPrintTicketResult.Success, 실패하면 EPrintTicketResult.Fail 반환</param>
		/// <returns>결과가 성공이면 true, 실패면 false 반환</returns>
		/// <remarks></remarks>
		public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
		{
			// Passes this directly; any changes the handler makes through the ref parameter affect
			// only the local copy of the reference.
			JobNameData data = this;

			return DoApplyTo(data, printTicket, out result);
		}


		/// <summary>
		/// XmlDocument에 설정된 JobNameData  정보 제거
		/// </summary>
		/// <param name="printTicket">제거 대상이 될 XmlDocument 객체</param>
		/// <returns>결과가 성공이면 true, 실패면 false 반환</returns>
		/// <remarks></remarks>
		public bool RemoveFrom(XmlDocument printTicket)
		{
			EPrintTicketResult result;

			return RemoveFrom(printTicket, out result);
		}

		/// <summary>
		/// XmlDocument에 설정된 JobNameData  정보 제거하고 반환 값을 EPrintTicketResult로 반환
		/// </summary>
		/// <param name="printTicket">제거 대상이 될 XmlDocument 객체</param>
		/// <param name="result">제거 결과를 반환, 성공하면 EPrintTicketResult.Success, 실패하면 EPrintTicketResult.Fail 반환</param>
		/// <returns>결과가 성공이면 true, 실패면 false 반환</returns>
		/// <remarks></remarks>
		public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
		{
			return DoRemoveFrom(printTicket, out result);
		}

		/// <summary>
		/// XmlDocument로부터 JobNameData  정보를 읽어들이고 반환 값을 EPrintTicketResult로 반환
		/// </summary>
		/// <param name="data">읽어들인 정보를 담을 JobNameData 개체</param>
		/// <param name="printTicket">입력 XmlDocument 객체</param>
		/// <param name="result">읽기 결과를 반환, 성공하면 EPrintTicketResult.Success, 실패하면 EPrintTicketResult.Fail 반환</param>
		/// <returns>결과가 성공이면 true, 실패면 false 반환</returns>
		/// <remarks></remarks>
		private bool DoRetrieveFrom(JobNameData data, XmlDocument printTicket, out EPrintTicketResult result)
		{
			// The result is always Success, so a handler failure comes out as an exception.
			DoGetTargetPTHandler(printTicket).Get(ref data);
			result = EPrintTicketResult.Success;
			
			return true;
		}

		/// <summary>
		/// XmlDocument에 JobNameData  정보를 설정하고 반환 값을 EPrintTicketResult로 반환
		/// </summary>
		/// <param name="data">설정할 JobNameData  정보</param>
		/// <param name="printTicket">Output XmlDocument 객체</param>
		/// <param name="result">설정 결과를 반환, 성공하면 EPrintTicketResult.Success, 실패하면 EPrintTicketResult.Fail 반환</param>
		/// <returns>결과가 성공이면 true, 실패면 false 반환</returns>
		/// <remarks></remarks>
		private bool DoApplyTo(JobNameData data, XmlDocument printTicket, out EPrintTicketResult result)
		{
			DoGetTargetPTHandler(printTicket).Set(ref data);
			result = EPrintTicketResult.Success;
			
			return true;
		}

		/// <summary>
		/// XmlDocument에 설정된 JobNameData  정보 제거하고 반환 값을 EPrintTicketResult로 반환
		/// </summary>
		/// <param name="printTicket">제거 대상이 될 XmlDocument 객체</param>
		/// <param name="result">제거 결과를 반환, 성공하면 EPrintTicketResult.Success, 실패하면 EPrintTicketResult.Fail 반환</param>
		/// <returns>결과가 성공이면 true, 실패면 false 반환</returns>
		/// <remarks></remarks>
		private bool DoRemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
		{
			DoGetTargetPTHandler(printTicket).Delete();
			result = EPrintTicketResult.Success;
			
			return true;
		}

		/// <summary>
		/// PTHandler 선언부 처리
		/// </summary>
		/// <param name="printTicket">PTHandler에 넘겨줄 ElteVikTicket XmlDocument 개체</param>
		/// <returns></returns>
		/// <remarks></remarks>
		private IPrintTicketHandler<JobNameData> DoGetTargetPTHandler(XmlDocument printTicket)
		{
			// A new handler is made on every call, so no state is carried from one ticket to the
			// next.
			return new PrintTicketHandlers.JobNamePTHandler(printTicket);
		}
	}
}
