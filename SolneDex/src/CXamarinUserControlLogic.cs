/*
 * Implements the platform-specific control operations on Xamarin.Forms. Each interface method
 * takes untyped objects and casts them to the Xamarin.Forms type it expects, such as View,
 * Layout<View>, ContentView or VisualElement, so passing the wrong type throws
 * InvalidCastException. Disposal chains three shared static helpers: it marks the control subtree
 * as disposing, detaches the element from whichever parent holds it, then disposes it, collecting
 * every failure into one composite exception. Position and size go through AbsoluteLayout bounds
 * after conversion from physical to logical pixels.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;
using AIThreadingManager1;
using Xamarin.Forms;
using Constraint = Xamarin.Forms.Constraint;
using Layout = Xamarin.Forms.Layout;
using LayoutOptions = Xamarin.Forms.LayoutOptions;
using Size = Xamarin.Forms.Size;
using View = Xamarin.Forms.View;
using Label = Xamarin.Forms.Label;

namespace SolneDex
{
  public class CXamarinUserControlLogic : IPlatformSpecificUserControlLogic, IExceptionHandleMethod
  {
    public static void Init()
    {
      // Registers a new instance with CPlatformSpecificUILogic; this class keeps no reference to
      // it.
      CPlatformSpecificUILogic.Init(new CXamarinUserControlLogic());
    }
    void IPlatformSpecificUserControlLogic.ChildAppend(object iParent, object iChild)
    {
      ((Layout<View>)iParent).Children.Add((View)iChild);
    }
    void IPlatformSpecificUserControlLogic.ChildRemove(object iChild)
    {
      // The child is removed from its own current parent, which must be a Layout<View>. A child
      // with no parent casts to null and the Children access throws NullReferenceException, and a
      // ContentView parent fails the cast.
      var clsChild = (View)iChild;
      ((Layout<View>)clsChild.Parent).Children.Remove(clsChild);
    }
    void IPlatformSpecificUserControlLogic.ChildRemove(object iParent, object iChild)
    {
      ((Layout<View>)iParent).Children.Remove((View)iChild);
    }
    object IPlatformSpecificUserControlLogic.ContentGet(object iContainer)
    {
      return ((ContentView)iContainer).Content;
    }
    bool IPlatformSpecificUserControlLogic.ContentSet(object iContainer, object iContent)
    {
      ((ContentView)iContainer).Content = (View)iContent;
      return false;
    }
    void IPlatformSpecificUserControlLogic.Dispose(object iUIElement)
    {
      CException clsCompositeException = null;

      // All three disposal steps run inside one delegate passed to
      // CThreadingManager.SyncMainThreadCodeExecute, and the composite is opened and closed within
      // that same delegate.
      CThreadingManager.SyncMainThreadCodeExecute(() => {

        clsCompositeException = CExceptionService.CompositeExceptionOpen();

        try
        {
          // Each step has its own try, so a failure is recorded and the next step still runs. For
          // example, if detaching reports a disallowed parent type, an IExceptionHandle element is
          // still disposed.
          try
          {
            // Flagging comes first, so every IXamarinControl in the subtree already has Disposing
            // set while it is detached and disposed.
            InternalIsDisposingSet(iUIElement);
          }
          catch (Exception clsException)
          {
            CExceptionService.CompositeExceptionElementAdd(clsCompositeException, clsException);
          }

          try
          {
            InternalFromParentRemove(iUIElement);
          }
          catch (Exception clsException)
          {
            CExceptionService.CompositeExceptionElementAdd(clsCompositeException, clsException);
          }

          try
          {
            // Only elements implementing IExceptionHandle reach ObjectDispose; any other element
            // is just flagged and detached.
            if (iUIElement is IExceptionHandle)
            {
              CExceptionService.ObjectDispose(iUIElement, true);
            }
          }
          catch (Exception clsException)
          {
            CExceptionService.CompositeExceptionElementAdd(clsCompositeException, clsException);
          }
        }
        catch (Exception clsException)
        {
          // Reached only when something outside the three inner catches throws, such as
          // CompositeExceptionElementAdd itself. That failure is wrapped and added to the same
          // composite.
          CException obj = CExceptionService.InvalidCompositeHandleExceptionCreate(clsException);
          CExceptionService.CompositeExceptionElementAdd(clsCompositeException, obj);
        }

        // The composite is passed by ref, so the close call can replace or reset the local
        // variable.
        CExceptionService.CompositeExceptionClose(ref clsCompositeException);
      });
    }
    public static void FromParentRemove(object iUIElement)
    {
      // Exposes detaching on its own, without the disposing flag or the dispose step.
      InternalFromParentRemove(iUIElement);
    }
    private static Boolean IsParentDisposing(Element iChild)
    {
      Boolean clsResult = false;

      if (iChild.Parent != null)
      {
        if (iChild.Parent is IXamarinControl)
        {
          clsResult = ((IXamarinControl)iChild.Parent).Disposing;
        }

        if (!clsResult)
        {
          clsResult = IsParentDisposing(iChild.Parent);
        }
      }

      return clsResult;
    }
    /// <summary>
    /// Walks the element tree depth-first and sets Disposing on each IXamarinControl it reaches.
    /// IXamarinControl is tested first, so a control that is also a layout recurses through
    /// ChildrenGet rather than Children. Layouts recurse over their children and single-content
    /// hosts over Content. A plain View ends the branch, a null such as an empty Content is
    /// ignored, and a non-View object is reported as an unexpected type.
    /// </summary>
    private static void InternalIsDisposingSet(object iUIElement)
    {
      if (iUIElement != null)
      {
        if (iUIElement is IXamarinControl)
        {
          var clsTextBox = (IXamarinControl)iUIElement;
          clsTextBox.Disposing = true;
          foreach (var clsChild in clsTextBox.ChildrenGet())
          {
            InternalIsDisposingSet(clsChild);
          }
        }
        else if (iUIElement is Grid)
        {
          foreach (View clsView in ((Grid)iUIElement).Children)
          {
            InternalIsDisposingSet(clsView);
          }
        }
        else if (iUIElement is Layout<View>)
        {
          foreach (View clsView in ((Layout<View>)iUIElement).Children)
          {
            InternalIsDisposingSet(clsView);
          }
        }
        else if (iUIElement is ContentPage)
        {
          InternalIsDisposingSet(((ContentPage)iUIElement).Content);
        }
        else if (iUIElement is ScrollView)
        {
          InternalIsDisposingSet(((ScrollView)iUIElement).Content);
        }
        else if (iUIElement is ContentView)
        {
          InternalIsDisposingSet(((ContentView)iUIElement).Content);
        }
        else if (!(iUIElement is View))
        {
          CExceptionService.SystemExceptionThrow("Указан элемент неожиданного типа.", "iUIElement", iUIElement);
        }
      }
    }
    private static void InternalFromParentRemove(object iUIElement)
    {
      // The element must be a View, or the cast throws. If it has no parent, nothing happens. A
      // Layout<View> parent drops it from Children, while ContentView, ContentPage and ScrollView
      // parents get Content set to null. Any other parent type is reported.
      var clsElement = (View)iUIElement;

      if (clsElement.Parent != null)
      {
        if (clsElement.Parent is Layout<View>)
        {
          ((Layout<View>)clsElement.Parent).Children.Remove(clsElement);
        }
        else if (clsElement.Parent is ContentView)
        {
          ((ContentView)clsElement.Parent).Content = null;
        }
        else if (clsElement.Parent is ContentPage)
        {
          ((ContentPage)clsElement.Parent).Content = null;
        }
        else if (clsElement.Parent is ScrollView)
        {
          ((ScrollView)clsElement.Parent).Content = null;
        }
        else
        {
          CExceptionService.SystemExceptionThrow("У контрола задан родитель запрещенного типа.", "clsElement.Parent", clsElement.Parent);
        }
      }
    }

    bool IPlatformSpecificUserControlLogic.EnabledGet(object iUIElement)
    {
      return ((VisualElement)iUIElement).IsEnabled;
    }
    bool IPlatformSpecificUserControlLogic.EnabledSet(object iUIElement, bool iNewState)
    {
      var clsUIElement = (VisualElement)iUIElement;
      // Returns true only when IsEnabled actually changed. Passing the current value writes
      // nothing and returns false.
      bool clsResult = false;
      if (clsUIElement.IsEnabled != iNewState)
      {
        clsUIElement.IsEnabled = iNewState;
        clsResult = true;
      }
      return clsResult;
    }
    object IPlatformSpecificUserControlLogic.ParentGet(object iControl)
    {
      return ((Element)iControl).Parent;
    }
    bool IPlatformSpecificUserControlLogic.VisibleGet(object iUIElement)
    {
      return ((VisualElement)iUIElement).IsVisible;
    }
    bool IPlatformSpecificUserControlLogic.VisibleSet(object iUIElement, bool iNewState)
    {
      var clsUIElement = (VisualElement)iUIElement;
      // Same change-detection contract as EnabledSet, applied to IsVisible.
      bool clsResult = false;
      if (clsUIElement.IsVisible != iNewState)
      {
        clsUIElement.IsVisible = iNewState;
        clsResult = true;
      }
      return clsResult;
    }
    void IExceptionHandleMethod.ExceptionHandle(CException iException)
    {
      // Rethrows the given exception unchanged, so errors routed to this handler reach the caller.
      throw iException;
    }
    int IPlatformSpecificUserControlLogic.ZIndexGet(object iUIElement)
    {
      return 0;
    }
    bool IPlatformSpecificUserControlLogic.ZIndexSet(object iUIElement, int iNewValue)
    {
      // No numeric z-order is kept. Any positive value moves the view to the top of its parent's
      // children via RaiseChild, and zero or a negative value moves it to the bottom via
      // LowerChild, so 5 and 1 both raise. The parent comes from ParentView and must be a
      // Layout<View>; a missing parent is reported before either call.
      var clsView = (View)iUIElement;
      var clsParent = (Layout<View>)clsView.ParentView;
      if (clsParent == null ) 
      {
        CExceptionService.SystemExceptionThrow("Для указанного элемента не найден родительский.");
      }

      if ( iNewValue > 0 )
        clsParent.RaiseChild(clsView);
      else
        clsParent.LowerChild(clsView);
      return false;
    }
    object IPlatformSpecificUserControlLogic.ControlCreate(object iOwner, params object[] iParams)
    {
      // Each control is a new CPointerEventsConsumerContentView with iOwner stored in its
      // IXamarinControl Owner. ContainerCreate does the same with a UCAbsoluteLayout.
      var clsResult = new CPointerEventsConsumerContentView();
      ((IXamarinControl)clsResult).Owner = iOwner;
      return clsResult;
    }
    object IPlatformSpecificUserControlLogic.ContainerCreate(object iOwner, params object[] iParams)
    {
      var clsResult = new UCAbsoluteLayout();
      ((IXamarinControl)clsResult).Owner = iOwner;
      return clsResult;
    }
    void IPlatformSpecificUserControlLogic.BackgroundSet(object iUIElement, object iBackground)
    {
      // Accepts either a Color or a boxed uint, the form BackgroundGet returns through ToUint, so
      // a value read there can be set back. Any other boxed type, such as int, fails the unboxing
      // cast.
      if (iBackground is Color)
      {
        ((View)iUIElement).BackgroundColor = (Color)iBackground;
      }
      else
      {
        ((View)iUIElement).BackgroundColor = Color.FromUint((uint)iBackground);
      }
    }
    void IPlatformSpecificUserControlLogic.SizeAndPositionSet(object iElement, double? iLeft, double? iTop, double? iWidth,
                                                              double? iHeight)
    {
      var clsElement = (VisualElement)iElement;

      // Starts from the element's current AbsoluteLayout bounds and replaces only the components
      // given as non-null. Each is converted by CUnitConverter with the width or height converter.
      // For example, passing only iTop changes Y and keeps X, Width and Height. The size check
      // then finds no change, so SizeRequest is left alone while the new bounds are still applied.
      var clsNewClientRect = AbsoluteLayout.GetLayoutBounds(clsElement);
      var clsOldClientRect = clsNewClientRect;

      if (iLeft != null)
      {
        clsNewClientRect.X = CUnitConverter.WidthPhysicalToLogPixelsConvert((double)iLeft);
      }
      if (iTop != null)
      {
        clsNewClientRect.Y = CUnitConverter.HeightPhysicalToLogPixelsConvert((double)iTop);
      }
      if (iWidth != null)
      {
        clsNewClientRect.Width = CUnitConverter.WidthPhysicalToLogPixelsConvert((double)iWidth);
      }
      if (iHeight != null)
      {
        clsNewClientRect.Height = CUnitConverter.HeightPhysicalToLogPixelsConvert((double)iHeight);
      }
      // SizeRequest on an IXamarinControl is updated only when width or height changed, not on a
      // pure move.
      if (clsOldClientRect.Size != clsNewClientRect.Size)
      {
        if (clsElement is IXamarinControl)
        {
          ((IXamarinControl)clsElement).SizeRequest = clsNewClientRect.Size;
        }
      }
      // Bounds are written only when some component differs, so a call with all nulls or identical
      // values sets nothing.
      if (clsNewClientRect != clsOldClientRect)
      {
        AbsoluteLayout.SetLayoutBounds(clsElement, clsNewClientRect);
      }
    }
    /// <summary>
    /// Both structured overloads forward their four values to the nullable-argument overload above.
    /// </summary>
    void IPlatformSpecificUserControlLogic.SizeAndPositionSet(object iElement, SRect iRect)
    {
      ((IPlatformSpecificUserControlLogic)this).SizeAndPositionSet(iElement, 
                                                                   iRect.Left,
                                                                   iRect.Top,
                                                                   iRect.Width,
                                                                   iRect.Height);
    }
    void IPlatformSpecificUserControlLogic.SizeAndPositionSet(object iElement, SPoint iPoint, SSize iSize)
    {
      ((IPlatformSpecificUserControlLogic)this).SizeAndPositionSet(iElement,
                                                                   iPoint.X,
                                                                   iPoint.Y,
                                                                   iSize.Width,
                                                                   iSize.Height);
    }
    void IPlatformSpecificUserControlLogic.Clear(object iParent)
    {
      var clsParent = (Layout<View>)iParent;
      // Removes every child of a Layout<View>; when there are none, the Clear call is skipped.
      if (clsParent.Children.Count > 0)
      {
        clsParent.Children.Clear();
      }
    }
    double IPlatformSpecificUserControlLogic.OpacityGet(object iElement)
    {
      double clsResult = 0;

      clsResult = ((VisualElement)iElement).Opacity;

      return clsResult;
    }
    void IPlatformSpecificUserControlLogic.OpacitySet(object iElement, double iOpacity)
    {
      var clsUIElement = (VisualElement)iElement;
      // Assigns only on change, but unlike EnabledSet and VisibleSet it does not report whether
      // anything changed.
      if (clsUIElement.Opacity != iOpacity)
      {
        clsUIElement.Opacity = iOpacity;
      }
    }
    SUIElementLayoutInfo IPlatformSpecificUserControlLogic.LayoutUpdate(object iElement, bool iIgnoreVisibility)
    {
      return CLayout.LayoutUpdate((VisualElement)iElement, iIgnoreVisibility);
    }

    void IPlatformSpecificUserControlLogic.InputTransparentSet(object iElement, bool iValue)
    {
      ((VisualElement)iElement).InputTransparentSet(iValue);
    }
    object IPlatformSpecificUserControlLogic.BackgroundGet(object iUIElement)
    {
      return ((View)iUIElement).BackgroundColor.ToUint();
    }
  }
}
