using System;
using System.Runtime.Serialization;

using Xamarin.Forms;

using XAScrollViewer1;

using GalroRio;

namespace PGXamarinScrollViewerSkin1
{
    /// <summary>
    /// Skin manager whose background colour comes from a settings object handed in through
    /// SettingsApply, so that call must come before BackgroundGet reads the stored settings.
    /// </summary>
    public class CSkinManager : AScrollViewerSkinManager
    {
        /// <summary>
        /// Null until SettingsApply stores a value; passing null to SettingsApply also leaves it
        /// null.
        /// </summary>
        private SScrollViewerSkinManagerSettings mclsSettings;

        public override void SettingsApply(Object iSettings)
        {
            Exception lclsException = null;
            CException lclsParentReport = null;
            CException lclsReport = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.RecordIfExceptionOccurred, this, typeof(CSkinManager), "SettingsApply(System.Object)", ref lclsReport);
                // A non-matching type throws InvalidCastException here, which is caught below, and
                // the earlier settings stay in place.
                mclsSettings = (SScrollViewerSkinManagerSettings)iSettings;
            }
            catch (Exception ex)
            {
                lclsException = ex;
            }
            // Runs after the try block so it receives any caught exception together with the
            // argument for the report.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.RecordIfExceptionOccurred, this, lclsException, lclsReport, new Object[,] { { "iSettings", iSettings } }, lclsParentReport);
        }

        public override Color BackgroundGet()
        {
            Color lenRetVal = default(Color);
            Exception lclsException = null;
            CException lclsParentReport = null;
            CException lclsReport = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.RecordIfExceptionOccurred, this, typeof(CSkinManager), "BackgroundGet()", ref lclsReport);
                // With no settings stored this throws, and the caught exception leaves
                // default(Color) as the result.
                lenRetVal = mclsSettings.Background;
            }
            catch (Exception ex)
            {
                lclsException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.RecordIfExceptionOccurred, this, lclsException, lclsReport, null, lclsParentReport);

            return lenRetVal;
        }
    }

    /// <summary>
    /// IsReference keeps object identity when the settings are serialized.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SScrollViewerSkinManagerSettings
    {
        [DataMember()]
        public Color Background;
    }
}
