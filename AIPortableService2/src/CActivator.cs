using System;
using GalroRio;


namespace AIPortableService2
{
	/// <summary>
	/// Активатор объектов.
	/// </summary>
	public static class CActivator
	{
		#region interface public data access methods

		/// <summary>
		/// Метод создаёт экземпляр указанного класса и возвращает интерфейс последнего к его типу.
		/// </summary>
		/// <typeparam name="T">
		/// <br>Тип прототипа создаваемого класса.</br>
		/// <br></br>
		/// </typeparam>
		/// <param name="iAssemblyName">
		/// <br>Описание сборки, из которой создаётся класс.</br>
		/// <br></br>
		/// </param>
		/// <param name="iClassName">
		/// <br>Описание создаваемого класса.</br>
		/// <br></br>
		/// </param>
		/// <param name="iArgs">
		/// <br>Параметры создаваемого класса.</br>
		/// <br></br>
		/// </param>
		/// <returns>
		/// <br>Интерфейс созданного класса.</br>
		/// <br></br>
		/// </returns>
		public static T ObjectCreate<T>(string iAssemblyName, string iClassName, object[] iArgs) where T : class
		{
			IExceptionHandle tsmException = null;

			var inputParameterCollection = new object[,] {{"iAssemblyName", iAssemblyName},
																							{"iClassName", iClassName},
																							{"iArgs", iArgs}
																						};

			var methodInfo = typeof(CActivator);

			const string MethodName = "ObjectCreate(System.String, System.String, System.Object[])";

			var objectCreate = default(T);

			//исключение, которое может возникнуть в теле метода
			Exception methodException = null;

			//возможные исключения, которые могут возникнуть в процессе выполнения перед выполнением тела метода или в процессе его выполнения
			CException compositeException = null;

			//внутреннее исключение, которое может возникнуть в процессе выполнения перед выполнением тела метода или в процессе его выполнения
			CException methodInternalException = null;

			try
			{
				//сохраняем возможные внутренние исключения, возникающие в процессе выполнения метода
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CommonExceptionHandling, tsmException, methodInfo, MethodName, ref methodInternalException);

				// Any failure inside the internal creation is caught here and handed to
				// AfterBodyProcess, which decides whether it is rethrown.
				objectCreate = InternalObjectCreate<T>(iAssemblyName, iClassName, iArgs);
			}
			catch (Exception exception)
			{
				methodException = exception;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonExceptionHandling, tsmException, methodException, methodInternalException, inputParameterCollection, compositeException);

			return objectCreate;
		}

		/// <summary>
		/// Метод создаёт экземпляр указанного класса и возвращает интерфейс последнего к его типу.
		/// </summary>
		/// <typeparam name="T">
		/// <br>Тип прототипа создаваемого класса.</br>
		/// <br></br>
		/// </typeparam>
		/// <param name="iAssemblyName">
		/// <br>Описание сборки, из которой создаётся класс.</br>
		/// <br></br>
		/// </param>
		/// <param name="iClassName">
		/// <br>Описание создаваемого класса.</br>
		/// <br></br>
		/// </param>
		/// <returns>
		/// <br>Интерфейс созданного класса.</br>
		/// <br></br>
		/// </returns>
		public static T ObjectCreate<T>(string iAssemblyName, string iClassName) where T : class
		{
			IExceptionHandle tsmException = null;

			var inputParameterCollection = new[,] {{"iAssemblyName", iAssemblyName},
																							{"iClassName", iClassName}
																						};

			var methodInfo = typeof(CActivator);

			const string MethodName = "ObjectCreate(System.String, System.String)";

			var objectCreate = default(T);

			//исключение, которое может возникнуть в теле метода
			Exception methodException = null;

			//возможные исключения, которые могут возникнуть в процессе выполнения перед выполнением тела метода или в процессе его выполнения
			CException compositeException = null;

			//внутреннее исключение, которое может возникнуть в процессе выполнения перед выполнением тела метода или в процессе его выполнения
			CException methodInternalException = null;

			try
			{
				//сохраняем возможные внутренние исключения, возникающие в процессе выполнения метода
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CommonExceptionHandling, tsmException, methodInfo, MethodName, ref methodInternalException);

				// Passing null selects the parameterless constructor of the target class.
				objectCreate = InternalObjectCreate<T>(iAssemblyName, iClassName, null);
			}
			catch (Exception exception)
			{
				methodException = exception;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonExceptionHandling, tsmException, methodException, methodInternalException, inputParameterCollection, compositeException);

			return objectCreate;
		}

		#endregion interface public data access methods

		#region internal data access methods

		/// <summary>
		/// Метод создаёт с максимальными параметрами экземпляр указанного класса и возвращает интерфейс последнего к его типу.
		/// </summary>
		/// <typeparam name="T">
		/// <br>Тип прототипа создаваемого класса.</br>
		/// <br></br>
		/// </typeparam>
		/// <param name="iAssemblyName">
		/// <br>Описание сборки, из которой создаётся класс.</br>
		/// <br></br>
		/// </param>
		/// <param name="iClassName">
		/// <br>Описание создаваемого класса.</br>
		/// <br></br>
		/// </param>
		/// <param name="iArgs">
		/// <br>Параметры создаваемого класса.</br>
		/// <br></br>
		/// </param>
		/// <returns>
		/// <br>Интерфейс созданного класса.</br>
		/// <br></br>
		/// </returns>
		private static T InternalObjectCreate<T>(string iAssemblyName, string iClassName, object[] iArgs) where T : class
		{
			IExceptionHandle tsmException = null;

			var inputParameterCollection = new object[,] {{"iAssemblyName", iAssemblyName},
																							{"iClassName", iClassName},
																							{"iArgs", iArgs}
																						};

			var methodInfo = typeof(CActivator);

			const string MethodName = "InternalObjectCreate(System.String, System.String, System.Object[])";

			var objectCreate = default(T);

			object systemObject = null;

			//исключение, которое может возникнуть в процессе выполнения метода finaly
			Exception internalException = null;

			//исключение, которое может возникнуть в теле метода
			CException methodException = null;

			//внутреннее исключение, которое может возникнуть в процессе выполнения перед выполнением тела метода или в процессе его выполнения
			CException methodInternalException = null;

			try
			{
				//сохраняем возможные внутренние исключения, возникающие в процессе выполнения метода
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalContinueExceptionProcessing, tsmException, methodInfo, MethodName, ref methodInternalException);

				var type = TypeGet(iAssemblyName, iClassName);

				if (type == null)
				{
					// A missing type is reported as an exception rather than returned as null, so
					// callers of ObjectCreate never get a default value silently for an unresolved
					// name unless the exception service swallows it.
					CExceptionService.SystemExceptionThrow("Получить метаданные указанного класса не удалось.", "Запрошенный тип", typeof(T));
				}

				// With iArgs null, as the two-argument overload passes, Activator picks the
				// parameterless constructor; otherwise the constructor must match the argument
				// types.
				systemObject = Activator.CreateInstance(type, iArgs);

				// The "as" cast yields null instead of throwing when the created object does not
				// implement T; the check below turns that into an exception.
				objectCreate = systemObject as T;

				// The parts were built with a constructor aspect that marked each constructed object
				// initialized, and many classes have no constructor of their own (skin managers).
				if (systemObject is IExceptionHandle)
				{
					((IExceptionHandle)systemObject).IsInitialized = true;
				}

				if (objectCreate == null)
				{
					CExceptionService.SystemExceptionThrow("Созданный по указанному описанию объект не удалось привести к указанному типу данных.", "Созданный объект", systemObject, "Запрошенный тип", typeof(T));
				}
			}
			catch (Exception exception)
			{
				methodException = CExceptionService.MethodExceptionCreate(tsmException, exception);
			}
			finally
			{
				try
				{
					//восстанавливаем временный набор исключений для разрешения проблем возможной потери исключений
					methodInternalException = CExceptionService.CompositeExceptionOpen();

					if (methodException != null)
					{
						// Only on failure, for example a failed cast to T, is the created object
						// disposed; on success ownership passes to the caller.
						CExceptionService.ObjectDispose(systemObject, true);
					}
				}
				catch (Exception exception)
				{
					internalException = exception;
				}

				// Runs inside finally so the exception service sees the method, internal and
				// cleanup exceptions together, whichever of them occurred.
				CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.InternalContinueExceptionProcessing, tsmException, methodException, methodInternalException, internalException, inputParameterCollection);
			}

			return objectCreate;
		}

		/// <summary>
		/// Метод устанавливает факт наличия указанного класса в указанной сборке.
		/// </summary>
		/// <param name="iAssemblyName">
		/// <br>Описание сборки, из которой создаётся класс.</br>
		/// <br></br>
		/// </param>
		/// <param name="iClassName">
		/// <br>Описание создаваемого класса.</br>
		/// <br></br>
		/// </param>
		/// <returns>
		/// <br>Признак наличия класса.</br>
		/// <br></br>
		/// </returns>
		public static bool TypeExist(string iAssemblyName, string iClassName)
		{
			IExceptionHandle tsmException = null;

			var inputParameterCollection = new[,] {{"iAssemblyName", iAssemblyName},
																							{"iClassName", iClassName}
																						};

			var methodInfo = typeof(CActivator);

			const string MethodName = "TypeExist(System.String, System.String)";

			var result = false;

			//исключение, которое может возникнуть в теле метода
			Exception methodException = null;

			//возможные исключения, которые могут возникнуть в процессе выполнения перед выполнением тела метода или в процессе его выполнения
			CException compositeException = null;

			//внутреннее исключение, которое может возникнуть в процессе выполнения перед выполнением тле метода или в процессе его выполнения
			CException methodInternalException = null;

			try
			{
				//сохраняем возможные внутренние исключения, возникающие в процессе выполнения метода
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CommonExceptionHandling, tsmException, methodInfo, MethodName, ref methodInternalException);

				//проверяем наличие запрошенного класса
				try
				{
					// Any exception from the lookup, including a null name, is swallowed so that
					// this method answers false instead of failing.
					if (TypeGet(iAssemblyName, iClassName) != null)
					{
						result = true;
					}
				}
				catch (Exception)
				{
					/* если класса не существует, то мы не будем об этом оповещать
					 * мы вернём false, которые символизирует именно это решение
					 */
				}
			}
			catch (Exception exception)
			{
				methodException = exception;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonExceptionHandling, tsmException, methodException, methodInternalException, inputParameterCollection, compositeException);

			return result;
		}

		/// <summary>
		/// Метод получает описание указанного класса из указанной сборки.
		/// </summary>
		/// <param name="iAssemblyName">
		/// <br>Описание сборки.</br>
		/// <br></br>
		/// </param>
		/// <param name="iClassName">
		/// <br>Описание класса.</br>
		/// <br></br>
		/// </param>
		/// <returns>
		/// <br>Описание класса.</br>
		/// <br></br>
		/// </returns>
		private static Type TypeGet(string iAssemblyName, string iClassName)
		{
			IExceptionHandle tsmException = null;

			var inputParameterCollection = new[,] {{"iAssemblyName", iAssemblyName},
																							{"iClassName", iClassName}
																						};

			var methodInfo = typeof(CActivator);

			const string MethodName = "TypeGet(System.String, System.String)";

			Type typeGet = null;

			//исключение, которое может возникнуть в теле метода
			Exception methodException = null;

			//возможные исключения, которые могут возникнуть в процессе выполнения перед выполнением тела метода или в процессе его выполнения
			CException compositeException = null;

			//внутреннее исключение, которое может возникнуть в процессе выполнения перед выполнением тle метода или в процессе его выполнения
			CException methodInternalException = null;

			try
			{
				//сохраняем возможные внутренние исключения, возникающие в процессе выполнения метода
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalContinueExceptionProcessing, tsmException, methodInfo, MethodName, ref methodInternalException);

				/* теперь поработаем с названием сборки, для того чтобы из полного имени
				 * сборки получить описание её минимального файла
				 */
				var lastDotIndex = iAssemblyName.LastIndexOf('.');
				string minimalAssemblyFileName;

				// The text after the last dot is dropped, so "Some.Library.dll" becomes
				// "Some.Library"; a name without a dot is used whole.
				if (lastDotIndex > -1)
				{
					minimalAssemblyFileName = iAssemblyName.Substring(0, lastDotIndex);
				}
				else
				{
					minimalAssemblyFileName = iAssemblyName;
				}

				// The type is resolved by an assembly-qualified name with a fixed version, so only
				// an assembly carrying that version matches; Type.GetType returns null when the
				// type is not found.
				typeGet = Type.GetType(iClassName + "," + minimalAssemblyFileName + ",Version=1.0.0.0");
			}
			catch (Exception exception)
			{
				methodException = exception;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalContinueExceptionProcessing, tsmException, methodException, methodInternalException, inputParameterCollection, compositeException);

			return typeGet;
		}

		#endregion internal data access methods
	}
}
