using PrintTicketLib.TalbeDex.Schema;
using System.Xml;
using PrintTicketLib.TalbeDex.PrintTicketHandler;

namespace PrintTicketLib.TalbeDex
{
	/// <summary>
	/// Duplex and booklet settings, moved to and from a print ticket through KMPageDuplexPTHandler.
	/// </summary>
	public class KMPageDuplexData : IPrintTicketData
	{
		PageDuplexSchema.EDuplexOption eDuplex;

		/// <summary>
		/// Simplex/Duplex 정보 속성 반환 및 설정
		/// </summary>
		/// <remarks></remarks>
		public PageDuplexSchema.EDuplexOption Duplex
		{
			get
			{
				return eDuplex;
			}
			set
			{
				eDuplex = value;
			}
		}

		PageDuplexSchema.EDuplexBookletBindingTypeOption eBookletBindingType;

		/// <summary>
		/// 북렛 바인딩 정보 속성 반환 및 설정
		/// </summary>
		/// <remarks></remarks>
		public PageDuplexSchema.EDuplexBookletBindingTypeOption BookletBindingType
		{
			get
			{
				return eBookletBindingType;
			}
			set
			{
				eBookletBindingType = value;
			}
		}

		bool bBookletBorderEnabled;

		/// <summary>
		/// 북렛 경계선 인쇄 사용 여부 반환 및 설정
		/// </summary>
		/// <remarks></remarks>
		public bool BookletBorderEnabled
		{
			get
			{
				return bBookletBorderEnabled;
			}
			set
			{
				bBookletBorderEnabled = value;
			}
		}

		/// <summary>
		/// 기본 생성자
		/// </summary>
		/// <remarks></remarks>
		public KMPageDuplexData()
		{
			// The defaults are simplex, the first binding type and no border.
			this.Duplex = PageDuplexSchema.EDuplexOption.EDuplexOptionMin;
			this.BookletBindingType = PageDuplexSchema.EDuplexBookletBindingTypeOption.EDuplexBookletBindingTypeOptionMin;
			this.BookletBorderEnabled = false;
		}

		/// <summary>
		/// 북렛 경계선 인쇄 사용 여부 반환
		/// </summary>
		/// <returns>북렛 경계선 인쇄 사용 여부</returns>
		/// <remarks></remarks>
		public bool IsBookletBorderEnabled()
		{
			return BookletBorderEnabled;
		}

		/// <summary>
		/// 현재 설정된 Simplex/Duplex 타입과 대조할 객체 설정값과 같은지 반환
		/// </summary>
		/// <param name="other">대조할 객체</param>
		/// <returns>현재 설정된 Simplex/Duplex 타입과 대조할 객체 설정값과 같은지 여부</returns>
		/// <remarks></remarks>
		public bool IsSameDuplexType(ref KMPageDuplexData other)
		{
			// Compares only the duplex mode; binding type and border are ignored.
			return other.Duplex == this.Duplex;
		}

		/// <summary>
		/// Duplex 사용 여부 반환
		/// </summary>
		/// <returns>Duplex 사용 여부</returns>
		/// <remarks></remarks>
		public bool IsDuplex()
		{
			return (Duplex == PageDuplexSchema.EDuplexOption.Duplex);
		}

		/// <summary>
		/// Simplex 사용 여부 반환
		/// </summary>
		/// <returns>Simplex 사용 여부</returns>
		/// <remarks></remarks>
		public bool IsSimplex()
		{
			return (Duplex == PageDuplexSchema.EDuplexOption.EDuplexOptionMin);
		}

		/// <summary>
		/// 북렛 사용 여부 반환
		/// </summary>
		/// <returns>북렛 사용 여부</returns>
		/// <remarks></remarks>
		public bool IsBooklet()
		{
			return (Duplex == PageDuplexSchema.EDuplexOption.Booklet);
		}

		/// <summary>
		/// 북렛 사용 중 인쇄용지 축소 지정 사용 여부 반환
		/// </summary>
		/// <returns>북렛 사용 중 인쇄용지 축소 지정 사용 여부</returns>
		/// <remarks></remarks>
		public bool IsBookletNoReduction()
		{
			return (Duplex == PageDuplexSchema.EDuplexOption.BookletNoReduction);
		}

		/// <summary>
		/// 기본 Simplex/Duplex 설정 값 반환
		/// </summary>
		/// <remarks></remarks>
		public void SetDefault()
		{
			Duplex = PageDuplexSchema.EDuplexOption.EDuplexOptionMin;
		}

		/// <summary>
		/// Duplex 설정 반환
		/// </summary>
		/// <remarks></remarks>
		public void SetDuplex()
		{
			this.Duplex = PageDuplexSchema.EDuplexOption.Duplex;
		}

		/// <summary>
		/// 기본 북렛 타입 설정 반환
		/// </summary>
		/// <remarks></remarks>
		public void SetDefaultBookletBindingType()
		{
			this.BookletBindingType = PageDuplexSchema.EDuplexBookletBindingTypeOption.EDuplexBookletBindingTypeOptionMin;
		}

		/// <summary>
		/// XmlDocument에 KMPageDuplexData 정보를 설정
		/// </summary>
		/// <param name="printTicket">Output XmlDocument 객체</param>
		/// <returns>결과가 성공이면 true, 실패면 false 반환</returns>
		/// <remarks></remarks>
		public bool ApplyTo(XmlDocument printTicket)
		{
			// Removes the old setting first, so SetData writes into a ticket with no earlier
			// duplex entry.
			RemoveFrom(printTicket);

			KMPageDuplexPTHandler targetPTHandler = new KMPageDuplexPTHandler(printTicket);
			targetPTHandler.SetData(this);
			
			// Always returns true; a failure in SetData shows up as an exception rather than as
			// false.
			return true;
		}

		/// <summary>
		/// XmlDocument에 KMPageDuplexData  정보를 설정하고 반환 값을 EPrintTicketResult로 반환
		/// </summary>
		/// <param name="printTicket">Output XmlDocument 객체</param>
		/// <param name="result">설정 결과를 반환, 성공하면 EPrintTicketResult.Success, 실패하면 EPrintTicketResult.Fail 반환</param>
		/// <returns>결과가 성공이면 true, 실패면 false 반환</returns>
		/// <remarks></remarks>
		public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
		{
			RemoveFrom(printTicket);

			KMPageDuplexPTHandler targetPTHandler = new KMPageDuplexPTHandler(printTicket);
			targetPTHandler.SetData(this);

			result = EPrintTicketResult.Success;

			return true;
		}


		/// <summary>
		/// XmlDocument로부터 KMPageDuplexData 정보를 읽어들이기
		/// </summary>
		/// <param name="printTicket">입력 XmlDocument 객체</param>
		/// <returns>결과가 성공이면 true, 실패면 false 반환</returns>
		/// <remarks></remarks>
		public bool RetrieveFrom(XmlDocument printTicket)
		{
			// Reads into a new object, so the fields the handler leaves unset come back as
			// defaults instead of this object's old values.
			KMPageDuplexData data = new KMPageDuplexData();
			KMPageDuplexPTHandler targetPTHandler = new KMPageDuplexPTHandler(printTicket);

			targetPTHandler.GetData(data);
			this.BookletBindingType = data.BookletBindingType;
			this.BookletBorderEnabled = data.BookletBorderEnabled;
			this.Duplex = data.Duplex;

			return true;
		}

		/// <summary>
		/// XmlDocument로부터 KMPageDuplexData  정보를 읽어들이고 반환 값을 EPrintTicketResult로 반환
		/// </summary>
		/// <param name="printTicket">입력 XmlDocument 객체</param>
		/// <param name="result">읽기 결과를 반환, 성공하면 EPrintTicketResult.Success, 실패하면 EPrintTicketResult.Fail 반환</param>
		/// <returns>결과가 성공이면 true, 실패면 false 반환</returns>
		/// <remarks></remarks>
		public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
		{
			KMPageDuplexData data = new KMPageDuplexData();
			KMPageDuplexPTHandler targetPTHandler = new KMPageDuplexPTHandler(printTicket);

			targetPTHandler.GetData(data);
			this.BookletBindingType = data.BookletBindingType;
			this.BookletBorderEnabled = data.BookletBorderEnabled;
			this.Duplex = data.Duplex;

			result = EPrintTicketResult.Success;

			return true;
		}


		/// <summary>
		/// - XmlDocument에 설정된 KMPageDuplexData  정보 제거
		/// </summary>
		/// <param name="printTicket">제거 대상이 될 XmlDocument 객체</param>
		/// <returns>결과가 성공이면 true, 실패면 false 반환</returns>
		/// <remarks></remarks>
		public bool RemoveFrom(XmlDocument printTicket)
		{
			// The result is always true whether or not the feature was present.
			KMPageDuplexPTHandler targetPTHandler = new KMPageDuplexPTHandler(printTicket);
			
			targetPTHandler.DeleteData();

			return true;
		}

		/// <summary>
		/// - XmlDocument에 설정된 KMPageDuplexData  정보 제거하고 반환 값을 EPrintTicketResult로 반환
		/// </summary>
		/// <param name="printTicket">제거 대상이 될 XmlDocument 객체</param>
		/// <param name="result">제거 결과를 반환, 성공하면 EPrintTicketResult.Success, 실패하면 EPrintTicketResult.Fail 반환</param>
		/// <returns>결과가 성공이면 true, 실패면 false 반환</returns>
		/// <remarks></remarks>
		public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
		{
			KMPageDuplexPTHandler targetPTHandler = new KMPageDuplexPTHandler(printTicket);

			targetPTHandler.DeleteData();

			result = EPrintTicketResult.Success;

			return true;
		}
	}
}
