/*
 * Container wrapper that creates its platform element through
 * CPlatformSpecificUILogic.UI.ContainerCreate and keeps its own list of appended children
 * alongside the platform's. ChildAppend, ChildRemove and Clear first update that list and then
 * forward the same change to the platform element. ChildAppend refuses an object already in the
 * list, and ChildObjectsDispose drops the list reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AIPortableService2
{
  public class CContainer : AUIElement, GalroRio.IChildObjectsDisposeMethod
  {
    private List<object> mlstChildren;

    public CContainer(params object[] iParams)
    {
      // The platform element is created before the child list, and neither step is inside a
      // try/catch, so a failure here propagates out of the constructor.
      UIElement = CPlatformSpecificUILogic.UI.ContainerCreate(this, iParams);
      mlstChildren = new List<object>();
    }

    public object Control
    {
      get
      {
        return UIElement;
      }
    }

    /// <summary>
    /// Добавить дочерний элемент
    /// </summary>
    public void ChildAppend(object iChild)
    {
      try
      {
        // Duplicates are found with List.Contains, which compares by Equals; a repeated child goes
        // to SystemExceptionThrow and is neither added to the list nor passed to the platform.
        if (mlstChildren.Contains(iChild))
          GalroRio.CExceptionService.SystemExceptionThrow("Этот объект уже добавлен", "Объект", iChild);
        else
        {
          mlstChildren.Add(iChild);

          CPlatformSpecificUILogic.UI.ChildAppend(UIElement, iChild);
        }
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
    /// Удалить дочерний объект
    /// </summary>
    public void ChildRemove(object iChild)
    {
      try
      {
        // Remove returns false for an object that is not in the list, but the platform ChildRemove
        // is still called.
        mlstChildren.Remove(iChild);

        CPlatformSpecificUILogic.UI.ChildRemove(UIElement, iChild);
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
    /// Очистить контейнер
    /// </summary>
    public void Clear()
    {
      try
      {
        // The local list is emptied before the platform call, so it is already empty even if the
        // platform Clear fails.
        mlstChildren.Clear();

        CPlatformSpecificUILogic.UI.Clear(UIElement);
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


    public override void Resize(double iWidth, double iHeight)
    {
      try
      {
      }
      catch (Exception exception)
      {
        GalroRio.CExceptionService.SystemExceptionThrow("Ошибка изменения размера контейнера", exception);
      }
      finally
      {
        GalroRio.CExceptionService.FinallyExceptionElementThrow();
      }
    }

    void GalroRio.IChildObjectsDisposeMethod.ChildObjectsDispose()
    {
      try
      {
        // The list is set to null rather than cleared, and the platform element's children are not
        // touched here.
        mlstChildren = null;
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
