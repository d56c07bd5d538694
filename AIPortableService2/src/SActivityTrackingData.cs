using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace AIPortableService2
{
	/// <summary>
	/// Структура, описывающая данные трекинга.
	/// </summary>
	[DataContract(IsReference = true)]
	public class SActivityTrackingData
	{
		#region Class public variables

		/// <summary>
		/// Даты последних взаимодействий для каждого типа взаимодействия.
		/// </summary>
		[DataMember(Order = 100)]
		public Dictionary<InteractionTypesEnum, List<DateTime>> LastInteractionDates;

		/// <summary>
		/// Дата последнего взаимодействия по всем типам.
		/// </summary>
		[DataMember]
		public DateTime? LastInteractionDate;

		/// <summary>
		/// Полная длительность активности.
		/// </summary>
		[DataMember]
		public TimeSpan TotalActiveDuration;

		/// <summary>
		/// Полная длительность
		/// </summary>
		[DataMember]
		public TimeSpan TotalDuration;
		
		/// <summary>
		/// Количество взаимодействий по всем типам.
		/// </summary>
		[DataMember]
		public Dictionary<InteractionTypesEnum, long> InteractionCounts;
		#endregion

		#region Class functions

		/// <summary>
		/// Конструктор.
		/// </summary>
		public SActivityTrackingData()
		{
			// Both dictionaries start out non-null so that callers can use them right away. Note
			// that a DataContract deserializer does not run this constructor.
			InteractionCounts      = new Dictionary<InteractionTypesEnum, long>();
			// Each list keeps times in the order they were added, oldest first, using UTC from
			// DateTime.UtcNow.
			LastInteractionDates   = new Dictionary<InteractionTypesEnum, List<DateTime>>();
		}
		#endregion
	}
}
