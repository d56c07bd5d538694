/*
 * Turns an XML settings string into a tree of SSettingsNode objects and reads values back out of
 * that tree. SettingsRead parses the text and hands its root element to SettingsNodeCreate, which
 * calls itself for each child element. SettingsParameterValueGet reads one attribute value from a
 * built node and converts it to the requested type. DelimitedParameterTryParse splits key/value
 * strings on its own. Each method calls BeforeBodyProcess first and catches any exception from its
 * body. It passes that exception to AfterBodyProcess and only then returns its result.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;

using GalroRio;


namespace AIPortableService2
{
	/// <summary>Чтение файлов и строк настроек</summary>
	public static class CSettingsReader
	{
		/// <summary>Считывание настроек в виде объекта</summary>
		/// <param name="iData">Данные с параметрами</param>
		/// <returns>Объект с описанием настроек</returns>
		public static SSettingsNode SettingsRead(string iData)
		{
			IExceptionHandle clsExceptionHandle	= null;
			var arrParameters				= new object[,] { { "iData", iData } };
			SSettingsNode retClsNode			= null;
			Exception clsBodyException			= null;
			CException clsResultException		= null;
			CException clsMethodException		= null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EXTERNAL, clsExceptionHandle, typeof(CSettingsReader), "SettingsRead(System.String)", ref clsMethodException);

				// PreserveWhitespace keeps whitespace-only text nodes, so SettingsNodeCreate can
				// tell them apart from real text. Elements() yields only the document's top-level
				// elements.
				foreach(var clsNode in XDocument.Parse(iData, LoadOptions.PreserveWhitespace).Elements())
				{
					if(clsNode.NodeType == XmlNodeType.Element)
					{
						// A second top-level element triggers the "more than one root node" error
						// instead of replacing the first one.
						if(retClsNode != null)
							CExceptionService.SystemExceptionThrow("В настройках больше одного корневого узла.");

						retClsNode = SettingsNodeCreate(clsNode);
					}
					else
						if(clsNode.NodeType != XmlNodeType.XmlDeclaration && clsNode.NodeType != XmlNodeType.Comment && clsNode.NodeType != XmlNodeType.DocumentType)
							CExceptionService.SystemExceptionThrow("В настройках xml-узлы необрабатываемого типа.", "clsNode.NodeType", clsNode.NodeType);
				}

				// An input with no root element at all is reported here, so a successful call
				// never returns null.
				if(retClsNode == null)
					CExceptionService.SystemExceptionThrow("В настройках нет ни одного корневого узла.");
			}
			catch(Exception clsException)
			{
				// The exception is kept rather than rethrown, so that AfterBodyProcess decides
				// what happens next. If it returns, whatever retClsNode held at that moment is
				// returned.
				clsBodyException = clsException;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EXTERNAL, clsExceptionHandle, clsBodyException, clsMethodException, arrParameters, clsResultException);

			return retClsNode;
		}

		/// <summary>Разделение строки с параметром из вида "{ключ}[функция разделения]{значение}" на ключ и значение</summary>
		/// <param name="iValueToParse">Строка для разделения</param>
		/// <param name="iDelimiter">Функция разделения</param>
		/// <param name="oKey">Ключ параметра</param>
		/// <param name="oValue">Значение параметра</param>
		/// <returns>Успешность разделения строки на ключ и значение</returns>
		public static bool DelimitedParameterTryParse(string iValueToParse, string iDelimiter, out string oKey, out string oValue)
		{
			IExceptionHandle clsExceptionHandle	= null;
			var arrParameters				= new object[,] { { "iValueToParse", iValueToParse }, { "iDelimiter", iDelimiter } };
			bool blnRetSuccess				= false;
			string strKey					= null;
			string strValue					= null;
			Exception clsBodyException			= null;
			CException clsResultException		= null;
			CException clsMethodException		= null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EXTERNAL, clsExceptionHandle, typeof(CSettingsReader), "DelimitedParameterTryParse(System.String, System.String, System.String, System.String)", ref clsMethodException);

				if(!string.IsNullOrEmpty(iValueToParse))
				{
					var intDelimiterPosition = iValueToParse.IndexOf(iDelimiter);

					// A result greater than zero rules out both a missing delimiter (-1) and an
					// empty key (delimiter at position 0). Both of those cases return false with a
					// null key and value.
					if(intDelimiterPosition > 0)
					{
						strKey = iValueToParse.Substring(0, intDelimiterPosition);

						blnRetSuccess = true;

						// The value is taken only when at least one character follows the
						// delimiter. For "a=b" with "=", the position is 1 and the value starts at
						// 2, and 2 <= 2 gives "b". For "a=", 2 <= 1 fails, so the call succeeds
						// with key "a" and a null value.
						if(intDelimiterPosition + iDelimiter.Length <= iValueToParse.Length - 1)
							strValue = iValueToParse.Substring(intDelimiterPosition + iDelimiter.Length, iValueToParse.Length - (intDelimiterPosition + iDelimiter.Length));
					}
				}
			}
			catch(Exception clsException)
			{
				clsBodyException = clsException;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EXTERNAL, clsExceptionHandle, clsBodyException, clsMethodException, arrParameters, clsResultException);

			// The out parameters are assigned after AfterBodyProcess, so they are always set, even
			// when the body threw.
			oKey	= strKey;
			oValue	= strValue;

			return blnRetSuccess;
		}

		/// <summary>Считывание значения параметра узла из описания настроек</summary>
		/// <typeparam name="T">Тип значения параметра</typeparam>
		/// <param name="iNode">Узел, из которого требуется получить значение параметра</param>
		/// <param name="iParameterName">Имя параметра, значение которого требуется считать</param>
		/// <returns>Значение параметра, записанное в описание настроек</returns>
		public static T SettingsParameterValueGet<T>(SSettingsNode iNode, string iParameterName)
		{
			IExceptionHandle clsExceptionHandle	= null;
			var arrParameters				= new object[,] { { "iNode", iNode }, { "iParameterName", iParameterName } };
			T retTValue					= default(T);
			Exception clsBodyException			= null;
			CException clsResultException		= null;
			CException clsMethodException		= null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EXTERNAL, clsExceptionHandle, typeof(CSettingsReader), "SettingsParameterValueGet(AIPortableService2.SSettingsNode, System.String)", ref clsMethodException);

				if(iNode == null)				CExceptionService.SystemExceptionThrow("Не указана ссылка на узел настроек.");
				if(string.IsNullOrWhiteSpace(iParameterName))	CExceptionService.SystemExceptionThrow("В качестве имени параметра указано некорректное значение.", "iParameterName", iParameterName);

				string strValue;

				// A missing parameter is not an error here: strValue stays null and is passed on
				// to the conversion.
				iNode.Params.TryGetValue(iParameterName, out strValue);
				// The conversion runs in two stages: the string is converted toward T first, and
				// that result then goes through ValueConvert<T>.
				retTValue = CConverter.ValueConvert<T>(CConverter.StringValueConvert<T>(strValue));
			}
			catch(Exception clsException)
			{
				clsBodyException = clsException;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EXTERNAL, clsExceptionHandle, clsBodyException, clsMethodException, arrParameters, clsResultException);

			return retTValue;
		}


		static SSettingsNode SettingsNodeCreate(XElement iXmlNode)
		{
			IExceptionHandle clsExceptionHandle	= null;
			var arrParameters				= new object[,] { { "iXmlNode", iXmlNode } };
			SSettingsNode retClsNode			= null;
			Exception clsBodyException			= null;
			CException clsResultException		= null;
			CException clsMethodException		= null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DEFAULT, clsExceptionHandle, typeof(CSettingsReader), "SettingsNodeCreate(System.Xml.Linq.XElement)", ref clsMethodException);

				retClsNode = new SSettingsNode();
				retClsNode.Name = iXmlNode.Name.LocalName;

				// Attributes are keyed by local name only, so Add throws on two attributes that
				// share a local name, such as the same name in different namespaces.
				foreach(var clsAttribute in iXmlNode.Attributes())
					retClsNode.Params.Add(clsAttribute.Name.LocalName, clsAttribute.Value);

				// Value defaults to an empty string, so nodes holding only child elements or
				// whitespace get "" rather than null.
				retClsNode.Value = string.Empty;

				var blnSetValueProperty = false;
				// Child elements are built recursively and grouped by name. Each group is a list
				// that keeps the children in document order, so repeated elements with the same
				// name are all preserved.
				foreach(var clsNode in iXmlNode.Nodes())
				{
					if(clsNode is XElement)
					{
						var clsChildNode = SettingsNodeCreate(clsNode as XElement);

						List<SSettingsNode> rlstChildrenNode	= null;
						// The lambda creates a new list and registers it under the child's name.
						// It runs only the first time that name appears in this node.
						var gainChildNodeContainReplaceByAdd	= new Action(() => { rlstChildrenNode = new List<SSettingsNode>(); retClsNode.Children.Add(clsChildNode.Name, rlstChildrenNode); });

						if(retClsNode.Children.ContainsKey(clsChildNode.Name))	rlstChildrenNode = retClsNode.Children[clsChildNode.Name];
						else										gainChildNodeContainReplaceByAdd();

						rlstChildrenNode.Add(clsChildNode);
					}
					else
						if(clsNode is XText)
						{
							// Only a direct text child that is not pure whitespace marks the node
							// as having a value. XText also covers CDATA sections.
							if(!string.IsNullOrWhiteSpace((clsNode as XText).Value))	blnSetValueProperty = true;
						}
				}

				// XElement.Value joins the text of all descendants, not only the direct text. For
				// example, <a> x <b>y</b></a> gives " x y", which is trimmed to "x y".
				if(blnSetValueProperty)	retClsNode.Value = iXmlNode.Value.Trim();
			}
			catch(Exception clsException)
			{
				clsBodyException = clsException;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DEFAULT, clsExceptionHandle, clsBodyException, clsMethodException, arrParameters, clsResultException);

			return retClsNode;
		}
	}
}
