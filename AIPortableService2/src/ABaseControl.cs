/*
 * Generic base for controls whose platform object has type TControl. The constructor asks
 * CPlatformSpecificUILogic.UI.ControlCreate for the native element and stores it, cast to
 * TControl, in the inherited UIElement. Control reads that element back as TControl. Content keeps
 * the assigned value in a field and also passes it to the platform ContentSet. ChildObjectsDispose
 * drops only the stored content reference.
 */
using System;


namespace AIPortableService2
{
    public abstract class ABaseControl<TControl> : AUIElement, GalroRio.IChildObjectsDisposeMethod
    {
      public ABaseControl(params object[] iParams)
      {
        try
        {
          // If ControlCreate returns something that is not a TControl, the cast throws
          // InvalidCastException before the assignment, so UIElement stays unassigned and the
          // catch reports the creation error through SystemExceptionThrow.
          UIElement = (TControl)CPlatformSpecificUILogic.UI.ControlCreate(this, iParams);
        }
        catch (Exception exception)
        {
          GalroRio.CExceptionService.SystemExceptionThrow("Control создан неверно", exception);
        }
        finally
        {
          GalroRio.CExceptionService.FinallyExceptionElementThrow();
        }
      }

      public TControl Control
      {
        get
        {
          // If the cast below throws and the catch handler returns normally, the getter returns
          // default(TControl).
          TControl clsResult = default(TControl);

          try
          {
            clsResult = (TControl)UIElement;
          }
          catch (Exception exception)
          {
            GalroRio.CExceptionService.CatchExceptionElementThrow(exception);
          }
          finally
          {
            GalroRio.CExceptionService.FinallyExceptionElementThrow();
          }

          return clsResult;
        }
      }

      private object mclsContent;
      public object Content
      {
        get
        {
          return mclsContent;
        }
        set
        {
          try
          {
            // The field is set before the platform call, so the getter returns the new value even
            // when ContentSet fails.
            mclsContent = value;

            CPlatformSpecificUILogic.UI.ContentSet(UIElement, value);
          }
          catch (Exception exception)
          {
            GalroRio.CExceptionService.CatchExceptionElementThrow(exception);
          }
          finally
          {
            GalroRio.CExceptionService.FinallyExceptionElementThrow();
          }
        }
      }


      void GalroRio.IChildObjectsDisposeMethod.ChildObjectsDispose()
      {
        try
        {
          mclsContent = null;

        }
        catch (Exception exception)
        {
          GalroRio.CExceptionService.CatchExceptionElementThrow(exception);
        }
        finally
        {
          GalroRio.CExceptionService.FinallyExceptionElementThrow();
        }
      }

   
    }
}
