/*
 * Produces the toggle switch skin for this package: ToggleSwitchSkinGet builds a
 * UCToggleSwitchSkin and runs its internal SettingsApply, which creates the skin's child views,
 * before handing it out. Each method runs its body between CExceptionService.BeforeBodyProcess and
 * an after-step, passing the method signature as text and, where the method has arguments, a
 * name/value array of them.
 */
using System;

using GalroRio;
using XAToggleSwitch2;

namespace PGXamarinToggleSwitchSkin3
  {
  public class CSkinManager : AToggleSwitchSkinManager
    {

    /// <summary>
    /// iSettings reaches the after-step only inside the name/value array, paired with its parameter
    /// name.
    /// </summary>
    public override void SettingsApply(object iSettings)
      {
      Object[,] objParameters = new Object[,] { { "iSettings", iSettings } };
      Exception expBody = null;
      CException clsMethodException = null;
      CException clsCompositeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InstanceMethod, this, typeof(CSkinManager), "SettingsApply(System.Object)", ref clsCompositeException);

        // *** Действия до выполнения метода ***


        // *** Основная часть метода ***


        // *** Действия после выполнения метода ***


        }
      catch (Exception exp)
        {
        expBody = exp;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InstanceMethod, this, expBody, clsCompositeException, objParameters, clsMethodException);
      }

    /// <summary>
    /// Returns a new skin whose child views already exist; the skin's SettingsApply has to run
    /// before Resize or StateChange, since both work on the views it creates.
    /// </summary>
    public override AToggleSwitchSkin ToggleSwitchSkinGet()
      {
      Object[,] objParameters = null;
      AToggleSwitchSkin clsReturn = null;
      Exception expFinalizer = null;
      CException clsMethodException = null;
      CException clsCompositeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InstanceMethod, this, typeof(CSkinManager), "ToggleSwitchSkinGet()", ref clsCompositeException);

        // *** Действия до выполнения метода ***


        // *** Основная часть метода ***

        clsReturn = new UCToggleSwitchSkin();
        ((UCToggleSwitchSkin)clsReturn).SettingsApply();

        // *** Действия после выполнения метода ***


        }
      catch (Exception exp)
        {
        clsMethodException = CExceptionService.MethodExceptionCreate(this, exp);
        }
      finally
        {
        try
          {
          clsCompositeException = CExceptionService.CompositeExceptionOpen();
          // If anything escaped the body, the partly built skin is passed to ObjectDispose here in
          // finally, before AfterFinalizerProcess receives the method exception.
          if (clsMethodException != null)
            {
            CExceptionService.ObjectDispose(clsReturn, true);
            }
          }
        catch (Exception exp)
          {
          expFinalizer = exp;
          }
        CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.InstanceMethod, this, clsMethodException, clsCompositeException, expFinalizer, objParameters);
        }
      
      return clsReturn;
      }

    }
  }
