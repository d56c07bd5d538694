/*
 * Resizes a list in place so it holds exactly the requested number of items. Existing items are
 * reused, missing ones come from a factory, and surplus ones are disposed and removed from the
 * end. Each kept or created item is passed with its index to a settings callback, so the caller
 * refreshes every needed element in one pass.
 */
using System;
using System.Collections.Generic;
using GalroRio;

namespace PGXamarinGraphSkin1
{
	internal static class CHelper
	{
		/// <summary>
		/// One loop runs up to the larger of the old and requested counts. Example: 5 old items and
		/// 3 values reuse and configure indexes 0 to 2, and indexes 3 and 4 each remove the current
		/// last item. 2 old items and 4 values create and append items at indexes 2 and 3.
		/// </summary>
		public static void ListUpdate<T>(List<T> iOldList, int iValuesCount, Func<T> iNewElementCreate, Action<T,
			int> iSettingsApply)
		{
		IExceptionHandle __GalroRioGeneratedDefaultExceptionSender = null;
		object[,] __GalroRioGeneratedParameters = new object[,] { {"iOldList", iOldList}, {"iValuesCount", iValuesCount}, {"iNewElementCreate", iNewElementCreate}, {"iSettingsApply", iSettingsApply} };
		Type __GalroRioGeneratedType = typeof(CHelper);
		string __GalroRioGeneratedMethodName = "ListUpdate(System.Collections.Generic.List<T>, System.Int32, System.Func<T>, System.Action<T, System.Int32>)";
		Exception __GalroRioGeneratedException = null;
		CException __GalroRioGeneratedExceptionEntry = null;
		CException __GalroRioGeneratedFinalizerExceptionHandle = null;
        try
        {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.This, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedType, __GalroRioGeneratedMethodName, ref __GalroRioGeneratedFinalizerExceptionHandle);
				int limit = Math.Max(iOldList.Count, iValuesCount);
				// The count is captured before the loop because iOldList.Count changes as items
				// are added or removed. Only indexes below the original count can lead to a
				// removal.
				int count = iOldList.Count;
				for (int i = 0; i < limit; i++)
				{
					if (i < iValuesCount)
					{
						T item;
						if (i < iOldList.Count)
						{
							item = iOldList[i];
						}
						else
						{
							item = iNewElementCreate();
							iOldList.Add(item);
						}
						iSettingsApply(item, i);
					}
					else if (i < count)
					{
						// Removing from the end keeps the indexes of the items still in use
						// unchanged.
						T item = iOldList[iOldList.Count - 1];
						CExceptionService.ObjectDispose(item, false);
						iOldList.RemoveAt(iOldList.Count - 1);
					}
				}
			}
				catch (Exception exception)
				{
					__GalroRioGeneratedException = exception;
				}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.This, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedException, __GalroRioGeneratedFinalizerExceptionHandle, __GalroRioGeneratedParameters, __GalroRioGeneratedExceptionEntry);
		}
	}
}
