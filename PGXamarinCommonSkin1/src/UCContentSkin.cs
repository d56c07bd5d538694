/*
 * Wraps one web view as a content skin and reports layout answers for it. The constructor creates
 * the view, forwards its errors to this skin, appends it as a child, applies settings that name
 * its skin manager, and only then listens for completed navigation. DataRefresh copies the
 * caller's content into a new value and navigates, and each completed navigation raises the
 * content-loaded event. Every method has the same frame: BeforeBodyProcess, the body inside a try,
 * a catch that stores the exception, then AfterBodyProcess outside the try so it runs whether or
 * not the body threw. ChildObjectsDispose disposes the view and clears the field.
 */
using GalroRio;
using AIPortableService2;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using System;
using XAWebView1;

namespace PGXamarinCommonSkin1
{
    #region UCContentSkin

    /// <summary>
    /// Content skin: a web view that fills the whole area. It raises the content-loaded event when
    /// navigation completes and exposes the view's scroll position.
    /// </summary>
    public class UCContentSkin : AContentSkin, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// The single child view. The constructor creates it, and DataRefresh, ScrollPositionGet
        /// and Resize use it. ChildObjectsDispose sets it to null.
        /// </summary>
        private UCWebView mclsWebViewControl;
        /// <summary>
        /// Stored on every Resize but not read in this class.
        /// </summary>
        private double mdblWidth;
        /// <summary>
        /// Written together with mdblWidth, and only after both calls on the view in Resize
        /// succeed.
        /// </summary>
        private double mdblHeight;

        #region Constructors

        /// <summary>
        /// The order of steps matters: subscribe to errors, append, apply settings, then subscribe
        /// to navigation. A failure at any step skips the steps after it, and the exception goes to
        /// AfterBodyProcess.
        /// </summary>
        public UCContentSkin()
        {
            // The skin itself is the fault handle, so faults from this constructor are reported
            // against this object.
            IExceptionHandle lclsFault = this;
            // There are no parameters to record, so null goes to AfterBodyProcess. Methods with
            // parameters pass name/value rows instead.
            object[,] larrInputParameters = null;

            Type lclsThisType = typeof(UCContentSkin);
            // This text is passed with the type to BeforeBodyProcess. It is fixed text, so it must
            // be edited by hand if the signature changes.
            string lstrMethodSignature = "UCContentSkin()";
            Exception lclsExceptionObject = null;
            // Stays null here. It is passed to AfterBodyProcess as it is, and the same holds in
            // every other method of this class.
            CException lclsInternalFault = null;
            // Filled by reference in BeforeBodyProcess and handed unchanged to AfterBodyProcess.
            CException lclsOuterFault = null;

            try
            {
                // Called inside the try, so an exception thrown by BeforeBodyProcess itself is
                // also caught and handed on.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                this.mclsWebViewControl = new UCWebView();
                // Subscribed before the view is appended or configured, so any OnErrorOccurred
                // raised during ChildAppend or SettingsApply already has a handler.
                this.mclsWebViewControl.OnErrorOccurred += Handler_OnErrorOccurred;

                // The view is appended before its settings are applied, so it already has a parent
                // when SettingsApply runs.
                ChildAppend(this.mclsWebViewControl);

                // A new settings value is created here, and only the skin manager member is set on
                // it below.
                SWebViewSettings lstrSettings = new SWebViewSettings();
                // The web view's skin manager is named by assembly and type name; the web view
                // itself takes its skin manager from CSkinService (ComponentSkinEnum.XAWebView).
                lstrSettings.NonStandardSkinManager = new SDynamicReference("PGXamarinWebViewSkin1", "PGXamarinWebViewSkin1.CSkinManager", null);

                // If this throws, the navigation handler below is never attached, so
                // content-loaded would never be raised for this skin.
                this.mclsWebViewControl.SettingsApply(lstrSettings);

                // Subscribed last, after settings are applied, so navigation events are only
                // handled once the view is configured.
                this.mclsWebViewControl.OnNavigationCompleted += mclsWebViewControl_OnNavigationCompleted;
            }
            catch (Exception lclsException)
            {
                // The exception is not rethrown here. It goes to AfterBodyProcess below as its
                // exception argument.
                lclsExceptionObject = lclsException;
            }

            // Runs on both paths. After success the exception argument is null; after a failure it
            // is the caught exception.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);
        }

        #endregion Constructors

        #region Methods

        #region Event Handlers

        /// <summary>
        /// Every completed navigation raises content-loaded, whatever iUri is, so the event can
        /// fire more than once per DataRefresh.
        /// </summary>
        private void mclsWebViewControl_OnNavigationCompleted(UCWebView iSender, Uri iUri)
        {
            IExceptionHandle lclsFault = this;
            // Each row pairs a parameter name with its value. The array is built before the try
            // and is used only by AfterBodyProcess.
            object[,] larrInputParameters = new object[,] { { "iSender", iSender }, { "iUri", iUri } };

            Type lclsThisType = typeof(UCContentSkin);
            string lstrMethodSignature = "mclsWebViewControl_OnNavigationCompleted(XAWebView1.UCWebView, System.Uri)";
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                // Uses the EventHandler kind, not PublicMethod, because this method runs as a web
                // view event.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                // Neither iSender nor iUri is examined. Every completed navigation leads straight
                // to the content-loaded event.
                OnContentLoadedInvoke();
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);
        }

        /// <summary>
        /// Returns the web view's current position. If the view is disposed or the call fails, the
        /// fault is handled and default(SPoint) is returned.
        /// </summary>
        override public SPoint ScrollPositionGet()
        {
            IExceptionHandle lclsFault = this;
            object[,] larrInputParameters = null;

            Type lclsThisType = typeof(UCContentSkin);
            string lstrMethodSignature = "ScrollPositionGet()";
            // Holds the default value until the view answers. If the call below throws, this
            // default is what is returned.
            SPoint lstrResult = default(SPoint);
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                // After ChildObjectsDispose the field is null, so this line throws. The exception
                // is caught, and the default point is returned.
                lstrResult = this.mclsWebViewControl.ScrollPositionGet();
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);

            return lstrResult;
        }

        /// <summary>
        /// Copies RelatedFiles, DynamicRelatedFiles, ScrollPosition, StartPage and Anchor into the
        /// web view's own content type. A null iContent is passed through as a null navigation.
        /// </summary>
        override public void DataRefresh(AIPortableApplicationService1.SWebContent iContent)
        {
            IExceptionHandle lclsFault = this;
            // The content is recorded as a parameter whether or not it is null.
            object[,] larrInputParameters = new object[,] { { "iContent", iContent } };

            Type lclsThisType = typeof(UCContentSkin);
            string lstrMethodSignature = "DataRefresh(GarviViaCommonLogicDecl1.SWebContent)";
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                // Если необходимо установить значение
                if (iContent != null)
                {
                    // A fresh value is filled instead of passing iContent on. Members not copied
                    // below keep whatever the new value starts with.
                    AIPortableApplicationService1.SWebContent lstrContent = new AIPortableApplicationService1.SWebContent();
                    // Only these five members are copied. They are assigned as they are, without
                    // checks for null or empty values.
                    lstrContent.RelatedFiles = iContent.RelatedFiles;
                    // A hint logic serves the pages it fills in as dynamic files.
                    lstrContent.DynamicRelatedFiles = iContent.DynamicRelatedFiles;
                    lstrContent.ScrollPosition = iContent.ScrollPosition;
                    lstrContent.StartPage = iContent.StartPage;
                    // The manual is opened at the section its caller names.
                    lstrContent.Anchor = iContent.Anchor;

                    // Navigation is only started here. The content-loaded event comes later,
                    // through mclsWebViewControl_OnNavigationCompleted, once the view reports
                    // completion.
                    this.mclsWebViewControl.Navigate(lstrContent);
                }
                else
                {
                    // A null iContent is not treated as an error. The view receives null and
                    // handles it.
                    this.mclsWebViewControl.Navigate(null);
                }
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);
        }

        /// <summary>
        /// Returns 0, meaning no minimum height. The content area takes whatever height it is
        /// given.
        /// </summary>
        override public double MinHeightGet(double iWidth)
        {
            IExceptionHandle lclsFault = this;
            // The width is only recorded for AfterBodyProcess. The result does not depend on it.
            object[,] larrInputParameters = new object[,] { { "iWidth", iWidth } };

            Type lclsThisType = typeof(UCContentSkin);
            string lstrMethodSignature = "MinHeightGet(System.Double)";
            // Never assigned in the body, so 0 is returned whether the body succeeds or faults.
            double ldblResult = default(double);
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                // Возвращается по умолчанию - 0
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);

            return ldblResult;
        }

        /// <summary>
        /// Returns 0 as the minimum width because ldblResult is never assigned. This mirrors
        /// MinHeightGet.
        /// </summary>
        override public double MinWidthGet()
        {
            IExceptionHandle lclsFault = this;
            object[,] larrInputParameters = null;

            Type lclsThisType = typeof(UCContentSkin);
            string lstrMethodSignature = "MinWidthGet()";
            // Left at its default value of 0, which is the result on both paths.
            double ldblResult = default(double);
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                // Возвращается по умолчанию - 0
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);

            return ldblResult;
        }

        /// <summary>
        /// The view is both placed at the origin and resized to the full area, so it covers the
        /// skin exactly. Example: 320×400 gives a view at (0,0) that is 320×400.
        /// </summary>
        override public void Resize(double iWidth, double iHeight)
        {
            IExceptionHandle lclsFault = this;
            // Both sizes are recorded for AfterBodyProcess before the view is touched.
            object[,] larrInputParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };

            Type lclsThisType = typeof(UCContentSkin);
            string lstrMethodSignature = "Resize(System.Double, System.Double)";
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                // The view is placed at the origin with the full size first, and then its own
                // Resize gets the same two values. Any offset other than 0,0 would leave part of
                // the skin uncovered.
                this.mclsWebViewControl.SizeAndPositionSet(0,0, iWidth, iHeight);
                this.mclsWebViewControl.Resize(iWidth, iHeight);

                // Reached only if both calls above succeed. On a fault the fields keep the
                // previous size, for example 320×400 stays after a failed resize to 480×600.
                this.mdblWidth = iWidth;
                this.mdblHeight = iHeight;
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);
        }

        #endregion Event Handlers

        #region Event Handlers

        /// <summary>
        /// Passes web view errors on to this skin's error chain, so they surface as content-skin
        /// faults.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            IExceptionHandle lclsFault = this;
            // The sender and the exception are recorded, but the sender is not otherwise used.
            object[,] larrInputParameters = new object[,] { { "iSender", iSender }, { "iException", iException } };

            Type lclsThisType = typeof(UCContentSkin);
            string lstrMethodSignature = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                // Uses the EventHandler kind because this runs as the web view's OnErrorOccurred
                // event.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                // The view's exception is handed on with this skin as the source, not the web
                // view, so the fault comes from the content skin.
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception lclsException)
            {
                // This catches only failures of the forwarding itself, not the forwarded fault.
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);
        }

        #endregion Event Handlers

        #region IChildObjectsDispose Members

        /// <summary>
        /// After disposal the reference is null, so ScrollPositionGet, DataRefresh and Resize fault
        /// into the exception service.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            IExceptionHandle lclsFault = this;
            // There are no parameters to record for this interface method.
            object[,] larrInputParameters = null;

            Type lclsThisType = typeof(UCContentSkin);
            string lstrMethodSignature = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                // Uses the InterfaceMethod kind because this method is an explicit implementation
                // of IChildObjectsDisposeMethod.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InterfaceMethod, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                // The view is disposed through the exception service, not by calling it directly.
                // The second argument is passed as true.
                CExceptionService.ObjectDispose(this.mclsWebViewControl, true);
                // Cleared only if ObjectDispose returns without throwing. Otherwise the field
                // still refers to the view.
                this.mclsWebViewControl = null;
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InterfaceMethod, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);
        }

        #endregion IChildObjectsDispose Members

        /// <summary>
        /// The content area is neither fixed in width nor in height. It fills whatever area the
        /// parent assigns.
        /// </summary>
        override public bool IsFixedWidth()
        {
            // This skin is the fault handle, as in every other method.
            IExceptionHandle lclsFault = this;
            object[,] larrInputParameters = null;

            Type lclsThisType = typeof(UCContentSkin);
            string lstrMethodSignature = "IsFixedWidth()";
            bool lblnResult = default(bool);
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                // Set explicitly to false. The default is also false, so a fault gives the same
                // answer.
                lblnResult = false;
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);

            return lblnResult;
        }

        /// <summary>
        /// Returns false on both paths, just like IsFixedWidth, so height is never reported as
        /// fixed.
        /// </summary>
        override public bool IsFixedHeight()
        {
            IExceptionHandle lclsFault = this;
            object[,] larrInputParameters = null;

            Type lclsThisType = typeof(UCContentSkin);
            string lstrMethodSignature = "IsFixedHeight()";
            bool lblnResult = default(bool);
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                // The explicit false matches the default returned if BeforeBodyProcess throws.
                lblnResult = false;
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);

            return lblnResult;
        }

        /// <summary>
        /// Not used for layout while IsFixedWidth returns false.
        /// </summary>
        override public double FixedWidthGet()
        {
            IExceptionHandle lclsFault = this;
            object[,] larrInputParameters = null;

            // This text is passed to BeforeBodyProcess. The method takes no parameters, so the
            // parameter array is null.
            Type lclsThisType = typeof(UCContentSkin);
            string lstrMethodSignature = "FixedWidthGet()";
            double ldblResult = default(double);
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                // The assignment equals the default, so the result is 0 whether or not the body
                // throws.
                ldblResult = 0;
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);

            return ldblResult;
        }

        /// <summary>
        /// Not used for layout while IsFixedHeight returns false.
        /// </summary>
        override public double FixedHeightGet(double iWidth)
        {
            IExceptionHandle lclsFault = this;
            // The width is recorded for AfterBodyProcess only. The returned height does not depend
            // on it.
            object[,] larrInputParameters = new object[,] { { "iWidth", iWidth } };

            Type lclsThisType = typeof(UCContentSkin);
            string lstrMethodSignature = "FixedHeightGet(System.Double)";
            double ldblResult = default(double);
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                // Always 0, which matches the default returned on a fault.
                ldblResult = 0;
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);

            return ldblResult;
        }

        #endregion Methods
    }

    #endregion UCContentSkin
}
