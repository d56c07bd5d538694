/*
 * Supplies the pieces the list view asks its skin manager for: a row skin, a highlight skin and a
 * reference to a scroll viewer skin manager. Each getter builds a new object on every call. If
 * building fails, the getter passes the exception to FatalExceptionProcess and returns null.
 */
using System;
using System.Reflection;
using GalroRio;
using AIPortableService2;
using PGPortableUISettingsProvider2;
using PGXamarinScrollViewerSkin1;
using XAListView1;
using Xamarin.Forms;

namespace PGXamarinAuthenticationPageSkin1
{
    /// <summary>
    /// Skins of the provider list's list view (UCProviderListSkin names this class): one
    /// UCListItemSkin per row, the lesson list's highlight and the shared scroll viewer.
    /// </summary>
    public class CListViewSkinManager : AListViewSkinManager
    {
        #region " Методы"

        /// <summary>
        /// The settings are not used; the try is empty, so only the name of the argument would
        /// reach the error report.
        /// </summary>
        public override void SettingsApply(Object iSettings)
        {
            try
            {
            }
            catch (Exception ex)
            {
                CExceptionService.FatalExceptionProcess(ex, MethodBase.GetCurrentMethod(), true, new object[,] { { "iSettings", iSettings } });
                return;
            }
        }

        public override AListItemSkin ListItemSkinGet()
        {
            try
            {
                // A new row skin is created on every call, so rows never share an instance.
                return new UCListItemSkin();
            }
            catch (Exception ex)
            {
                // Callers get null after the failure has been reported and must cope with a
                // missing row skin.
                CExceptionService.FatalExceptionProcess(ex, MethodBase.GetCurrentMethod(), true, null);
                return null;
            }
        }

        public override AHighlightSkin HighlightSkinGet()
        {
            try
            {
                // The type is written in full because its namespace is not imported in this file.
                return new PGXamarinLessonListPageSkin3.UCHighlightSkin();
            }
            catch (Exception ex)
            {
                CExceptionService.FatalExceptionProcess(ex, MethodBase.GetCurrentMethod(), true, null);
                return null;
            }
        }

        /// <summary>
        /// The scroll viewer takes the page background colour, as the list itself does.
        /// </summary>
        public override SDynamicReference ScrollViewerSkinManagerGet()
        {
            try
            {
                SScrollViewerSkinManagerSettings Settings = new SScrollViewerSkinManagerSettings();
                // The colour is read from CColorProvider on each call, so a change of colours
                // takes effect the next time the list asks for its scroll viewer.
                Settings.Background = Color.FromUint(CColorProvider.BackgroundPageColorsGet().Background);
                // The assembly and type are named as strings. They must match the CSkinManager
                // class in PGXamarinScrollViewerSkin1, because a mismatch fails only when the
                // reference is resolved.
                return new SDynamicReference("PGXamarinScrollViewerSkin1", "PGXamarinScrollViewerSkin1.CSkinManager", Settings);
            }
            catch (Exception ex)
            {
                CExceptionService.FatalExceptionProcess(ex, MethodBase.GetCurrentMethod(), true, null);
                return null;
            }
        }
        #endregion
    }
}
