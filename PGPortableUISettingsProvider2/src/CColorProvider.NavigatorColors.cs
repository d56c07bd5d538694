/*
 * Builds fixed color settings for UI parts: a cabinet page, and two navigator layouts, one
 * addressed by named state properties and one by indexers keyed on
 * AIPortableService2.ButtonStatesEnum. Each public static method creates a fresh settings object
 * on every call and fills it with hard-coded uint color values, so callers never share an
 * instance. All three methods wrap their body in the same pattern:
 * CExceptionService.BeforeBodyProcess runs inside the try, any exception is caught into a local,
 * and CExceptionService.AfterBodyProcess then receives it before the result is returned.
 */
namespace PGPortableUISettingsProvider2
{
  using System;

  using GalroRio;

  /// <summary>
  /// Color provider.
  /// </summary>
  public static partial class CColorProvider
  {
    /// <summary>
    /// Cabinet page colors 2 get.
    /// </summary>
    /// <returns>Colors settings.</returns>
    public static SCabinetPageColors CabinetPageColors2Get()
    {
      // The handle, inner exception and method info locals are never assigned in this method, so
      // AfterBodyProcess always receives null for them; _ExceptionInstance may be filled by
      // BeforeBodyProcess through its ref parameter.
      IExceptionHandle _ExceptionHandle = null;
      CException _ExceptionInstance = null;
      CException _InnerExceptionInstance = null;
      object[,] _MethodInfo = null;
      Type _CLASS_TYPE_FOR_EXCEPTION = typeof(CColorProvider);
      // The name is a literal, so renaming the method does not change the text passed to the
      // exception service.
      string _METHOD_NAME_FOR_EXCEPTION = "CabinetPageColors2Get()";

      Exception _ExceptionForTry = null;

      SCabinetPageColors _Result = null;

      try
      {
        // Called inside the try so that a failure here is captured in the same way as one in the
        // body.
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.UseCodeInformationalPublic,
          _ExceptionHandle,
          _CLASS_TYPE_FOR_EXCEPTION,
          _METHOD_NAME_FOR_EXCEPTION,
          ref _ExceptionInstance);


        _Result = new SCabinetPageColors();
        // The separator uses 0xFF04A863, the same value NavigatorColors2Get gives its Hot, Pressed
        // and HotPressed backgrounds.
        _Result.SeparatorColorSettings.Background = (uint)(0xFF04A863);
        _Result.Line1ColorSettings.Background = (uint)(0x00FFFFFF);
        _Result.Line1ColorSettings.Foreground = (uint)(0xFF003366);
        _Result.Line2ColorSettings.Background = (uint)(0x00FFFFFF);
        _Result.Line2ColorSettings.Foreground = (uint)(0xFF969696);
      }
      catch (Exception _Exception)
      {
        // The exception is kept rather than rethrown here, and what happens to it is left to
        // AfterBodyProcess.
        _ExceptionForTry = _Exception;
      }

      // Runs outside the try, so an exception it throws reaches the caller; if it returns, _Result
      // is returned as it stands, which after an early failure may be null or only partly filled.
      CExceptionService.AfterBodyProcess(
        MethodErrorHandleTypesEnum.UseCodeInformationalPublic,
        _ExceptionHandle,
        _ExceptionForTry,
        _ExceptionInstance,
        _MethodInfo,
        _InnerExceptionInstance);

      return _Result;
    }

    /// <summary>
    /// Navigators the colors get.
    /// </summary>
    /// <returns>Colors.</returns>
    public static SNavigatorColors NavigatorColorsGet()
    {
      IExceptionHandle _ExceptionHandle = null;
      CException _ExceptionInstance = null;
      CException _InnerExceptionInstance = null;
      object[,] _MethodInfo = null;
      Type _CLASS_TYPE_FOR_EXCEPTION = typeof(CColorProvider);
      string _METHOD_NAME_FOR_EXCEPTION = "NavigatorColorsGet()";

      Exception _ExceptionForTry = null;

      SNavigatorColors _Result = null;

      try
      {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.UseCodeInformationalPublic,
          _ExceptionHandle,
          _CLASS_TYPE_FOR_EXCEPTION,
          _METHOD_NAME_FOR_EXCEPTION,
          ref _ExceptionInstance);

        _Result = new SNavigatorColors();

        // List items get 0xFFFFFFFF for Normal and for every hot or pressed state, so the item
        // background is the same whether or not the user interacts with it.
        _Result.ListItem.Normal.Background = (uint)(0xFFFFFFFF);

        _Result.ListItem.Hot.Background = (uint)(0xFFFFFFFF);
        _Result.ListItem.Pressed.Background = (uint)(0xFFFFFFFF);
        _Result.ListItem.HotPressed.Background = (uint)(0xFFFFFFFF);


        // Every border state, including Disabled, gets 0xFFD2D2D2; NavigatorColors2Get writes the
        // same value to its border.
        _Result.Border.Normal.Background = (uint)(0xFFD2D2D2);
        _Result.Border.Disabled.Background = (uint)(0xFFD2D2D2); 
        _Result.Border.Hot.Background = (uint)(0xFFD2D2D2);
        _Result.Border.Pressed.Background = (uint)(0xFFD2D2D2);
        _Result.Border.HotPressed.Background = (uint)(0xFFD2D2D2);

        // Caption foreground stays 0xFF003366 in all five states, unlike NavigatorColors2Get,
        // which switches it to 0xFFFFFFFF once an item is hot or pressed.
        _Result.ListItemCaption.Normal.Foreground = (uint)(0xFF003366);
        _Result.ListItemCaption.Hot.Foreground = (uint)(0xFF003366);
        _Result.ListItemCaption.Pressed.Foreground = (uint)(0xFF003366);
        _Result.ListItemCaption.HotPressed.Foreground = (uint)(0xFF003366);
        _Result.ListItemCaption.Disabled.Foreground = (uint)(0xFF003366);

        // The caption background 0x00FFFFFF matches the background of both cabinet page lines.
        _Result.ListItemCaption.Normal.Background = (uint)(0x00FFFFFF);
        _Result.ListItemCaption.Hot.Background = (uint)(0x00FFFFFF);
        _Result.ListItemCaption.Pressed.Background = (uint)(0x00FFFFFF);
        _Result.ListItemCaption.HotPressed.Background = (uint)(0x00FFFFFF);


        // Counter foreground 0xFFFFFFFF and background 0xFFED1C24 are the same in every state, so
        // the counter looks the same however the item is interacted with.
        _Result.ListItemCounter.Normal.Foreground = (uint)(0xFFFFFFFF);
        _Result.ListItemCounter.Hot.Foreground = (uint)(0xFFFFFFFF);
        _Result.ListItemCounter.Pressed.Foreground = (uint)(0xFFFFFFFF);
        _Result.ListItemCounter.HotPressed.Foreground = (uint)(0xFFFFFFFF);
        _Result.ListItemCounter.Disabled.Foreground = (uint)(0xFFFFFFFF);

        _Result.ListItemCounter.Normal.Background = (uint)(0xFFED1C24);
        _Result.ListItemCounter.Hot.Background = (uint)(0xFFED1C24);
        _Result.ListItemCounter.Pressed.Background = (uint)(0xFFED1C24);
        _Result.ListItemCounter.HotPressed.Background = (uint)(0xFFED1C24);
      }
      catch (Exception _Exception)
      {
        _ExceptionForTry = _Exception;
      }

      CExceptionService.AfterBodyProcess(
        MethodErrorHandleTypesEnum.UseCodeInformationalPublic,
        _ExceptionHandle,
        _ExceptionForTry,
        _ExceptionInstance,
        _MethodInfo,
        _InnerExceptionInstance);

      return _Result;
    }

    /// <summary>
    /// Navigators the colors2 get.
    /// </summary>
    /// <returns>Colors.</returns>
    public static SNavigatorColors2 NavigatorColors2Get()
    {
      IExceptionHandle _ExceptionHandle = null;
      CException _ExceptionInstance = null;
      CException _InnerExceptionInstance = null;
      object[,] _MethodInfo = null;
      Type _CLASS_TYPE_FOR_EXCEPTION = typeof(CColorProvider);
      string _METHOD_NAME_FOR_EXCEPTION = "NavigatorColors2Get()";

      Exception _ExceptionForTry = null;

      SNavigatorColors2 _Result = null;

      try
      {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.UseCodeInformationalPublic,
          _ExceptionHandle,
          _CLASS_TYPE_FOR_EXCEPTION,
          _METHOD_NAME_FOR_EXCEPTION,
          ref _ExceptionInstance);

        _Result = new SNavigatorColors2();
 
        // Here states are set through indexers keyed by ButtonStatesEnum rather than named
        // properties; Normal gets 0xFFFFFFFF, while the three hot or pressed states below share
        // 0xFF04A863.
        _Result.Background[AIPortableService2.ButtonStatesEnum.Normal] = (uint)(0xFFFFFFFF);

        _Result.Background[AIPortableService2.ButtonStatesEnum.Hot] = (uint)(0xFF04A863);
        _Result.Background[AIPortableService2.ButtonStatesEnum.Pressed] = (uint)(0xFF04A863);
        _Result.Background[AIPortableService2.ButtonStatesEnum.HotPressed] = (uint)(0xFF04A863);

        // For example, a Normal caption uses 0xFF003366, while Hot, Pressed and HotPressed use
        // 0xFFFFFFFF, changing together with the background switch to 0xFF04A863 above.
        _Result.Caption[AIPortableService2.ButtonStatesEnum.Normal].Foreground = (uint)(0xFF003366);

        _Result.Caption[AIPortableService2.ButtonStatesEnum.Hot].Foreground = (uint)(0xFFFFFFFF);
        _Result.Caption[AIPortableService2.ButtonStatesEnum.Pressed].Foreground = (uint)(0xFFFFFFFF);
        _Result.Caption[AIPortableService2.ButtonStatesEnum.HotPressed].Foreground = (uint)(0xFFFFFFFF);

        _Result.Caption[AIPortableService2.ButtonStatesEnum.Normal].Background = (uint)(0x00FFFFFF);
        _Result.Caption[AIPortableService2.ButtonStatesEnum.Hot].Background = (uint)(0x00FFFFFF);
        _Result.Caption[AIPortableService2.ButtonStatesEnum.Pressed].Background = (uint)(0x00FFFFFF);
        _Result.Caption[AIPortableService2.ButtonStatesEnum.HotPressed].Background = (uint)(0x00FFFFFF);


        // The border keeps 0xFFD2D2D2 in all five states, so only background and caption change
        // with state in this layout.
        _Result.Border[AIPortableService2.ButtonStatesEnum.Normal] = (uint)(0xFFD2D2D2);
        _Result.Border[AIPortableService2.ButtonStatesEnum.Disabled] = (uint)(0xFFD2D2D2);
        _Result.Border[AIPortableService2.ButtonStatesEnum.Hot] = (uint)(0xFFD2D2D2);
        _Result.Border[AIPortableService2.ButtonStatesEnum.Pressed] = (uint)(0xFFD2D2D2);
        _Result.Border[AIPortableService2.ButtonStatesEnum.HotPressed] = (uint)(0xFFD2D2D2);
      }
      catch (Exception _Exception)
      {
        _ExceptionForTry = _Exception;
      }

      CExceptionService.AfterBodyProcess(
        MethodErrorHandleTypesEnum.UseCodeInformationalPublic,
        _ExceptionHandle,
        _ExceptionForTry,
        _ExceptionInstance,
        _MethodInfo,
        _InnerExceptionInstance);

      return _Result;
    }
  }
}
