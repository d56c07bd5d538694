/*
 * Supplies the skin pieces of a cabinet page, each as a new Xamarin.Forms skin control, a block of
 * offsets, or an SDynamicReference holding an assembly name, a type name and optional settings.
 * Colours come from CColorProvider and sizes from CSizeProvider at every call, so nothing is
 * cached between calls. Every method opens with CExceptionService.BeforeBodyProcess and ends in a
 * closing call to CExceptionService. Methods that build a control use a try/catch/finally shape
 * that disposes the half-built result when the body fails. Methods that only build data use a
 * shorter try/catch shape ending in AfterBodyProcess. NavigatorSkinGet depends on the private
 * ScrollViewerSkinManagerGet to configure the navigator's scroll container.
 */
using System;
using GalroRio;
using AIPortableService2;
using PGCabinetPage1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPortableUISettingsProvider2;
using PGXamarinCommonSkin1;
using PGXamarinNavigatorSkin4;
using PGXamarinScrollViewerSkin1;
using PGXamarinToolbarSkin4;
using XAActivityIndicator1;
using Xamarin.Forms;

namespace PGXamarinCabinetPageSkin2
{
  /// <summary>
  /// Each override returns a fresh object per call, so two calls to the same getter give two
  /// separate skins that the caller owns.
  /// </summary>
  public class CSkinManager: ASkinManager
  {
    // Methods
    public override void
      SettingsApply(
        Object iSettings)
    {
      // INTERFACES.
      IExceptionHandle
        CurrentObject = this;

      // Holds one row per parameter, name then value, and goes to AfterBodyProcess with the
      // exception state; the parameterless methods below pass null here instead.
      Object[,]
        Arguments = new Object[,] { { "iSettings", iSettings } };

      Exception
        BodyException = null;

      CException
        MethodException = null;

      CException
        UnprocessedException = null;

      try
      {
        // The body is only the entry call, so iSettings is not read anywhere except through
        // Arguments.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, typeof(CSkinManager), "SettingsApply(System.Object)", ref UnprocessedException);
      }
      catch(Exception Exception)
      {
        // In this shorter shape a failure is kept only as BodyException; MethodException stays
        // null because no result needs disposal.
        BodyException = Exception;
      }
      // Runs after the try whether or not it threw, so the closing call always sees the outcome.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, BodyException, UnprocessedException, Arguments, MethodException);
    }
    public override GarviViaCommonLogic1.ABackgroundSkin
      BackgroundSkinGet()
    {
      // INTERFACES.
      IExceptionHandle
        CurrentObject = this;

      Object[,]
        Arguments = null;

      GarviViaCommonLogic1.ABackgroundSkin
        Result = null;

      Exception
        BodyException = null;

      CException
        MethodException = null;

      CException
        UnprocessedException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, typeof(CSkinManager), "BackgroundSkinGet()", ref UnprocessedException);
        // A new background control is built on every call; if construction throws, Result stays
        // null when the finally block below runs.
        Result = new PGXamarinCommonSkin1.UCBackgroundSkin();
      }
      catch(Exception Exception)
      {
        // Wrapping the failure in MethodException is what makes the finally block dispose Result
        // instead of handing back a half-built skin.
        MethodException = CExceptionService.MethodExceptionCreate(CurrentObject, Exception);
      }
      finally
      {
        try
        {
          // The composite collects later disposal failures, so they are reported alongside
          // MethodException instead of replacing it by being thrown.
          UnprocessedException = CExceptionService.CompositeExceptionOpen();
          try
          {
            if(MethodException != null)
            {
              // Reached only after a failed body; Result may be null here if the constructor
              // itself threw.
              CExceptionService.ObjectDispose(Result, true);
            }
          }
          catch(Exception DisposeException)
          {
            // A disposal failure is added to the composite and not rethrown, so the finally block
            // still reaches AfterFinalizerProcess.
            CExceptionService.CompositeExceptionElementAdd(UnprocessedException, DisposeException);
          }
        }
        catch(Exception FinalizerException)
        {
          // Only a failure in opening the composite, or one escaping the inner handler, lands
          // here.
          BodyException = FinalizerException;
        }
        // Gets the body failure, the collected disposal failures and any finalizer failure
        // together; the return below is reached only if this call returns normally.
        CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, MethodException, UnprocessedException, BodyException, Arguments);
      }
      return Result;
    }
    public override SDynamicReference
      MessageBoxSkinGet()
    {
      // INTERFACES.
      IExceptionHandle
        CurrentObject = this;

      Object[,]
        Arguments = null;

      SDynamicReference
        Result = null;

      Exception
        BodyException = null;

      CException
        MethodException = null;

      CException
        UnprocessedException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, typeof(CSkinManager), "MessageBoxSkinGet()", ref UnprocessedException);
        // Builds no message-box object, only a reference holding an assembly name, a full type
        // name and null settings.
        Result = new SDynamicReference("PGXamarinMessageBoxSkin3", "PGXamarinMessageBoxSkin3.CMessageBoxSkinManager", null);
      }
      catch(Exception Exception)
      {
        BodyException = Exception;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, BodyException, UnprocessedException, Arguments, MethodException);
      return Result;
    }
    public override ASeparatorSkin
      SeparatorSkinGet()
    {
      // INTERFACES.
      IExceptionHandle
        CurrentObject = this;

      Object[,]
        Arguments = null;

      ASeparatorSkin
        Result = null;

      Exception
        BodyException = null;

      CException
        MethodException = null;

      CException
        UnprocessedException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, typeof(CSkinManager), "SeparatorSkinGet()", ref UnprocessedException);
        // Same build-then-dispose-on-failure shape as BackgroundSkinGet, here for the separator
        // control.
        Result = new UCSeparatorSkin();
      }
      catch(Exception Exception)
      {
        MethodException = CExceptionService.MethodExceptionCreate(CurrentObject, Exception);
      }
      finally
      {
        try
        {
          UnprocessedException = CExceptionService.CompositeExceptionOpen();
          try
          {
            if(MethodException != null)
            {
              CExceptionService.ObjectDispose(Result, true);
            }
          }
          catch(Exception DisposeException)
          {
            CExceptionService.CompositeExceptionElementAdd(UnprocessedException, DisposeException);
          }
        }
        catch(Exception FinalizerException)
        {
          BodyException = FinalizerException;
        }
        CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, MethodException, UnprocessedException, BodyException, Arguments);
      }
      return Result;
    }
    public override AUserInfoSkin
      UserInfoSkinGet()
    {
      // INTERFACES.
      IExceptionHandle
        CurrentObject = this;

      Object[,]
        Arguments = null;

      AUserInfoSkin
        Result = null;

      Exception
        BodyException = null;

      CException
        MethodException = null;

      CException
        UnprocessedException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, typeof(CSkinManager), "UserInfoSkinGet()", ref UnprocessedException);
        // Same shape again for the user-info control; a failing constructor leaves Result null for
        // the disposal step.
        Result = new UCUserInfoSkin();
      }
      catch(Exception Exception)
      {
        MethodException = CExceptionService.MethodExceptionCreate(CurrentObject, Exception);
      }
      finally
      {
        try
        {
          UnprocessedException = CExceptionService.CompositeExceptionOpen();
          try
          {
            if(MethodException != null)
            {
              CExceptionService.ObjectDispose(Result, true);
            }
          }
          catch(Exception DisposeException)
          {
            CExceptionService.CompositeExceptionElementAdd(UnprocessedException, DisposeException);
          }
        }
        catch(Exception FinalizerException)
        {
          BodyException = FinalizerException;
        }
        CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, MethodException, UnprocessedException, BodyException, Arguments);
      }
      return Result;
    }
    public override SOffsets
      OffsetsGet()
    {
      // INTERFACES.
      IExceptionHandle
        CurrentObject = this;

      Object[,]
        Arguments = null;

      SOffsets
        Result = null;

      Exception
        BodyException = null;

      CException
        MethodException = null;

      CException
        UnprocessedException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, typeof(CSkinManager), "OffsetsGet()", ref UnprocessedException);
        // If either size lookup below throws, Result still holds this default SOffsets when
        // AfterBodyProcess runs.
        Result = new SOffsets();
        SCabinetPageSkinSizes
          CabinetPageSkinSizes = CSizeProvider.CabinetPageSkinSizes2Get();
        SNavigatorSkinSizes
          NavigatorSkinSizes = CSizeProvider.NavigatorSkinSizes2Get();
        // Every offset and the maximum content size come from the cabinet page sizes.
        // ScrollbarWidth alone is taken from the navigator sizes, so changing the navigator's
        // scrollbar changes the page layout too.
        Result = new SOffsets()
        {
          MaxContentWidth = CabinetPageSkinSizes.MaxWidth,
          MaxContentHeight = CabinetPageSkinSizes.MaxHeight,
          BackgroundOffsets = CabinetPageSkinSizes.BackgroundOffsets,
          PageCaptionOffsets = CabinetPageSkinSizes.PageCaptionOffsets,
          LeftToolbarOffsets = CabinetPageSkinSizes.LeftToolbarOffsets,
          RightToolbarOffsets = CabinetPageSkinSizes.RightToolbarOffsets,
          NavigatorOffsets = CabinetPageSkinSizes.NavigatorOffsets,
          SeparatorOffsets = CabinetPageSkinSizes.SeparatorOffsets,
          UserNameOffsets = CabinetPageSkinSizes.UserNameOffsets,
          ScrollbarWidth = NavigatorSkinSizes.ScrollbarWidth
        };
      }
      catch(Exception Exception)
      {
        BodyException = Exception;
      }
      // MethodException is still null here, so only BodyException carries a size-lookup failure.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, BodyException, UnprocessedException, Arguments, MethodException);
      return Result;
    }
    public override APageCaptionSkin
      PageCaptionSkinGet()
    {
      // INTERFACES.
      IExceptionHandle
        CurrentObject = this;

      Object[,]
        Arguments = null;

      APageCaptionSkin
        Result = null;

      Exception
        BodyException = null;

      CException
        MethodException = null;

      CException
        UnprocessedException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, typeof(CSkinManager), "PageCaptionSkinGet()", ref UnprocessedException);
        // The caption skin is the UCPageCaptionSkin2 control; the disposal path below covers it as
        // in the other control getters.
        Result = new UCPageCaptionSkin2();
      }
      catch(Exception Exception)
      {
        MethodException = CExceptionService.MethodExceptionCreate(CurrentObject, Exception);
      }
      finally
      {
        try
        {
          UnprocessedException = CExceptionService.CompositeExceptionOpen();
          try
          {
            if(MethodException != null)
            {
              CExceptionService.ObjectDispose(Result, true);
            }
          }
          catch(Exception DisposeException)
          {
            CExceptionService.CompositeExceptionElementAdd(UnprocessedException, DisposeException);
          }
        }
        catch(Exception FinalizerException)
        {
          BodyException = FinalizerException;
        }
        CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, MethodException, UnprocessedException, BodyException, Arguments);
      }
      return Result;
    }
    public override AToolbarSkin
      ToolbarSkinGet()
    {
      // INTERFACES.
      IExceptionHandle
        CurrentObject = this;

      Object[,]
        Arguments = null;

      AToolbarSkin
        Result = null;

      Exception
        BodyException = null;

      CException
        MethodException = null;

      CException
        UnprocessedException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, typeof(CSkinManager), "ToolbarSkinGet()", ref UnprocessedException);
        // One toolbar skin type serves both toolbars; their placement comes from the left and
        // right toolbar offsets in OffsetsGet.
        Result = new UCToolbarSkin();
      }
      catch(Exception Exception)
      {
        MethodException = CExceptionService.MethodExceptionCreate(CurrentObject, Exception);
      }
      finally
      {
        try
        {
          UnprocessedException = CExceptionService.CompositeExceptionOpen();
          try
          {
            if(MethodException != null)
            {
              CExceptionService.ObjectDispose(Result, true);
            }
          }
          catch(Exception DisposeException)
          {
            CExceptionService.CompositeExceptionElementAdd(UnprocessedException, DisposeException);
          }
        }
        catch(Exception FinalizerException)
        {
          BodyException = FinalizerException;
        }
        CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, MethodException, UnprocessedException, BodyException, Arguments);
      }
      return Result;
    }
    public override ANavigatorSkin2
      NavigatorSkinGet()
    {
      // INTERFACES.
      IExceptionHandle
        CurrentObject = this;

      Object[,]
        Arguments = null;

      ANavigatorSkin2
        Result = null;

      Exception
        BodyException = null;

      CException
        MethodException = null;

      CException
        UnprocessedException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, typeof(CSkinManager), "NavigatorSkinGet()", ref UnprocessedException);
        // The UCNavigatorSkin control is wrapped in CNavigatorSkin2Adapter so it can be returned
        // as ANavigatorSkin2; on failure the adapter, not the inner control, is what the finally
        // block disposes.
        Result = new CNavigatorSkin2Adapter(new UCNavigatorSkin());
        // The scroll-container reference is built here by the private helper, which reads the page
        // background colour at this call.
        SNavigatorSkinSettings
          Settings = new SNavigatorSkinSettings
          {
            ScrollContainerSkinSettings = this.ScrollViewerSkinManagerGet()
          };
        // Settings are applied before returning, so callers receive a configured navigator; if
        // this throws, the new adapter is disposed below.
        Result.SettingsApply(Settings);
      }
      catch(Exception Exception)
      {
        MethodException = CExceptionService.MethodExceptionCreate(CurrentObject, Exception);
      }
      finally
      {
        try
        {
          UnprocessedException = CExceptionService.CompositeExceptionOpen();
          try
          {
            if(MethodException != null)
            {
              // Result is non-null here unless the adapter or its inner control failed during
              // construction.
              CExceptionService.ObjectDispose(Result, true);
            }
          }
          catch(Exception DisposeException)
          {
            CExceptionService.CompositeExceptionElementAdd(UnprocessedException, DisposeException);
          }
        }
        catch(Exception FinalizerException)
        {
          BodyException = FinalizerException;
        }
        CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, MethodException, UnprocessedException, BodyException, Arguments);
      }
      return Result;
    }
    private SDynamicReference
      ScrollViewerSkinManagerGet()
    {
      // INTERFACES.
      IExceptionHandle
        CurrentObject = this;

      Object[,]
        Arguments = null;

      SDynamicReference
        Result = null;

      Exception
        BodyException = null;

      CException
        MethodException = null;

      CException
        UnprocessedException = null;

      try
      {
        // Uses the Internal handling type instead of Base, the only method here to do so, as it is
        // private and is called only from NavigatorSkinGet.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, CurrentObject, typeof(CSkinManager), "ScrollViewerSkinManagerGet()", ref UnprocessedException);
        // The background colour is a packed ARGB value that Color.FromUint turns into a
        // Xamarin.Forms Color, giving the scroll viewer the same background as the page.
        SBackgroundPageColors
          PageColors = CColorProvider.BackgroundPageColorsGet();
        SScrollViewerSkinManagerSettings
          SkinSettings = new SScrollViewerSkinManagerSettings
          {
            Background = Color.FromUint(PageColors.Background)
          };
        // The reference carries the settings object, so the scroll viewer skin named by it is
        // described together with its background colour.
        Result = new SDynamicReference("PGXamarinScrollViewerSkin1", "PGXamarinScrollViewerSkin1.CSkinManager", SkinSettings);
      }
      catch(Exception Exception)
      {
        BodyException = Exception;
      }
      // A colour lookup failure reaches the closing call as BodyException, with Result still null.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Internal, CurrentObject, BodyException, UnprocessedException, Arguments, MethodException);
      return Result;
    }
    public override AActivityIndicatorSkin
      ActivityIndicatorSkinGet()
    {
      // INTERFACES.
      IExceptionHandle
        CurrentObject = this;

      Object[,]
        Arguments = null;

      AActivityIndicatorSkin
        Result = null;

      Exception
        BodyException = null;

      CException
        MethodException = null;

      CException
        UnprocessedException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, typeof(CSkinManager), "ActivityIndicatorSkinGet()", ref UnprocessedException);
        // The indicator colour is the authentication page's progress-ring colour, even though this
        // skin is for the cabinet page.
        SAuthenticationPageColors
          AuthenticationPageColors = CColorProvider.AuthenticationPageColorsGet();
        SActivityIndicatorSkinSettings
          SkinSettings = new SActivityIndicatorSkinSettings
          {
            Color = AuthenticationPageColors.ProgressRing
          };
        SDynamicReference
          ActivityIndicatorSkinManager = new SDynamicReference("PGXamarinActivityIndicatorSkin1", "PGXamarinActivityIndicatorSkin1.CSkinManager", SkinSettings);
        // Result is declared as the abstract skin type, so the cast is needed to reach
        // SettingsApply; it succeeds because the object was created on this line.
        Result = new UCActivityIndicatorSkin();
        (Result as UCActivityIndicatorSkin).SettingsApply(ActivityIndicatorSkinManager);
      }
      catch(Exception Exception)
      {
        MethodException = CExceptionService.MethodExceptionCreate(CurrentObject, Exception);
      }
      finally
      {
        try
        {
          UnprocessedException = CExceptionService.CompositeExceptionOpen();
          try
          {
            if(MethodException != null)
            {
              // A failure in SettingsApply on the new indicator leads here, disposing the control
              // before it can be returned.
              CExceptionService.ObjectDispose(Result, true);
            }
          }
          catch(Exception DisposeException)
          {
            CExceptionService.CompositeExceptionElementAdd(UnprocessedException, DisposeException);
          }
        }
        catch(Exception FinalizerException)
        {
          BodyException = FinalizerException;
        }
        CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, MethodException, UnprocessedException, BodyException, Arguments);
      }
      return Result;
    }
    public override Object
      ActivityIndicatorSkinSettingsGet()
    {
      // INTERFACES.
      IExceptionHandle
        CurrentObject = this;

      Object[,]
        Arguments = null;

      Object
        Result = null;

      Exception
        BodyException = null;

      CException
        MethodException = null;

      CException
        UnprocessedException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, typeof(CSkinManager), "ActivityIndicatorSkinSettingsGet()", ref UnprocessedException);
        // The same reference ActivityIndicatorSkinGet hands its indicator, for a page that takes the
        // indicator from the skin service.
        SAuthenticationPageColors
          AuthenticationPageColors = CColorProvider.AuthenticationPageColorsGet();
        // Built with the same colour source and field as in ActivityIndicatorSkinGet, so the two
        // methods stay in step only while both are edited together.
        SActivityIndicatorSkinSettings
          SkinSettings = new SActivityIndicatorSkinSettings
          {
            Color = AuthenticationPageColors.ProgressRing
          };
        // Returned as a plain Object, so callers cast it back to SDynamicReference; a new
        // reference is made on every call.
        Result = new SDynamicReference("PGXamarinActivityIndicatorSkin1", "PGXamarinActivityIndicatorSkin1.CSkinManager", SkinSettings);
      }
      catch(Exception Exception)
      {
        BodyException = Exception;
      }
      // A colour lookup failure reaches the closing call as BodyException, and Result is still
      // null at that point.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Base, CurrentObject, BodyException, UnprocessedException, Arguments, MethodException);
      return Result;
    }
  }
}
