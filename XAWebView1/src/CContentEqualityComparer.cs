/*
 * Decides whether two web contents are the same, so that a navigation can be skipped when nothing
 * changed. Equals compares the start page, the anchor and two dictionaries of related files.
 * RelatedFilesCompare checks those dictionaries in two ways: static files by byte length only, and
 * dynamic files by full byte content. Both methods pass their pair to CComparer.Equals with a
 * delegate that holds the field-by-field rule.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;

namespace XAWebView1
{
	internal static class CContentEqualityComparer
	{
		public static Boolean Equals(SWebContent iContent1, SWebContent iContent2)
		{
			CExceptionService.BeforeBodyProcessEx(
				MethodErrorHandleTypesEnum.Method,
				null,
				new Object[,] { { "iContent1", iContent1 }, { "iContent2", iContent2 } });

			Boolean lcResult = default(Boolean); //OUT

			// The delegate holds the field rule; the pair itself goes to CComparer.Equals.
			lcResult = CComparer.Equals<SWebContent>(iContent1, iContent2, delegate (SWebContent iX, SWebContent iY)
						{
							Boolean lcEqual = default(Boolean);

							// The start page is compared ignoring case, so "Index.html" matches
							// "index.html". Related files count only after the start page and
							// anchor match.
							lcEqual =
								iX.StartPage.Equals(iY.StartPage, StringComparison.CurrentCultureIgnoreCase) &&
								iX.Anchor == iY.Anchor &&
								RelatedFilesCompare(iX.StaticRelatedFiles, iY.StaticRelatedFiles, false) &&
								RelatedFilesCompare(iX.DynamicRelatedFiles, iY.DynamicRelatedFiles, true);

							return lcEqual;
						});

			CExceptionService.AfterBodyProcess();

			return lcResult;
		}

		/// <summary>
		/// Both dictionaries map a URL key to file bytes. iCompareByteArray picks a comparison by
		/// content (true) or by length only (false).
		/// </summary>
		private static Boolean RelatedFilesCompare(
			Dictionary<String, Byte[]> iDic1, 
			Dictionary<String, Byte[]> iDic2, 
			Boolean iCompareByteArray)
		{
			CExceptionService.BeforeBodyProcessEx(
				MethodErrorHandleTypesEnum.EventInvoke,
				null,
				new Object[,] { { "iDic1", iDic1 }, { "iDic2", iDic2 }, { "iCompareByteArray", iCompareByteArray } });

			Boolean lcResult = default(Boolean); //OUT

			lcResult = CComparer.Equals<Dictionary<String, Byte[]>>(iDic1, iDic2, delegate (Dictionary<String, Byte[]> iX, Dictionary<String, Byte[]> iY)
						{
							// With equal counts, finding every key of iX in iY proves that the two
							// key sets are identical.
							Boolean lcEqual = iX.Count == iY.Count;

							if (lcEqual)
							{
								foreach (String lcWS in iX.Keys)
								{
									if (!iY.ContainsKey(lcWS))
									{
										lcEqual = default(Boolean);

										break;
									}
								}
							}

							if (lcEqual)
							{
								// Ends at the first differing file and keeps lcEqual false.
								foreach (String lcWS in iX.Keys)
								{
									SURLInfo lcURLInfo = CURLLogic.URLInfoGet(lcWS);

									// Files ending in .css, .html, .htm, .js, .png, .svg or .ttf
									// are skipped. Any other name, including .xml, is compared:
									// "style.css" is ignored and "data.json" is checked.
									if (!(!lcURLInfo.DocumentName.EndsWith(".css", StringComparison.CurrentCultureIgnoreCase) &&
										!lcURLInfo.DocumentName.EndsWith(".html", StringComparison.CurrentCultureIgnoreCase) &&
										!lcURLInfo.DocumentName.EndsWith(".htm", StringComparison.CurrentCultureIgnoreCase) &&
										!lcURLInfo.DocumentName.EndsWith(".js", StringComparison.CurrentCultureIgnoreCase) &&
										!lcURLInfo.DocumentName.EndsWith(".png", StringComparison.CurrentCultureIgnoreCase) &&
										!lcURLInfo.DocumentName.EndsWith(".svg", StringComparison.CurrentCultureIgnoreCase) &&
										!lcURLInfo.DocumentName.EndsWith(".ttf", StringComparison.CurrentCultureIgnoreCase)) ||
										lcURLInfo.DocumentName.EndsWith(".xml", StringComparison.CurrentCultureIgnoreCase))
									{
										if (iCompareByteArray)
										{
											// Dynamic files must match byte for byte.
											lcEqual = CComparer.Equals(iX[lcWS], iY[lcWS]);
										}
										else
										{
											// Static files only need equal sizes, so two 10-byte
											// files with different bytes count as equal.
											lcEqual = iX[lcWS].Length == iY[lcWS].Length;
										}

										if (!lcEqual)
										{
											break;
										}
									}
								}
							}

							return lcEqual;
						});

			CExceptionService.AfterBodyProcess();

			return lcResult;
		}
	}
}
