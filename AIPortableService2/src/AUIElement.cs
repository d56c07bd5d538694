/*
 * Abstract root of the UI wrappers: each instance holds one platform-specific element object and
 * forwards size, position, input transparency, visibility, Z order, background, enabled state,
 * opacity and layout requests for it to CPlatformSpecificUILogic.UI. Those members each wrap their
 * platform call in try/catch/finally, pass caught exceptions to
 * GalroRio.CExceptionService.CatchExceptionElementThrow and call FinallyExceptionElementThrow
 * afterwards. The class also plugs into the GalroRio exception service: it exposes an
 * OnErrorOccurred event through IExceptionHandle and reports a creation stack trace as an
 * exception parameter. It hands disposal and finalization to CExceptionService.DisposeProcess and
 * DestructorProcess, and ChildObjectsDispose releases the platform element.
 */
using System;
using System.Collections.Generic;

namespace AIPortableService2
{
  public abstract class AUIElement : GalroRio.IExceptionHandle, IDisposable, GalroRio.IExceptionParametersProvider, GalroRio.IChildObjectsDisposeMethod
  {
    /// <summary>
    /// Gate checked by Dispose; it is set at the end of the constructor's try block, so it stays
    /// false if the stack capture before it throws.
    /// </summary>
    private bool mblnIsInitialized;
    /// <summary>
    /// Platform element for this wrapper; subclasses assign it through the protected UIElement
    /// setter, and until they do, the platform getters and setters below receive null.
    /// </summary>
    private object mclsUIElement;
    /// <summary>
    /// Captured only when the runtime mode is Debug; otherwise it stays null, and ParametersGet
    /// still reports it as a null StackTrace entry.
    /// </summary>
    private string mstrStackTrace;

    public AUIElement()
    {
      try
      {
        if (CApplication.RuntimeMode == RuntimeModesEnum.Debug)
        {
          mstrStackTrace = GalroRio.CExceptionService.CurrentStackStringViewGet();
        }
        // The constructor aspect the parts were built with marked a constructed element
        // initialized; most skins and components have no constructor of their own.
        mblnIsInitialized = true;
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

    /// <summary>
    /// Abstract, so each concrete element defines its own reaction to a new width and height.
    /// </summary>
    public abstract void Resize(double iWidth, double iHeight);


    /// <summary>
    /// Dispose does nothing until this flag is true. The constructor sets it; DisposeProcess
    /// clears it.
    /// </summary>
    public bool IsInitialized
    {
      get
      {
        return mblnIsInitialized;
      }
      set
      {
        mblnIsInitialized = value;
      }
    }

    public event GalroRio.OnErrorOccurredDelegate OnErrorOccurred;

    void GalroRio.IExceptionHandle.OnErrorOccuredInvoke(GalroRio.CException iException)
    {
      OnErrorOccurred(this, iException);
    }

    GalroRio.OnErrorOccurredDelegate GalroRio.IExceptionHandle.OnErrorOccurredDelegateGet()
    {
      // Returns the current multicast delegate, which is null while nothing is subscribed.
      return OnErrorOccurred;
    }

    void GalroRio.IExceptionHandle.OnErrorOccurredSubscribe(GalroRio.OnErrorOccurredDelegate iOnErrorOccurredHandler)
    {
      // Subscribing the same handler twice registers it twice, and each unsubscribe removes one
      // registration.
      OnErrorOccurred += iOnErrorOccurredHandler;
    }

    void GalroRio.IExceptionHandle.OnErrorOccurredUnSubscribe(GalroRio.OnErrorOccurredDelegate iOnErrorOccurredHandler)
    {
      OnErrorOccurred -= iOnErrorOccurredHandler;
    }

    /// <summary>
    /// If outside code sets IsInitialized to false, Dispose becomes a no-op; null is passed as the
    /// second argument of DisposeProcess.
    /// </summary>
    public void Dispose()
    {
      // Проверка вызова Dispose необходима, потому что в объекте цепочка вызова Dispose не пронзает слои приложения, 
      //  и объект может быть уничтожен до окончания его работы
      if (mblnIsInitialized)
        GalroRio.CExceptionService.DisposeProcess(this, null);
    }

    /// <summary>
    /// Unlike Dispose, the finalizer calls DestructorProcess without checking IsInitialized; it
    /// runs on the garbage collector's finalizer thread.
    /// </summary>
    ~AUIElement()
    {
      GalroRio.CExceptionService.DestructorProcess(this);
    }

    List<GalroRio.SExceptionParameter> GalroRio.IExceptionParametersProvider.ParametersGet()
    {
      // A new list is built on each call and holds a single StackTrace entry.
      List<GalroRio.SExceptionParameter> lstResult  = new List<GalroRio.SExceptionParameter>();

      lstResult.Add(new GalroRio.SExceptionParameter("StackTrace", mstrStackTrace));

      return lstResult;
    }

    #region AUIElement

    /// <summary>
    /// The Visible, ZIndex, Background, Enabled, Opacity and LayoutUpdate members read the field
    /// mclsUIElement directly, so an override of this getter does not change which object they pass
    /// to the platform.
    /// </summary>
    public virtual object UIElement
    {
      get
      {
        return mclsUIElement;
      }
      protected set
      {
        mclsUIElement = value;
      }
    }
    /// <summary>
    /// Установить размер и позицию
    /// </summary>
    public void SizeAndPositionSet(double? iLeft = null, double? iTop = null, double? iWidth = null, double? iHeight = null)
    {
      try
      {
        // Unlike the property accessors, this passes the wrapper itself rather than mclsUIElement
        // to the platform layer, and any argument left out is sent as null.
        CPlatformSpecificUILogic.UI.SizeAndPositionSet(this, iLeft, iTop, iWidth, iHeight);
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

    /// <summary>
    /// Установить размер и позицию
    /// </summary>
    public void SizeAndPositionSet(SRect iSizeAndPosition)
    {
      try
      {
        // The four SRect values go to the same platform call as the nullable overload.
        CPlatformSpecificUILogic.UI.SizeAndPositionSet(this, iSizeAndPosition.Left, iSizeAndPosition.Top, iSizeAndPosition.Width, iSizeAndPosition.Height);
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

    /// <summary>
    /// Установить свойство прозрачности для входящих сигналов
    /// </summary>
    public void InputTransparentSet(bool iValue)
    {
      try
      {
        // Like SizeAndPositionSet, this passes the wrapper itself, not the platform element.
        CPlatformSpecificUILogic.UI.InputTransparentSet(this, iValue);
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

    /// <summary>
    /// Показать/Скрыть
    /// </summary>
    public bool Visible
    {
      get
      {
        // Starts false, so the getter returns false if VisibleGet throws and the catch handler
        // returns normally.
        bool blnResult = false;

        try
        {
          blnResult = CPlatformSpecificUILogic.UI.VisibleGet(mclsUIElement);
        }
        catch (Exception exception)
        {
          GalroRio.CExceptionService.CatchExceptionElementThrow(exception);
        }
        finally
        {
          GalroRio.CExceptionService.FinallyExceptionElementThrow();
        }

        return blnResult;
      }
      set
      {
        try
        {
          // Nothing is cached in this class; a later get reads the state back from the platform
          // element.
          CPlatformSpecificUILogic.UI.VisibleSet(mclsUIElement, value);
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



    /// <summary>
    /// Уровень в Z-порядке. Чем выше значение, тем выше находится элемент.
    /// </summary>
    public int ZIndex
    {
      get
      {
        // Returns 0 if ZIndexGet throws and the handler returns normally.
        int intResult = 0;

        try
        {
          intResult = CPlatformSpecificUILogic.UI.ZIndexGet(mclsUIElement);
        }
        catch (Exception exception)
        {
          GalroRio.CExceptionService.CatchExceptionElementThrow(exception);
        }
        finally
        {
          GalroRio.CExceptionService.FinallyExceptionElementThrow();
        }

        return intResult;
      }
      set
      {
        try
        {
          CPlatformSpecificUILogic.UI.ZIndexSet(mclsUIElement, value);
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

    /// <summary>
    /// Фон элемента
    /// </summary>
    public object Background
    {
      get
      {
        // Returns null if BackgroundGet throws and the handler returns normally.
        object objResult = null;

        try
        {
          objResult = CPlatformSpecificUILogic.UI.BackgroundGet(mclsUIElement);
        }
        catch (Exception exception)
        {
          GalroRio.CExceptionService.CatchExceptionElementThrow(exception);
        }
        finally
        {
          GalroRio.CExceptionService.FinallyExceptionElementThrow();
        }

        return objResult;
      }
      set
      {
        try
        {
          CPlatformSpecificUILogic.UI.BackgroundSet(mclsUIElement, value);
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

    /// <summary>
    /// Доступность элемета
    /// </summary>
    public bool Enabled
    {
      get
      {
        // Returns false if EnabledGet throws and the handler returns normally, so a failed read
        // looks like a disabled element.
        bool blnResult = false;

        try
        {
          blnResult = CPlatformSpecificUILogic.UI.EnabledGet(mclsUIElement);
        }
        catch (Exception exception)
        {
          GalroRio.CExceptionService.CatchExceptionElementThrow(exception);
        }
        finally
        {
          GalroRio.CExceptionService.FinallyExceptionElementThrow();
        }

        return blnResult;
      }
      set
      {
        try
        {
          CPlatformSpecificUILogic.UI.EnabledSet(mclsUIElement, value);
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



    /// <summary>
    /// Значение прозрачности
    /// </summary>
    public double Opacity
    {
      get
      {
        // Returns 0, meaning fully transparent, if OpacityGet throws and the handler returns
        // normally.
        double dblResult = 0;

        try
        {
          dblResult = CPlatformSpecificUILogic.UI.OpacityGet(mclsUIElement);
        }
        catch (Exception exception)
        {
          GalroRio.CExceptionService.CatchExceptionElementThrow(exception);
        }
        finally
        {
          GalroRio.CExceptionService.FinallyExceptionElementThrow();
        }

        return dblResult;
      }
      set
      {
        try
        {
          CPlatformSpecificUILogic.UI.OpacitySet(mclsUIElement, value);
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

    public SUIElementLayoutInfo LayoutUpdate()
    {
      SUIElementLayoutInfo clsResult = null;
      try
      {

        // Passes false for the ignore-visibility flag, so this overload behaves like
        // LayoutUpdate(false); it returns null if the platform call throws and the handler returns
        // normally.
        clsResult = CPlatformSpecificUILogic.UI.LayoutUpdate(mclsUIElement, false);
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

    public SUIElementLayoutInfo LayoutUpdate(bool iIgnoreVisibility)
    {
      SUIElementLayoutInfo clsResult = null;
      try
      {

        // The flag is forwarded unchanged to the platform layout call.
        clsResult = CPlatformSpecificUILogic.UI.LayoutUpdate(mclsUIElement, iIgnoreVisibility);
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

    #endregion

    #region IChildObjectsDisposeMethod Members
    /// <summary>
    /// Unlike the other members, failures here are collected through CompositeExceptionElementAdd
    /// and there is no finally call; a null element skips the platform Dispose.
    /// </summary>
    void GalroRio.IChildObjectsDisposeMethod.ChildObjectsDispose()
    {
      try
      {
        if (mclsUIElement != null)
          CPlatformSpecificUILogic.UI.Dispose(mclsUIElement);
      }
      catch (Exception exception)
      {
        GalroRio.CExceptionService.CompositeExceptionElementAdd(exception);
      }
    }
    #endregion
  }
}
