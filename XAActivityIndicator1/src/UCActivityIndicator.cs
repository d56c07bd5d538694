/*
 * Control that creates a skin manager from the assembly and class names in its settings, takes a
 * progress ring skin from it and appends that skin as its child. Errors from both the manager and
 * the skin are routed into one handler. SettingsApply must run before FixedWidthGet,
 * FixedHeightGet, IsActiveSet or Resize, because those calls use the skin it creates. Active state
 * and last size are cached, so the skin is only called when either value changes.
 * ChildObjectsDispose disposes the skin before the manager and clears both fields.
 */
using GalroRio;
using AIPortableService2;
using System;

namespace XAActivityIndicator1
{
   public class UCActivityIndicator : CContainer, IChildObjectsDisposeMethod
   {
      #region Private fields

      private AActivityIndicatorSkinManager mclsSkinManager;
      private AProgressRingSkin mclsSkin;
      private SActivityIndicatorSettings mclsSettings;
      /// <summary>
      /// Stays null until the first resize, so that first resize always reaches the skin.
      /// </summary>
      private SSize? mclsSize;
      /// <summary>
      /// Starts false, so calling IsActiveSet(false) before any true never touches the skin.
      /// </summary>
      private bool mblnIsActive;

      #endregion

      #region Public methods

      public void SettingsApply(SActivityIndicatorSettings iSettings)
      {            
         CExceptionService.BeforeBodyProcess
         (
            MethodErrorHandleTypesEnum.Public
            , this
            , typeof(UCActivityIndicator)
            , "SettingsApply(XAActivityIndicator1.SActivityIndicatorSettings)"
            , "iSettings"
            , iSettings
         );

         mclsSettings = iSettings;

         // The concrete manager type is chosen at run time from the assembly and class names in
         // the settings.
         mclsSkinManager = CActivator.ObjectCreate<AActivityIndicatorSkinManager>
               (iSettings.SkinManager.AssemblyName, iSettings.SkinManager.ClassName);

         // Subscribing before SettingsApply means errors raised while settings are applied or
         // while the skin is built already reach the handler.
         mclsSkinManager.OnErrorOccurred += Handler_OnErrorOccurred;

         // The nested settings object is passed on unchanged, and its expected type is up to the
         // concrete manager.
         mclsSkinManager.SettingsApply(iSettings.SkinManager.Settings);

         mclsSkin = mclsSkinManager.ProgressRingSkinGet();

         mclsSkin.OnErrorOccurred += Handler_OnErrorOccurred;

         ChildAppend(mclsSkin);
      }

      public double FixedWidthGet()
      {
         double iResult = default(double);
         CExceptionService.BeforeBodyProcess
         (
            MethodErrorHandleTypesEnum.Public
            , this
            , typeof(UCActivityIndicator)
            , "FixedWidthGet()"
         );
         // The width comes from the skin.
         iResult = mclsSkin.FixedWidthGet();
         return iResult;
      }

      public double FixedHeightGet()
      {
         double iResult = default(double);
         CExceptionService.BeforeBodyProcess(
            MethodErrorHandleTypesEnum.Public
            , this
            , typeof(UCActivityIndicator)
            , "FixedHeightGet()"
            );         
         iResult =  mclsSkin.FixedHeightGet();
         return iResult;
      }

      #endregion

      #region Public properties

      public bool IsActive
      {
         get
         {
            bool iResult = default(bool);
            CExceptionService.BeforeBodyProcess(
               MethodErrorHandleTypesEnum.Public
               , this
               , typeof(UCActivityIndicator)
               , "get_IsActive()"
               );

            iResult = mblnIsActive;

            return iResult;
         }
      }

      public void IsActiveSet(bool iNewState)
      {
         CExceptionService.BeforeBodyProcess(
            MethodErrorHandleTypesEnum.Public
            , this
            , typeof(UCActivityIndicator)
            , "IsActiveSet(System.Boolean)"
            , "iNewState"
            , iNewState
            );

         // Example: with the state false, IsActiveSet(true) calls the skin and stores true, and a
         // second IsActiveSet(true) does nothing.
         if (mblnIsActive != iNewState)
         {
            mclsSkin.IsActiveSet(iNewState);

            // The state is stored only after the skin call, so if the skin throws, the cached
            // state keeps its old value.
            mblnIsActive = iNewState;
         }
      }

      public override void Resize(double iWidth, double iHeight)
      {
         CExceptionService.BeforeBodyProcess(
            MethodErrorHandleTypesEnum.Public
            , this
            , typeof(UCActivityIndicator)
            , "Resize(System.Double, System.Double)"
            , "iWidth", iWidth
            , "iHeight", iHeight
            );

         // Wraps the two values in an SSize so the size can be compared with the cached one.
         InternalResize(new SSize(iWidth, iHeight));
      }



      #endregion

      #region Private methods

      private void InternalResize(SSize iNewSize)
      {
         CExceptionService.BeforeBodyProcess(
            MethodErrorHandleTypesEnum.Private
            , this
            , typeof(UCActivityIndicator)
            , "InternalResize(AIPortableService2.SSize)"
            , "iNewSize"
            , iNewSize
            );

         // The first call always passes because no size is cached yet; for example, Resize(40, 40)
         // twice reaches the skin only once.
         if (!(mclsSize.HasValue) || (mclsSize != iNewSize))
         {
            // The rectangle starts at the origin, so the skin fills the control; 40 by 40 gives
            // SRect(0, 0, 40, 40).
            SRect iDisplayRectangleTemp = new SRect(0, 0, iNewSize.Width, iNewSize.Height);
            mclsSkin.Resize(iDisplayRectangleTemp.Width, iDisplayRectangleTemp.Height);
            mclsSkin.SizeAndPositionSet(iDisplayRectangleTemp);
            // The size is cached only after the skin has been resized and placed.
            mclsSize = iNewSize;
         }         
      }

      #endregion

      #region Event handlers

      private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
      {
         CExceptionService.BeforeBodyProcess(
            MethodErrorHandleTypesEnum.Handler
            , this
            , typeof(UCActivityIndicator)
            , "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)"
            , "iSender", iSender
            , "iException", iException
            ); 

         // Re-raises the manager's or skin's exception as this control's own error.
         CExceptionService.OnErrorOccurredNotIsolationHandle(
            this, iException);
      }

      #endregion

      #region IChildObjectsDisposeMethod members

      void IChildObjectsDisposeMethod.ChildObjectsDispose()
      {
         CExceptionService.BeforeBodyProcess(
            MethodErrorHandleTypesEnum.System
            , this
            , typeof(UCActivityIndicator)
            , "IChildObjectsDisposeMethod.ChildObjectsDispose()"
            );

         // The skin is disposed first because it was obtained from the manager, and each field is
         // reset so that no disposed object stays referenced.
         CExceptionService.ObjectDispose(mclsSkin);
         mclsSkin = default(AProgressRingSkin);

         CExceptionService.ObjectDispose(mclsSkinManager);
         mclsSkinManager = default(AActivityIndicatorSkinManager);
      }

      #endregion

      #region Constructors

      public UCActivityIndicator()
      {

      }

      #endregion
   }
}
