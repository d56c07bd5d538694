/*
 * Decides whether two web-content descriptions count as the same page. Equals compares the start
 * page, the anchor and two related-file dictionaries, and passes each dictionary pair to
 * RelatedFilesCompare. Static files match on byte length only, while dynamic files are compared by
 * content. Only files whose names end in one of eight listed extensions are checked at all. Both
 * methods wrap their work in BeforeBodyProcess and AfterBodyProcess, and any exception thrown
 * inside the body leaves the result false.
 */
#region NuGet and Using directives.

using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using System;
using System.Collections.Generic;
using static GalroRio.CExceptionService;

#endregion

namespace XAWebView2
{
  internal static class CContentEqualityComparer
  {
    #region Methods

    public static bool Equals(SWebContent iContent1, SWebContent iContent2)
    {
      #region Variables

      const string METHOD_NAME = nameof(Equals) + "(" + nameof(AIPortableApplicationService1) + "." + nameof(AIPortableApplicationService1.SWebContent) + ", " + nameof(AIPortableApplicationService1) + "." + nameof(AIPortableApplicationService1.SWebContent) + ")";
      // Pairs each argument name with its value; the array goes to AfterBodyProcess together with
      // any caught error.
      object[,] PARAMS = { { nameof(iContent1), iContent1 }, { nameof(iContent2), iContent2 } };
      CException BEFORE_ERROR = null;
      CException AFTER_ERROR = null;
      Exception ERROR = null;
      bool RESULT = false;

      #endregion

      #region Body

      #region Entering

      try
      {
        BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, null, typeof(CContentEqualityComparer), METHOD_NAME, ref BEFORE_ERROR);

        #endregion
        #region Exiting

        RESULT = CComparer.Equals(iContent1, iContent2, (iX, iY) =>
        {
          // The four checks short-circuit from left to right, so a differing start page skips both
          // dictionary comparisons. StartPage is compared in the current culture ignoring case, so
          // "Index.html" matches "index.html"; Anchor uses plain ==.
          return iX.StartPage.Equals(iY.StartPage, StringComparison.CurrentCultureIgnoreCase) &&
                 (iX.Anchor == iY.Anchor) &&
                 RelatedFilesCompare(iX.StaticRelatedFiles, iY.StaticRelatedFiles, false) &&
                 RelatedFilesCompare(iX.DynamicRelatedFiles, iY.DynamicRelatedFiles, true);
        });
      }
      catch (Exception EXCEPTION)
      {
        // The result is assigned last inside the try, so any exception leaves RESULT at its
        // initial false, and the caller sees "not equal".
        ERROR = EXCEPTION;
      }

      AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, null, ERROR, BEFORE_ERROR, PARAMS, AFTER_ERROR);

      #endregion

      return RESULT;

      #endregion
    }

    /// <summary>
    /// iCompareByteArray selects between a full content comparison and a length-only comparison;
    /// Equals passes false for static files and true for dynamic ones.
    /// </summary>
    private static bool RelatedFilesCompare(Dictionary<string, byte[]> iDic1, Dictionary<string, byte[]> iDic2, bool iCompareByteArray)
    {
      #region Variables

      const string DICTIONARY_TYPE = nameof(System) + "." + nameof(System.Collections) + "." + nameof(System.Collections.Generic) + "." + nameof(Dictionary<string, byte[]>) + "<" + nameof(System) + "." + nameof(String) + ", " + nameof(System) + "." + nameof(Byte) + "[]>";
      const string METHOD_NAME = nameof(RelatedFilesCompare) + "(" + DICTIONARY_TYPE + ", " + DICTIONARY_TYPE + ", " + nameof(System) + "." + nameof(Boolean) + ")";
      object[,] PARAMS = { { nameof(iDic1), iDic1 }, { nameof(iDic2), iDic2 }, { nameof(iCompareByteArray), iCompareByteArray } };
      CException BEFORE_ERROR = null;
      CException AFTER_ERROR = null;
      Exception ERROR = null;
      bool RESULT = false;

      #endregion

      #region Body

      #region Entering

      try
      {
        BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, null, typeof(CContentEqualityComparer), METHOD_NAME, ref BEFORE_ERROR);

        #endregion
        #region Exiting

        RESULT = CComparer.Equals(iDic1, iDic2, (iX, iY) =>
        {
          // Equal counts plus every key of iX being present in iY mean the two key sets match; any
          // missing key ends the check before the per-file loop runs.
          bool _RESULT = iX.Count == iY.Count;

          if (_RESULT)
          {
            foreach (string iKey in iX.Keys)
            {
              if (!iY.ContainsKey(iKey))
              {
                _RESULT = false;
                break;
              }
            }
          }

          if (_RESULT)
          {
            foreach (string iKey in iX.Keys)
            {
              // The extension test uses the DocumentName of the URL info built from the key, not
              // the raw key string.
              SURLInfo iURLInfo = CURLLogic.URLInfoGet(iKey);

              // Names with any other extension, such as "photo.jpg", are skipped, so their bytes
              // never affect the result; only the presence of their keys matters. EndsWith ignores
              // case, so "LOGO.PNG" is checked.
              if (iURLInfo.DocumentName.EndsWith(".css", StringComparison.CurrentCultureIgnoreCase) ||
                  iURLInfo.DocumentName.EndsWith(".html", StringComparison.CurrentCultureIgnoreCase) ||
                  iURLInfo.DocumentName.EndsWith(".htm", StringComparison.CurrentCultureIgnoreCase) ||
                  iURLInfo.DocumentName.EndsWith(".js", StringComparison.CurrentCultureIgnoreCase) ||
                  iURLInfo.DocumentName.EndsWith(".png", StringComparison.CurrentCultureIgnoreCase) ||
                  iURLInfo.DocumentName.EndsWith(".svg", StringComparison.CurrentCultureIgnoreCase) ||
                  iURLInfo.DocumentName.EndsWith(".ttf", StringComparison.CurrentCultureIgnoreCase) ||
                  iURLInfo.DocumentName.EndsWith(".xml", StringComparison.CurrentCultureIgnoreCase))
              {
                // Example: "site.css" with 120 bytes on both sides but different content is equal
                // when iCompareByteArray is false, because only Length is compared. When it is
                // true, the two arrays are compared with CComparer.Equals. The loop stops at the
                // first mismatch.
                _RESULT = iCompareByteArray ? CComparer.Equals(iX[iKey], iY[iKey]) : iX[iKey].Length == iY[iKey].Length;

                if (!_RESULT)
                {
                  break;
                }
              }
            }
          }

          return _RESULT;
        });
      }
      catch (Exception EXCEPTION)
      {
        ERROR = EXCEPTION;
      }

      AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, null, ERROR, BEFORE_ERROR, PARAMS, AFTER_ERROR);

      #endregion

      return RESULT;

      #endregion
    }

    #endregion
  }
}
