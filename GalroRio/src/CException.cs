/*
 * Represents an error as a tree of CException nodes linked by ParentException and ChildExceptions.
 * Every constructor runs Initialize, which sets defaults, a new ID, and the thread id and UTC
 * timestamp as parameters. ChildExceptionAdd turns any Exception, with its inner and aggregated
 * exceptions, into child nodes recursively. StatusGet folds the leaves' states into one tree
 * status, and LeafExceptionsGet collects those leaves. ToString serializes the tree through
 * CExceptionService and throws a plain Exception if that fails.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

using System.Threading;

namespace GalroRio
{
	public partial class CException: Exception
	{
		/// <summary>
		/// Set to etUnexpected by Initialize; a leaf of type etUser reports etsUser whatever
		/// IsHandled says.
		/// </summary>
		public ExceptionTypesEnum Type;
		
		/// <summary>
		/// Дополнительные параметры 
		/// </summary>
		public Dictionary<string, System.Object> Parameters;
		

		/// <summary>
		/// Родительский экцепшн.
		/// </summary>
		public CException ParentException;
		
		
		/// <summary>
		/// Дочерние экцепшны.
		/// </summary>
		public List<CException> ChildExceptions;
		
		
		/// <summary>
		/// Метод, в котором произошла ошибка.
		/// </summary>
		public SMethodInfo MethodInfo;
		
		
		/// <summary>
		/// Полное имя метода, в котором произошла ошибка.
		/// </summary>
		public string Source;
		
		
		/// <summary>
		/// Ошибка была обработана пользователем? 
		/// </summary>
		public bool IsHandled;
		
		
		/// <summary>
		/// Уникальный идентификатор.
		/// </summary>
		public Guid ID;

		
		
		internal CException()
		{
			Initialize();
		}
		

		
		internal CException(string iDescription): base(iDescription)
		{
			Initialize();
		}
		
		
		
		internal CException(string iDescription, Exception iInnerException): base(iDescription, iInnerException)
		{
			Initialize();

			// Параметры одного экцепшна перемещаем аккуратно в другой.
			int i = 0;
			// iInnerException must be non-null, since its Data is enumerated here.
			foreach (System.Collections.DictionaryEntry de in iInnerException.Data)
			{
				// The running index keeps entries apart and marks their origin: Data keys "A" and
				// "B" become "0_A" and "1_B".
				string key = i.ToString() + '_' + de.Key.ToString();
				ParameterAdd(key, de.Value);
				i++;
			}
		}
		
		
		
		public void ChildExceptionAdd(Exception iChildException)
		{
			// A CException argument is attached as the same instance, and its ParentException is
			// overwritten; any other exception is wrapped in a new etUnexpected node.
			CException childException = iChildException as CException;
			if (childException == null)
			{
				childException = new CException(iChildException.Message, iChildException);
				childException.Type = ExceptionTypesEnum.etUnexpected;

				// Source is built from the innermost name outward, so it reads assembly, then
				// type, then method, each joined by a dot; without a stack trace it stays null.
				if (iChildException.StackTrace != null)
				{
					SMethodInfo methodInfo = CExceptionService.ExceptionLeafMethodInfoGetCallback(iChildException);
					
					if (methodInfo != null)
					{
						childException.Source = CExceptionService.MethodNameGet(methodInfo);

						if (methodInfo.ReflectedType != null)
						{
							string typeName = CExceptionService.TypeNameGet(methodInfo.ReflectedType);
							childException.Source = typeName + '.' + childException.Source;
							
							Assembly assembly = methodInfo.ReflectedType.Assembly;
							if (assembly != null)
							{
								string assemblyName = CExceptionService.AssemblyNameGet(assembly);
								childException.Source = assemblyName + '.' + childException.Source;
							}
						}
					}
				}
			} 
			
			
			childException.ParentException = this;
			ChildExceptions.Add(childException);
			
			
			// The inner exception becomes a child of the new node, not of this one, so a chain
			// A→B→C becomes nested nodes three levels deep.
			if (iChildException.InnerException != null)
			{
				childException.ChildExceptionAdd(iChildException.InnerException);
			} 
			
			
			if (iChildException is AggregateException)
			{
				AggregateException aggregateException = (AggregateException)iChildException;
				if (aggregateException.InnerExceptions != null)
				{
					foreach (Exception innerException in aggregateException.InnerExceptions)
					{
						childException.ChildExceptionAdd(innerException);
					} 
				}
			}

			// Стек уже содержится в базовых экцепшнах.
			if (!(iChildException is CException))
			{
				// Added after the recursion; if "Stack" is already taken, ParameterAdd stores the
				// trace under "Stack_01".
				childException.ParameterAdd("Stack", iChildException.StackTrace);
			}
		}
		
		
		/// <summary>
		/// Используется, когда заходим в блок и хотим записать ошибку. Но там уже есть дочерние ошибки, которые мы хотим сохранить в дочерние экцепшны.
		/// </summary>
		public void ChildExceptionsAdd(List<CException> iChildExceptions)
		{
			// The nodes are re-parented to this one but are not removed from any list they are
			// already in.
			foreach (CException childException in iChildExceptions)
			{
				ChildExceptions.Add(childException);
				childException.ParentException = this;
			} 
		}
		
		
		/// <summary>
		/// Never overwrites a value: a second "Stack" becomes "Stack_01", a third "Stack_02"; after
		/// 99 the suffix grows to "_100".
		/// </summary>
		public void ParameterAdd(string iParameterName, System.Object iParameterValue)
		{
			string key = iParameterName;
			long i = 0;
			while (Parameters.ContainsKey(key))
			{
				i++;
				key = iParameterName + "_" + i.ToString("00");
			} 
			Parameters.Add(key, iParameterValue);
		}
		
		
		
		public ExceptionTreeStatusesEnum StatusGet()
		{
			return InternalStatusGet(this);
		}
		
		
		public List<CException> LeafExceptionsGet()
		{
			List<CException> result = new List<CException>();
			LeafExceptionsAdd(result, this);
			return result;
		}
		
		
		/// <summary>
		/// Depth-first in child order; a node with no children is its own leaf, so a lone exception
		/// returns a list with just itself.
		/// </summary>
		private void LeafExceptionsAdd(List<CException> iList, CException iException)
		{
			if (iException.ChildExceptions.Count == 0)
			{
				iList.Add(iException);
				return;
			} 
			foreach (CException childException in iException.ChildExceptions)
			{
				LeafExceptionsAdd(iList, childException);
			}
		}
		
		
		/// <summary>
		/// Precedence is Unhandled over Handled over User. Children User then Handled give
		/// etsSystemHandled; Handled then User stays etsSystemHandled; any Unhandled child stops
		/// the scan. A leaf never yields etsNone, so etsNone only holds until the first child is
		/// seen.
		/// </summary>
		private ExceptionTreeStatusesEnum InternalStatusGet(CException iException)
		{
			ExceptionTreeStatusesEnum result = ExceptionTreeStatusesEnum.etsNone;
			if (iException.ChildExceptions.Count == 0)
			{
				if (iException.Type == ExceptionTypesEnum.etUser)
				{
					result = ExceptionTreeStatusesEnum.etsUser;
				}
				else if (iException.IsHandled)
				{
					result = ExceptionTreeStatusesEnum.etsSystemHandled;
				}
				else
				{
					result = ExceptionTreeStatusesEnum.etsSystemUnHandled;
				}; 
			}
			else
			{
				foreach (CException childException in iException.ChildExceptions)
				{
					ExceptionTreeStatusesEnum childStatus = InternalStatusGet(childException);
					if (result == ExceptionTreeStatusesEnum.etsNone)
					{
						result = childStatus;
					}
					else if ((childStatus == ExceptionTreeStatusesEnum.etsSystemHandled) && (result == ExceptionTreeStatusesEnum.etsUser))
					{
						result = ExceptionTreeStatusesEnum.etsSystemHandled;
					}
					else if (childStatus == ExceptionTreeStatusesEnum.etsSystemUnHandled)
					{
						result = ExceptionTreeStatusesEnum.etsSystemUnHandled;
                        break;
					}
				} 
			}


            return result;
        }

		
		/// <summary>
		/// Resets every field, so each constructor must call it before touching Parameters or
		/// ChildExceptions.
		/// </summary>
		private void Initialize()
		{
			Type = ExceptionTypesEnum.etUnexpected;
			ParentException = null;
			MethodInfo = null;
			ChildExceptions = new List<CException>();
			Parameters = new Dictionary<string, System.Object>();
			IsHandled = false;
			Source = null;
			ID = Guid.NewGuid();
			
			
			// Added first, so these two take plain keys; parameters copied later from a wrapped
			// exception use prefixed keys.
			ParameterAdd("ManagedThreadId", Thread.CurrentThread.ManagedThreadId);
			ParameterAdd("Timestamp", DateTime.UtcNow);
		}
		
		
		 
        /// <summary>
        /// Returns the serializer's bytes decoded as UTF-8 and gives no fallback text: any failure
        /// ends in a new exception.
        /// </summary>
        public override string ToString()
        {
            
            string result = null;
            
            try
            {
                SExceptionInfo exceptionInfo = CExceptionService.ExceptionInfoGet(this);
                byte[] sr = CExceptionService.Serializer.ObjectSerialize(exceptionInfo, true, null);
                result = Encoding.UTF8.GetString(sr, 0, sr.Length);
            }
            catch (Exception e)
            {
                string typeMessages = string.Empty;
                Exception inner = null;
                
                try
                {
                    // For a CException failure only its leaf messages are gathered, one per line,
                    // and no inner exception is kept; any other failure keeps its message and
                    // becomes the inner exception.
                    if (e is CException)
                    {
                        foreach (CException exception in ((CException)e).LeafExceptionsGet())
                        {
                            if (typeMessages.Length > 0)
                                typeMessages += Environment.NewLine;
                            
                            typeMessages += exception.Message;
                        }
                    }
                    else 
                    {
                        typeMessages = e.Message;
                        inner = e;
                    }
                }
                catch
                { 
                } 
                
                string message = "При получении строкового представления ошибки произошла ошибка.";
                if (typeMessages.Length > 0)
                {
                    message += Environment.NewLine + Environment.NewLine + "Информация об ошибке, которая произошла при получении строкового представления:" + Environment.NewLine + typeMessages;
                }
                throw new Exception(message, inner);
            }
            
            return result;
        }
	}
	
	
	
}
