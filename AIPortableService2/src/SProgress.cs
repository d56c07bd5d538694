namespace AIPortableService2
{
	/// <summary>
	/// Класс для локальной обработки хода выполнения длинных операций.
	/// </summary>
	public class SProgress
	{
		#region Class public variables

		/// <summary>
		/// Общее число операций.
		/// </summary>
		public long? Total;

		/// <summary>
		/// Текущий шаг выполнения.
		/// </summary>
		public long Value;

		/// <summary>
		/// Объект, специфицирующий этап выполнения (сообщение о состоянии выполнения, например). Нужно только для удобства.
		/// Клиент может сам определить что это для него.
		/// </summary>
		public object Stage;

		/// <summary>
		/// Признак того, что выполнение уже закончено.
		/// Этот признак нужен только тем объектам, которые опрашивают SProgress.
		/// </summary>
		public bool Finished;
		#endregion

		#region Class functions

		/// <summary>
		/// Метод для потокобезопасного клонирования.
		/// </summary>
		/// <returns>Копия объекта.</returns>
		public SProgress Clone()
		{
			// Fields are written without any lock. Clone only gives a consistent copy if writers
			// lock on the same instance.
			SProgress clsResult = null;

			clsResult = new SProgress();

			// Stage is copied by reference, so the clone shares the same object with the original.
			lock (this)
			{
				clsResult.Finished  = this.Finished;
				clsResult.Stage     = this.Stage;
				clsResult.Total     = this.Total;
				clsResult.Value     = this.Value;
			}

			return clsResult;
		}
		#endregion
	}
}
