/*
 * Renders a rounded rectangle, oval or plain rectangle for a Xamarin.Forms element on Android,
 * with optional fill gradient, border, progress-style arc and drop shadow. Settings reach the
 * renderer through OnElementChanged and IRoundedRectRenderer.SettingsChanged, both of which go
 * through InternalSettingsApply; it decides whether anything changed, keeps a private copy and
 * invalidates the view. OnDraw then rebuilds a cached bitmap through ControlBitmapCreate and the
 * shadow helper only when the settings or the canvas size changed, and otherwise redraws the
 * cached bitmaps. The two change flags shared by these methods are cleared only after a completed
 * draw, and InternalDispose releases the bitmaps and detaches the element.
 */
using Android.Graphics;
using AIAndroidGeneralService1;
using GalroRio;
using AIPortableService2;
using SolneDex;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using XARoundedRect1;
using Color = Xamarin.Forms.Color;

namespace BraneTraRenderers1
{
   /// <summary>
   /// Native Android renderer for a rounded-rectangle element; the element it serves must implement
   /// IRendererClient and be a UCRoundedRect, and every method body is wrapped in the
   /// CExceptionService before/after calls that route errors to the OnErrorOccurred event.
   /// </summary>
   public class CRoundedRectRenderer : ViewRenderer, IRoundedRectRenderer, IExceptionHandle, IDisposable,
                                       IChildObjectsDisposeMethod, IExceptionParametersProvider
   {
      #region Свойства

      /// <summary>
      /// Gates all three Dispose paths: while it is false, Dispose, Dispose(bool) and the finalizer
      /// skip the base disposal. Within this class only this setter writes the backing field.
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

      #endregion // Свойства

      #region Внутренние переменные

      /// <summary>
      /// Backing field for IsInitialized; starts false because nothing in the constructors sets it.
      /// </summary>
      private bool mblnIsInitialized;

      #region События

      /// <summary>
      /// Raised through IExceptionHandle.OnErrorOccuredInvoke; subscribers are added and removed
      /// only through the explicit IExceptionHandle methods at the end of the class.
      /// </summary>
      public event OnErrorOccurredDelegate OnErrorOccurred;

      #endregion // События

      #region Даные для навешивания блокировок

      /// <summary>
      /// Per-instance object created once and never reassigned in this class; here it backs
      /// GetHashCode and every equality member, which makes equality the same as instance identity.
      /// </summary>
      private object mclsObject = new object();

      #endregion // Даные для навешивания блокировок

      #region Константы

      /// <summary>
      /// Tolerance for comparing sizes, widths, radii and points: a border width moving from 2.0 to
      /// 2.05 differs by 0.05, which is under 0.1, so it does not count as a change.
      /// </summary>
      private const double DRAW_SIZE_MIN_DIFERENCE = 0.1d;

      #endregion // Константы

      #region Внутренние переменные

      /// <summary>
      /// Element that this renderer is attached to; set in OnElementChanged, told about detachment
      /// and cleared in InternalDispose, and OnDraw draws only while it reports IsInitialized.
      /// </summary>
      private IRendererClient mclsClient;
      /// <summary>
      /// Private copy of the last applied settings, or null when the element supplied none; OnDraw
      /// reads only this copy and never the caller's object.
      /// </summary>
      private SRoundedRectSettings mclsSettings;
      /// <summary>
      /// Set by InternalSettingsApply and cleared only at the end of a successful draw, so a change
      /// stays pending across draws that skip the drawing block.
      /// </summary>
      private bool mblnSettingsChanged;
      /// <summary>
      /// Canvas size seen on the previous draw; null until the first OnDraw, which makes the first
      /// draw count as a size change.
      /// </summary>
      private SSize? mclsSize;
      /// <summary>
      /// Set by OnDraw when the canvas size moves by more than the tolerance; it is cleared
      /// together with mblnSettingsChanged.
      /// </summary>
      private bool mblnSizeChanged;
      /// <summary>
      /// Cached shape bitmap produced by ControlBitmapCreate and reused on draws where nothing
      /// changed.
      /// </summary>
      private Bitmap mclsBitmap;
      /// <summary>
      /// Cached shadow bitmap filled by CShadowHelper.BitmapWithShadowDraw through its ref
      /// parameter; it may remain null when no shadow is drawn.
      /// </summary>
      private Bitmap mclsShadowBitmap;
      /// <summary>
      /// Position at which the cached bitmaps are drawn; the shown code always sets it to (0,0)
      /// when a bitmap is rebuilt.
      /// </summary>
      private SPoint mclsBitmapOffset;

      #endregion // Внутренние переменные

      #endregion // Внутренние переменные

      #region Внутренняя функциональность

      #region Статические методы

      /// <summary>
      /// Returns true when two color lists differ. Two nulls count as equal, one null as a change,
      /// a different count as a change, and otherwise the lists are compared element by element in
      /// order. Example: [Red, Blue] against [Red, Green] returns true at index 1, and two empty
      /// lists return false.
      /// </summary>
      private static bool IsColorsListChanged(List<Color> iListX, List<Color> iListY)
      {
         #region Установка метода

         // The method is static, so it has no instance to report through and passes a null handle
         // to the exception service.
         IExceptionHandle clsMethodHandle = null;

         #region Формирование имени метода

         // Name and value pairs handed to AfterBodyProcess so that a reported error can show the
         // arguments the method was called with.
         object[,] arrMethodParams = new object[,]
                                    {
                                        { "iListX", iListX },
                                        { "iListY", iListY }
                                    };

         const string strMethodFullName = nameof(IsColorsListChanged) +
                                          "(System.Collections.Generic.List<Xamarin.Forms.Color>, " +
                                          "System.Collections.Generic.List<Xamarin.Forms.Color>)";

         #endregion // Формирование имени метода

         Exception objException = null;
         CException clsMethodException = null;

         #endregion // Установка метода

         #region Установка возвращаемого значения

         bool blnRetVal = false;

         #endregion // Установка возвращаемого значения

         CException clsInternalException = null;

         try
         {
            #region Тело метода

            // Opening half of the wrapper that every method in this class uses; AfterBodyProcess
            // at the end is the matching closing half and receives any exception caught in
            // between.
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.XamarinForms,
                                                clsMethodHandle, typeof(CRoundedRectRenderer),
                                                strMethodFullName,
                                                ref clsInternalException);

            #region Решение

            // Two missing lists are treated as unchanged, so switching between two settings
            // objects that both lack gradient colors never triggers a redraw.
            if ((iListX == null) && (iListY == null))
            {
               blnRetVal = false;
            }
            else if ((iListX != null) && (iListY != null))
            {
               // Lists of equal length start as unchanged, and the first differing position then
               // flips the result and stops the loop.
               if (iListX.Count == iListY.Count)
               {
                  blnRetVal = false;

                  // The loop bound is Count - 1 inclusive, so an empty list runs no iterations and
                  // the result stays false.
                  for (int i = 0; i <= iListX.Count - 1; i++)
                  {
                     if (iListX[i] != iListY[i])
                     {
                        blnRetVal = true;

                        break;
                     }
                  }
               }
               else
               {
                  blnRetVal = true;
               }
            }
            else
            {
               blnRetVal = true;
            }

            #endregion // Решение

            #endregion // Тело метода
         }
         catch (Exception e)
         {
            objException = e;
         }

         #region Финализация метода

         // Called after the try/catch, so any exception stored in objException is handed over here
         // rather than left to escape; on that path the return value is still its false default.
         CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.XamarinForms,
                                            clsMethodHandle, objException,
                                            clsInternalException, arrMethodParams,
                                            clsMethodException);

         #endregion // Финализация метода

         #region Возврат параметров

         return blnRetVal;

         #endregion // Возврат параметров
      }

      #endregion // Статические методы

      #region Базовые методы

      /// <summary>
      /// Releases what this renderer holds: both cached bitmaps, then the link to the element.
      /// Failures in the individual steps are collected into one composite exception, so one
      /// failing step does not stop the rest. Called when the element is removed and from
      /// IChildObjectsDisposeMethod.
      /// </summary>
      private void InternalDispose()
      {
         #region Установка метода

         IExceptionHandle clsMethodHandle = this;

         #region Формирование имени метода

         object[,] arrMethodParams = null;

         const string strMethodFullName = nameof(InternalDispose) +
                                          "()";

         #endregion // Формирование имени метода

         Exception objException = null;
         CException clsMethodException = null;

         #endregion // Установка метода

         CException clsInternalException = null;

         try
         {
            #region Тело метода

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.XamarinForms,
                                                clsMethodHandle, typeof(CRoundedRectRenderer),
                                                strMethodFullName,
                                                ref clsInternalException);

            // Opens a composite exception that collects errors from the steps below and is closed
            // before the method finishes.
            clsInternalException = CExceptionService.CompositeExceptionOpen();

            try
            {
               #region Решение

               #region Диспозирование managed-объектов, не владеющих неуправляемыми ресурсами

               // The bitmap fields are set to null right after disposal, so a later OnDraw or a
               // second InternalDispose does not touch a released bitmap.
               CExceptionService.ObjectDispose(mclsBitmap, true);
               mclsBitmap = null;

               CExceptionService.ObjectDispose(mclsShadowBitmap, true);
               mclsShadowBitmap = null;

               #endregion // Диспозирование managed-объектов, не владеющих неуправляемыми ресурсами

               #region Диспозирование managed-объектов, владеющих неуправляемыми ресурсами или производящих диспозирование других managed-объектов, владеющих неуправляемыми ресурсами

               // The element is told about detachment by passing null to RendererAttached, and
               // only when it still reports IsInitialized; an exception from that call is added to
               // the composite exception instead of aborting.
               try
               {
                  if (mclsClient != null)
                  {
                     if (mclsClient.IsInitialized)
                     {
                        mclsClient.RendererAttached(null);
                     }
                  }
               }
               catch (Exception e)
               {
                  CExceptionService.CompositeExceptionElementAdd(clsInternalException, e);
               }

               // Cleared even when detaching failed, so OnDraw stops drawing for this element from
               // now on.
               mclsClient = null;

               #endregion // Диспозирование managed-объектов, владеющих неуправляемыми ресурсами или производящих диспозирование других managed-объектов, владеющих неуправляемыми ресурсами

               #endregion // Решение
            }
            catch (Exception e)
            {
               // Reached only when something outside the individual step handlers throws; the
               // error is wrapped before it is added to the composite exception.
               CExceptionService.CompositeExceptionElementAdd(clsInternalException,
                                                              CExceptionService.InvalidCompositeHandleExceptionCreate(e));
            }

            // Closes the composite exception, passed by ref, before AfterBodyProcess receives it
            // as the internal exception.
            CExceptionService.CompositeExceptionClose(ref clsInternalException);

            #endregion // Тело метода
         }
         catch (Exception e)
         {
            objException = e;
         }

         #region Финализация метода

         CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.XamarinForms,
                                            clsMethodHandle, objException,
                                            clsInternalException, arrMethodParams,
                                            clsMethodException);

         #endregion // Финализация метода
      }

      /// <summary>
      /// Applies new settings. It first works out whether they differ from the stored copy, then
      /// stores a private copy when they do, and finally invalidates the view so OnDraw rebuilds
      /// the bitmap. This is the only place that sets mblnSettingsChanged to true.
      /// </summary>
      private void InternalSettingsApply(SRoundedRectSettings iSettings)
      {
         #region Установка метода

         IExceptionHandle clsMethodHandle = this;

         #region Формирование имени метода

         object[,] arrMethodParams = new object[,]
                                    {
                                        { "iSettings", iSettings }
                                    };

         const string strMethodFullName = nameof(InternalSettingsApply) +
                                          "(" + nameof(XARoundedRect1) +
                                          "." + nameof(SRoundedRectSettings) + ")";

         #endregion // Формирование имени метода

         Exception objException = null;
         CException clsMethodException = null;

         #endregion // Установка метода

         CException clsInternalException = null;

         try
         {
            #region Тело метода

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.XamarinForms,
                                                clsMethodHandle, typeof(CRoundedRectRenderer),
                                                strMethodFullName,
                                                ref clsInternalException);

            #region Определение состояния изменений

            // Comparison is skipped while an earlier change is still waiting for a draw, so a
            // pending change cannot be undone by a later call whose settings happen to match.
            if (!mblnSettingsChanged)
            {
               // Going from no settings to no settings is not a change.
               if ((mclsSettings == null) && (iSettings == null))
               {
                  mblnSettingsChanged = false;
               }
               else if ((mclsSettings != null) && (iSettings != null))
               {
                  // Numbers are compared with the 0.1 tolerance and colors and flags exactly.
                  // Gradient stops use CComparer and gradient colors use IsColorsListChanged.
                  // Example: RadiusX 10.0 to 10.08 is no change, while 10.0 to 10.2 is a change.
                  mblnSettingsChanged = mclsSettings.ArcAngle != iSettings.ArcAngle ||
                                        mclsSettings.ArcColor != iSettings.ArcColor ||
                                        mclsSettings.BorderColor != iSettings.BorderColor ||
                                        Math.Abs(mclsSettings.BorderWidth - iSettings.BorderWidth) > DRAW_SIZE_MIN_DIFERENCE ||
                                        Math.Abs(mclsSettings.End.X - iSettings.End.X) > DRAW_SIZE_MIN_DIFERENCE ||
                                        Math.Abs(mclsSettings.End.Y - iSettings.End.Y) > DRAW_SIZE_MIN_DIFERENCE ||
                                        mclsSettings.FillColor != iSettings.FillColor ||
                                        mclsSettings.HasArc != iSettings.HasArc ||
                                        mclsSettings.HasGradient != iSettings.HasGradient ||
                                        mclsSettings.HasShadow != iSettings.HasShadow ||
                                        Math.Abs(mclsSettings.RadiusX - iSettings.RadiusX) > DRAW_SIZE_MIN_DIFERENCE ||
                                        Math.Abs(mclsSettings.RadiusY - iSettings.RadiusY) > DRAW_SIZE_MIN_DIFERENCE ||
                                        mclsSettings.ShadowColor != iSettings.ShadowColor ||
                                        Math.Abs(mclsSettings.ShadowOffset.X - iSettings.ShadowOffset.X) > DRAW_SIZE_MIN_DIFERENCE ||
                                        Math.Abs(mclsSettings.ShadowOffset.Y - iSettings.ShadowOffset.Y) > DRAW_SIZE_MIN_DIFERENCE ||
                                        Math.Abs(mclsSettings.ShadowWidth - iSettings.ShadowWidth) > DRAW_SIZE_MIN_DIFERENCE ||
                                        Math.Abs(mclsSettings.Start.X - iSettings.Start.X) > DRAW_SIZE_MIN_DIFERENCE ||
                                        Math.Abs(mclsSettings.Start.Y - iSettings.Start.Y) > DRAW_SIZE_MIN_DIFERENCE ||
                                        !CComparer.Equals(mclsSettings.GradientStops, iSettings.GradientStops) ||
                                        IsColorsListChanged(mclsSettings.GradientColors, iSettings.GradientColors);
               }
               else
               {
                  // Settings appearing or disappearing, where exactly one side is null, always
                  // counts as a change.
                  mblnSettingsChanged = true;
               }
            }

            #endregion // Определение состояния изменений

            #region Создание копии параметров

            // Null settings are stored as null, so OnDraw stops drawing and leaves the layer type
            // alone.
            if (iSettings == null)
            {
               mclsSettings = null;
            }
            else if (mblnSettingsChanged)
            {
               // A new object is filled only when something changed; otherwise the old copy is
               // kept, and values within the tolerance, such as BorderWidth 2.05 against a stored
               // 2.0, are not taken over.
               mclsSettings = new SRoundedRectSettings();

               // The gradient lists are copied into new lists, so later changes to the caller's
               // lists cannot alter the stored settings without passing through this method.
               if (iSettings.GradientColors != null)
               {
                  mclsSettings.GradientColors = new List<Color>(iSettings.GradientColors);
               }

               if (iSettings.GradientStops != null)
               {
                  mclsSettings.GradientStops = new List<double>(iSettings.GradientStops);
               }

               mclsSettings.ArcAngle = iSettings.ArcAngle;
               mclsSettings.ArcColor = iSettings.ArcColor;
               mclsSettings.BorderColor = iSettings.BorderColor;
               mclsSettings.BorderWidth = iSettings.BorderWidth;
               mclsSettings.End = iSettings.End;
               mclsSettings.FillColor = iSettings.FillColor;
               mclsSettings.HasArc = iSettings.HasArc;
               mclsSettings.HasGradient = iSettings.HasGradient;
               mclsSettings.HasShadow = iSettings.HasShadow;
               mclsSettings.RadiusX = iSettings.RadiusX;
               mclsSettings.RadiusY = iSettings.RadiusY;
               mclsSettings.ShadowColor = iSettings.ShadowColor;
               mclsSettings.ShadowOffset = iSettings.ShadowOffset;
               mclsSettings.ShadowWidth = iSettings.ShadowWidth;
               mclsSettings.Start = iSettings.Start;
            }

            #endregion // Создание копии параметров

            #region Обновление дизайна

            // Invalidate asks Android to redraw the view, which leads to OnDraw where the pending
            // flag is consumed.
            if (mblnSettingsChanged)
            {
               Invalidate();
            }

            #endregion // Обновление дизайна

            #endregion // Тело метода
         }
         catch (Exception e)
         {
            objException = e;
         }

         #region Финализация метода

         CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.XamarinForms,
                                            clsMethodHandle, objException,
                                            clsInternalException, arrMethodParams,
                                            clsMethodException);

         #endregion // Финализация метода
      }

      /// <summary>
      /// Builds a new ARGB_8888 bitmap of the full canvas size and draws the shape into it: path
      /// fill or gradient, then the border stroke, then the arc. On failure the half-built bitmap
      /// is recycled and disposed in the finally block. The caller owns the returned bitmap.
      /// </summary>
      private Bitmap ControlBitmapCreate(SRoundedRectSettings iSettings, int iWidth, int iHeight, RectF iBitmapRect)
      {
         #region Установка метода

         IExceptionHandle clsMethodHandle = this;

         #region Формирование имени метода

         object[,] arrMethodParams = new object[,]
                                    {
                                        { "iSettings", iSettings },
                                        { "iWidth", iWidth },
                                        { "iHeight", iHeight },
                                        { "iBitmapRect", iBitmapRect }
                                    };

         const string strMethodFullName = nameof(ControlBitmapCreate) +
                                          "(" + nameof(XARoundedRect1) +
                                          "." + nameof(SRoundedRectSettings) + ", " +
                                          "System.Int32, System.Int32, Android.Graphics.RectF)";

         #endregion // Формирование имени метода

         Exception objException = null;
         CException clsMethodException = null;

         #endregion // Установка метода

         #region Установка возвращаемого значения

         Bitmap clsReturnValue = null;

         #endregion // Установка возвращаемого значения

         CException clsInternalException = null;

         try
         {
            #region Тело метода

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.XamarinForms,
                                                clsMethodHandle, typeof(CRoundedRectRenderer),
                                                strMethodFullName,
                                                ref clsInternalException);

            #region Инициализация управляемых ресурсов

            // The bitmap covers the whole canvas and the shape is drawn inside iBitmapRect, which
            // may be smaller when a shadow needs room.
            clsReturnValue = Bitmap.CreateBitmap(iWidth, iHeight, Bitmap.Config.Argb8888, true);
            RectF clsDrawRectangle = new RectF(iBitmapRect);

            #endregion // Инициализация управляемых ресурсов

            #region Решение

            using (var canvas = new Canvas())
            {
               canvas.SetBitmap(clsReturnValue);
               canvas.DrawColor(Android.Graphics.Color.Transparent);

               #region Определение состояния границы рамки

               // A border is drawn only when it has a positive width and a color that is not fully
               // transparent.
               bool blnHasBorder = iSettings.BorderWidth > 0d && iSettings.BorderColor.A != 0d;

               #endregion // Определение состояния границы рамки

               #region Определение состояния отображения окружности

               // The arc needs the HasArc flag, a positive angle and a visible color; the oval
               // path shape below depends on HasArc alone.
               bool blnHasArc = iSettings.HasArc && iSettings.ArcAngle > 0d && iSettings.ArcColor.A != 0d;

               #endregion // Определение состояния отображения окружности

               #region Корретировка окна отображения

               float fltBorderOffsetMin = 0;
               float fltBorderOffsetMax = 0;

               // A stroke is centered on its path, so the rectangle is pulled inward by half the
               // border width to keep the whole stroke inside the bitmap. Example: width 3 gives
               // floor 1 and ceiling 2, so the rectangle 0,0,100,50 becomes 1,1,98,48.
               if (blnHasBorder)
               {
                  // Floor on the left and top with ceiling on the right and bottom splits an odd
                  // width without a fractional offset; a width of 2 moves every side by 1.
                  fltBorderOffsetMin = (float)Math.Floor(iSettings.BorderWidth / 2d);
                  fltBorderOffsetMax = (float)Math.Ceiling(iSettings.BorderWidth / 2d);

                  clsDrawRectangle.Left += fltBorderOffsetMin;
                  clsDrawRectangle.Top += fltBorderOffsetMin;

                  clsDrawRectangle.Right -= fltBorderOffsetMax;
                  clsDrawRectangle.Bottom -= fltBorderOffsetMax;
               }

               #endregion // Корретировка окна отображения

               #region Создание дизайна

               using (Path path = new Path())
               {
                  #region Формирование дизайна

                  // With HasArc set the shape is an oval inscribed in the rectangle, whatever the
                  // radii are.
                  if (iSettings.HasArc)
                  {
                     path.AddOval(clsDrawRectangle, Path.Direction.Cw);
                  }
                  else if (iSettings.RadiusX > 0d && iSettings.RadiusY > 0d)
                  {
                     // The radii are limited to half the rectangle's size so the corners cannot
                     // overlap. Example: RadiusX 80 on a rectangle 97 wide becomes min(80, 48.5) =
                     // 48.5.
                     float fltRadiusX = (float)Math.Min(iSettings.RadiusX, clsDrawRectangle.Width() / 2f);
                     float fltRadiusY = (float)Math.Min(iSettings.RadiusY, clsDrawRectangle.Height() / 2f);

                     path.AddRoundRect(clsDrawRectangle, fltRadiusX, fltRadiusY, Path.Direction.Cw);
                  }
                  else
                  {
                     path.AddRect(clsDrawRectangle, Path.Direction.Cw);
                  }

                  #endregion // Формирование дизайна

                  #region Рисовка

                  using (Paint paint = new Paint())
                  {
                     // Anti-aliasing is turned on only when at least one radius is above 6;
                     // smaller or no rounding keeps hard edges.
                     if (iSettings.RadiusX <= 6 && iSettings.RadiusY <= 6)
                     {
                        paint.AntiAlias = false;
                     }
                     else
                     {
                        paint.AntiAlias = true;
                     }

                     // When HasGradient is set, GradientColors and GradientStops must both be
                     // present, since both are read without a null check.
                     if (iSettings.HasGradient)
                     {
                        // Start and End are fractions of the rectangle's width and height and are
                        // not shifted by its Left and Top. Example: Start (0, 0.5) and End (1,
                        // 0.5) on a 100 by 50 rectangle run from (0, 25) to (100, 25).
                        float fltX0 = clsDrawRectangle.Width() * (float)iSettings.Start.X;
                        float fltY0 = clsDrawRectangle.Height() * (float)iSettings.Start.Y;

                        float fltX1 = clsDrawRectangle.Width() * (float)iSettings.End.X;
                        float fltY1 = clsDrawRectangle.Height() * (float)iSettings.End.Y;

                        // Each Forms color is converted to an Android color int and each stop to a
                        // float; Android's LinearGradient expects as many positions as colors.
                        var arrColors = iSettings.GradientColors.Select(c => (int)c.ToAndroid()).ToArray();
                        var arrStops = iSettings.GradientStops.Select(d => (float)d).ToArray();

                        LinearGradient clsGradient;

                        // Mirror tiling reflects the gradient beyond the start and end points
                        // instead of clamping it.
                        clsGradient = new LinearGradient(fltX0, fltY0, fltX1, fltY1,
                                                         arrColors, arrStops,
                                                         Shader.TileMode.Mirror);

                        paint.SetShader(clsGradient);
                     }
                     else
                     {
                        // Without a gradient the path is filled with the single fill color.
                        paint.Color = iSettings.FillColor.ToAndroid();
                        paint.SetStyle(Paint.Style.Fill);
                     }

                     canvas.DrawPath(path, paint);
                  }

                  #endregion // Рисовка

                  #region Рисовка границы

                  // The border reuses the same path, so it follows the oval, rounded or square
                  // shape chosen above.
                  if (blnHasBorder)
                  {
                     using (Paint paint = new Paint())
                     {
                        paint.Color = iSettings.BorderColor.ToAndroid();
                        paint.SetStyle(Paint.Style.Stroke);
                        paint.StrokeWidth = (float)iSettings.BorderWidth;

                        canvas.DrawPath(path, paint);
                     }
                  }

                  #endregion // Рисовка границы
               }

               #endregion // Создание дизайна

               #region Рисовка окружности индикатора состояния

               // The arc is drawn last so that it sits on top of the fill and the border.
               if (blnHasArc)
               {
                  using (Paint paint = new Paint())
                  {
                     paint.Color = iSettings.ArcColor.ToAndroid();
                     paint.SetStyle(Paint.Style.Stroke);
                     paint.StrokeWidth = (float)iSettings.BorderWidth;
                     paint.AntiAlias = true;

                     // The start angle of -90 degrees is the top of the oval, and the sweep runs
                     // clockwise by ArcAngle. Example: 90 goes from 12 o'clock to 3 o'clock and
                     // 360 draws a full ring, using the border width as stroke width.
                     canvas.DrawArc(clsDrawRectangle, -90, (float)iSettings.ArcAngle, false, paint);
                  }
               }

               #endregion // Рисовка окружности индикатора состояния
            }

            #endregion // Решение

            #endregion // Тело метода
         }
         catch (Exception e)
         {
            // The error is turned into a method exception here so that the finally block can tell
            // failure from success.
            clsMethodException = CExceptionService.MethodExceptionCreate(clsMethodHandle, e);
         }
         finally
         {
            #region Финализация метода

            try
            {
               clsInternalException = CExceptionService.CompositeExceptionOpen();

               try
               {
                  #region Освобождение управляемых ресурсов, выделенных вне блоков Try-Catch-Finally

                  // The bitmap is recycled and disposed only on failure; on success it is handed
                  // to the caller, which becomes its owner.
                  if ((clsMethodException != null) && (clsReturnValue != null))
                  {
                     clsReturnValue.Recycle();

                     CExceptionService.ObjectDispose(clsReturnValue, true);
                  }

                  #endregion // Освобождение управляемых ресурсов, выделенных вне блоков Try-Catch-Finally
               }
               catch (Exception e)
               {
                  CExceptionService.CompositeExceptionElementAdd(clsInternalException, e);
               }
            }
            catch (Exception e)
            {
               objException = e;
            }

            // Closes the wrapper for a method that uses a finally block, passing both the method
            // exception and any errors raised during cleanup.
            CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.XamarinForms,
                                                    clsMethodHandle, clsMethodException,
                                                    clsInternalException, objException,
                                                    arrMethodParams);

            #endregion // Финализация метода
         }

         #region Возврат параметров

         return clsReturnValue;

         #endregion // Возврат параметров
      }

      #endregion // Базовые методы

      #endregion // Внутренняя функциональность

      #region Имплементация IDisposable

      /// <summary>
      /// Public disposal runs the base Dispose through the exception service, and only once
      /// IsInitialized has been set.
      /// </summary>
      public void Dispose()
      {
         if (mblnIsInitialized)
         {
            CExceptionService.DisposeProcess(this, BaseDispose);
         }
      }

      /// <summary>
      /// Named wrapper around base.Dispose() so that it can be passed as a delegate to
      /// DisposeProcess.
      /// </summary>
      private void BaseDispose()
      {
         base.Dispose();
      }

      /// <summary>
      /// Finalizer: calls base.Dispose(false) under the same IsInitialized gate, then always calls
      /// DestructorProcess.
      /// </summary>
      ~CRoundedRectRenderer()
      {
         if (mblnIsInitialized)
         {
            CExceptionService.DisposeProcess(this, () => base.Dispose(false));
         }

         CExceptionService.DestructorProcess(this);
      }

      /// <summary>
      /// Android and Forms dispose calls arrive here and are forwarded to the base class under the
      /// IsInitialized gate.
      /// </summary>
      protected override void Dispose(bool iDisposing)
      {
         if (mblnIsInitialized)
         {
            CExceptionService.DisposeProcess(this, () => base.Dispose(iDisposing));
         }
      }

      #endregion // Имплементация IDisposable

      #region Конструкторы

      /// <summary>
      /// Main constructor; every other constructor chains to it.
      /// </summary>
      public CRoundedRectRenderer(Android.Content.Context iContext) :
         base(iContext)
      {
         #region Установка метода

         IExceptionHandle clsMethodHandle = this;

         #region Формирование имени метода

         object[,] arrMethodParams = new object[,]
                                    {
                                        { "iContext", iContext }
                                    };

         const string strMethodFullName = nameof(CRoundedRectRenderer) +
                                          "(" + nameof(Android) + "." + nameof(Android.Content) +
                                          "." + nameof(Android.Content.Context) + ")";

         #endregion // Формирование имени метода

         Exception objException = null;
         CException clsMethodException = null;

         #endregion // Установка метода

         CException clsInternalException = null;

         try
         {
            #region Тело метода

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor,
                                                clsMethodHandle, typeof(CRoundedRectRenderer),
                                                strMethodFullName,
                                                ref clsInternalException);

            #region Решение

            // Android view groups skip OnDraw by default, and turning off will-not-draw makes this
            // renderer's OnDraw run.
            SetWillNotDraw(false);

            #endregion // Решение

            #endregion // Тело метода
         }
         catch (Exception e)
         {
            objException = e;
         }

         #region Финализация метода

         CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor,
                                            clsMethodHandle, objException,
                                            clsInternalException, arrMethodParams,
                                            clsMethodException);

         #endregion // Финализация метода
      }

      /// <summary>
      /// Constructor used for Java handle wrapping; it passes only the context on through
      /// this(iContext) and records the handle and ownership values solely as logged parameters.
      /// </summary>
      public CRoundedRectRenderer(IntPtr iJavaReference, Android.Runtime.JniHandleOwnership iTransfer,
                                  Android.Content.Context iContext) :
         this(iContext)
      {
         #region Установка метода

         IExceptionHandle clsMethodHandle = this;

         #region Формирование имени метода

         object[,] arrMethodParams = new object[,]
                                    {
                                        { "iJavaReference", iJavaReference },
                                        { "iTransfer", iTransfer },
                                        { "iContext", iContext }
                                    };

         const string strMethodFullName = nameof(CRoundedRectRenderer) +
                                          "(System.IntPtr, Android.Runtime.JniHandleOwnership, " +
                                          "Android.Content.Context)";

         #endregion // Формирование имени метода

         Exception objException = null;
         CException clsMethodException = null;

         #endregion // Установка метода

         CException clsInternalException = null;

         try
         {
            #region Тело метода

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor,
                                                clsMethodHandle, typeof(CRoundedRectRenderer),
                                                strMethodFullName,
                                                ref clsInternalException);

            #region Решение

            #endregion // Решение

            #endregion // Тело метода
         }
         catch (Exception e)
         {
            objException = e;
         }

         #region Финализация метода

         CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor,
                                            clsMethodHandle, objException,
                                            clsInternalException, arrMethodParams,
                                            clsMethodException);

         #endregion // Финализация метода
      }

      #endregion // Конструкторы

      #region Методы

      #region Методы для переопределения

      /// <summary>
      /// Attaches to a new element or tears down when the element is removed. A new element must
      /// implement IRendererClient and must be a UCRoundedRect, whose current settings are applied
      /// at once.
      /// </summary>
      protected override void OnElementChanged(ElementChangedEventArgs<View> iArgs)
      {
         #region Установка метода

         IExceptionHandle clsMethodHandle = this;

         #region Формирование имени метода

         object[,] arrMethodParams = new object[,]
                                    {
                                        { "iArgs", iArgs }
                                    };

         const string strMethodFullName = nameof(OnElementChanged) +
                                          "(Xamarin.Forms.Platform.Android.ElementChangedEventArgs" +
                                          "<Xamarin.Forms.View>)";

         #endregion // Формирование имени метода

         Exception objException = null;
         CException clsMethodException = null;

         #endregion // Установка метода

         CException clsInternalException = null;

         try
         {
            #region Тело метода

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.XamarinForms,
                                                clsMethodHandle, typeof(CRoundedRectRenderer),
                                                strMethodFullName,
                                                ref clsInternalException);

            #region Решение

            // The base class updates Element before the code below reads it.
            base.OnElementChanged(iArgs);

            // A null new element means the renderer is being detached, so its resources are
            // released.
            if (iArgs.NewElement == null)
            {
               InternalDispose();
            }
            else
            {
               #region Присоединение клиента

               // The element is told about this renderer through RendererAttached, which lets it
               // call back into IRoundedRectRenderer.SettingsChanged.
               if (iArgs.NewElement is IRendererClient)
               {
                  mclsClient = (IRendererClient)iArgs.NewElement;

                  mclsClient.RendererAttached(this);
               }
               else
               {
                  // An element of the wrong type makes this throw, and the exception is caught and
                  // reported by the surrounding wrapper.
                  CExceptionService.SystemExceptionThrow("Класс не реализует интерфейс IRendererClient.",
                                                         nameof(iArgs) + "." + nameof(iArgs.NewElement),
                                                         iArgs.NewElement);
               }

               #endregion // Присоединение клиента

               // The element's own background color is made transparent, so what shows is the
               // shape painted in OnDraw.
               Element.BackgroundColor = Color.Transparent;

               SRoundedRectSettings clsSettings;

               // The first settings come straight from the element, so the first draw has
               // something to show before any SettingsChanged call.
               clsSettings = ((UCRoundedRect)Element).SettingsGet();

               InternalSettingsApply(clsSettings);
            }

            #endregion // Решение

            #endregion // Тело метода
         }
         catch (Exception e)
         {
            objException = e;
         }

         #region Финализация метода

         CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.XamarinForms,
                                            clsMethodHandle, objException,
                                            clsInternalException, arrMethodParams,
                                            clsMethodException);

         #endregion // Финализация метода
      }

      /// <summary>
      /// Always requests a zero size whatever the constraints are, so the rendered area depends
      /// entirely on the size the layout gives the view.
      /// </summary>
      public override SizeRequest GetDesiredSize(int iWidthConstraint, int iHeightConstraint)
      {
         #region Установка метода

         IExceptionHandle clsMethodHandle = this;

         #region Формирование имени метода

         object[,] arrMethodParams = new object[,]
                                    {
                                        { "iWidthConstraint", iWidthConstraint },
                                        { "iHeightConstraint", iHeightConstraint }
                                    };

         const string strMethodFullName = nameof(GetDesiredSize) +
                                          "(System.Int32, System.Int32)";

         #endregion // Формирование имени метода

         Exception objException = null;
         CException clsMethodException = null;

         #endregion // Установка метода

         #region Установка возвращаемого значения

         SizeRequest clsReturnValue = new SizeRequest();

         #endregion // Установка возвращаемого значения

         CException clsInternalException = null;

         try
         {
            #region Тело метода

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ThreadFirstManaged,
                                                clsMethodHandle, typeof(CRoundedRectRenderer),
                                                strMethodFullName,
                                                ref clsInternalException);

            #region Решение

            // On an error the result stays the default SizeRequest created before the try block.
            clsReturnValue = new SizeRequest(new Size(0, 0));

            #endregion // Решение

            #endregion // Тело метода
         }
         catch (Exception e)
         {
            objException = e;
         }

         #region Финализация метода

         CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ThreadFirstManaged,
                                            clsMethodHandle, objException,
                                            clsInternalException, arrMethodParams,
                                            clsMethodException);

         #endregion // Финализация метода

         #region Возврат параметров

         return clsReturnValue;

         #endregion // Возврат параметров
      }

      /// <summary>
      /// Draws the shape. It picks a layer type for the shadow, detects size changes, and then
      /// either rebuilds the cached bitmaps or redraws them. If the element is not attached, the
      /// settings are null or the canvas is empty, nothing is drawn and the change flags stay set.
      /// </summary>
      protected override void OnDraw(Canvas iCanvas)
      {
         #region Установка метода

         IExceptionHandle clsMethodHandle = this;

         #region Формирование имени метода

         object[,] arrMethodParams = new object[,]
                                    {
                                        { "iCanvas", iCanvas }
                                    };

         const string strMethodFullName = nameof(OnDraw) +
                                          "(" + nameof(Android) + "." + nameof(Android.Graphics) +
                                          "." + nameof(Android.Graphics.Canvas) + ")";

         #endregion // Формирование имени метода

         Exception objException = null;
         CException clsMethodException = null;

         #endregion // Установка метода

         #region Установка финализатора

         Bitmap objBitmap = null;

         #endregion // Установка финализатора

         CException clsInternalException = null;

         try
         {
            #region Тело метода

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.XamarinFormsDraw,
                                                clsMethodHandle, typeof(CRoundedRectRenderer),
                                                strMethodFullName,
                                                ref clsInternalException);

            #region Решение

            // The base class draws first, and the shape is painted over whatever it drew.
            base.OnDraw(iCanvas);

            // The layer type switches to software when a visible shadow with a positive width is
            // wanted, and back to hardware otherwise; with null settings the current type is left
            // unchanged.
            if (mclsSettings != null)
            {
               if (mclsSettings.HasShadow && mclsSettings.ShadowColor.A != 0 && mclsSettings.ShadowWidth > 0)
               {
                  if (LayerType != Android.Views.LayerType.Software)
                  {
                     // Для отображения тени нужен режим Software
                     SetLayerType(Android.Views.LayerType.Software, null);
                  }
               }
               else
               {
                  if (LayerType != Android.Views.LayerType.Hardware)
                  {
                     SetLayerType(Android.Views.LayerType.Hardware, null);
                  }
               }
            }

            // Like the settings flag, a size change already detected is kept until a completed
            // draw clears it.
            if (!mblnSizeChanged)
            {
               // The first draw, where no previous size exists, or a change of more than 0.1 pixel
               // in either dimension sets the flag. Example: 300 to 300 is no change and 300 to
               // 320 is a change.
               if (!mclsSize.HasValue ||
                   Math.Abs(mclsSize.Value.Width - iCanvas.Width) > DRAW_SIZE_MIN_DIFERENCE ||
                   Math.Abs(mclsSize.Value.Height - iCanvas.Height) > DRAW_SIZE_MIN_DIFERENCE)
               {
                  mblnSizeChanged = true;
               }
            }

            // Stored on every draw, including draws that skip drawing, so the next comparison uses
            // the latest canvas size.
            mclsSize = new SSize(iCanvas.Width, iCanvas.Height);

            // A positive width and height are required because a bitmap cannot be created with a
            // zero dimension.
            if (mclsClient != null && mclsClient.IsInitialized &&
                mclsSettings != null && iCanvas.Width > 0 && iCanvas.Height > 0)
            {
               var clsDrawRectF = new RectF(0, 0, iCanvas.Width, iCanvas.Height);

               // Save and the matching Restore confine the clip to this drawing, so the clip does
               // not stay on the canvas afterwards.
               iCanvas.Save();

               iCanvas.ClipRect(clsDrawRectF);

               // The cached bitmap is rebuilt only when the settings or the canvas size changed
               // since the last draw; otherwise the stored bitmaps are redrawn as they are. Both
               // flags are cleared together once a draw through this block has completed.
               if (mblnSettingsChanged || mblnSizeChanged)
               {
                  // Unlike the layer-type check above, this test does not require a positive
                  // ShadowWidth.
                  bool blnHasShadow = mclsSettings.HasShadow && mclsSettings.ShadowColor.A != 0;

                  if (blnHasShadow)
                  {
                     // With a shadow, the shape is drawn into the rectangle that ShadowCalculate
                     // derives from the shadow offset and width rather than into the full canvas.
                     clsDrawRectF = CShadowHelper.ShadowCalculate(mclsSettings.ShadowOffset, mclsSettings.ShadowWidth, clsDrawRectF);
                  }

                  // Stored in a local first so that, if anything below fails, the finally block
                  // can recycle it.
                  objBitmap = ControlBitmapCreate(mclsSettings, iCanvas.Width, iCanvas.Height, clsDrawRectF);

                  // The old bitmaps are recycled and disposed before they are replaced, so native
                  // bitmap memory is not held twice across redraws.
                  if (mclsBitmap != null)
                  {
                     mclsBitmap.Recycle();
                     CExceptionService.ObjectDispose(mclsBitmap, false);
                  }

                  if (mclsShadowBitmap != null)
                  {
                     mclsShadowBitmap.Recycle();
                     CExceptionService.ObjectDispose(mclsShadowBitmap, false);
                  }

                  // From here the new bitmap is owned by the field and is drawn again at this
                  // offset on later unchanged draws.
                  mclsBitmap = objBitmap;
                  mclsBitmapOffset = new SPoint(0, 0);

                  // Draws the new bitmap, and its shadow when there is one, and fills the shadow
                  // bitmap field through ref for reuse on later draws.
                  CShadowHelper.BitmapWithShadowDraw(iCanvas, blnHasShadow, objBitmap, mclsBitmapOffset,
                                                     mclsSettings.ShadowOffset, mclsSettings.ShadowWidth, mclsSettings.ShadowColor.ToAndroid(),
                                                     true, ref mclsShadowBitmap);
               }
               else
               {
                  // Unchanged draw: the shadow is placed at offset + ShadowOffset - ShadowWidth.
                  // Example: offset (0,0), ShadowOffset (4,4) and width 6 put it at (-2,-2),
                  // followed by the shape at the offset.
                  if (mclsShadowBitmap != null)
                  {
                     iCanvas.DrawBitmap(mclsShadowBitmap,
                                        (float)(mclsBitmapOffset.X + mclsSettings.ShadowOffset.X - mclsSettings.ShadowWidth),
                                        (float)(mclsBitmapOffset.Y + mclsSettings.ShadowOffset.Y - mclsSettings.ShadowWidth), null);
                  }

                  iCanvas.DrawBitmap(mclsBitmap, (float)mclsBitmapOffset.X, (float)mclsBitmapOffset.Y, null);
               }

               iCanvas.Restore();

               // Both flags are cleared only here, so a draw that throws earlier keeps them set
               // and the next draw tries the rebuild again.
               mblnSettingsChanged = false;
               mblnSizeChanged = false;
            }

            #endregion // Решение

            #endregion // Тело метода
         }
         catch (Exception e)
         {
            clsMethodException = CExceptionService.MethodExceptionCreate(clsMethodHandle, e);
         }
         finally
         {
            #region Финализация метода

            try
            {
               clsInternalException = CExceptionService.CompositeExceptionOpen();

               #region Освобождение управляемых ресурсов, привязанных к окружению

               #region Освобождение управляемых ресурсов, которые использовались только локально в методе в результате ошибки

               try
               {
                  // A bitmap is recycled and disposed only when the draw failed.
                  if ((clsMethodException != null) && (objBitmap != null))
                  {
                     objBitmap.Recycle();
                  }
               }
               catch (Exception e)
               {
                  CExceptionService.CompositeExceptionElementAdd(clsInternalException, e);
               }

               if (clsMethodException != null)
               {
                  CExceptionService.ObjectDispose(objBitmap, true);
               }

               #endregion // Освобождение управляемых ресурсов, которые использовались только локально в методе в результате ошибки

               #endregion // Освобождение управляемых ресурсов, привязанных к окружению
            }
            catch (Exception e)
            {
               objException = e;
            }

            CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.XamarinFormsDraw,
                                                    clsMethodHandle, clsMethodException,
                                                    clsInternalException, objException,
                                                    arrMethodParams);

            #endregion // Финализация метода
         }
      }

      #endregion // Методы для переопределения

      #region Методы для имплементации интерфейса IRoundedRectRenderer

      /// <summary>
      /// Entry point through which the attached element pushes new settings; it only forwards them
      /// to InternalSettingsApply, which decides whether a redraw is needed.
      /// </summary>
      void IRoundedRectRenderer.SettingsChanged(SRoundedRectSettings iSettings)
      {
         #region Установка метода

         IExceptionHandle clsMethodHandle = this;

         #region Формирование имени метода

         object[,] arrMethodParams = new object[,]
                                    {
                                        { "iSettings", iSettings }
                                    };

         const string strMethodFullName = nameof(IRoundedRectRenderer) +
                                          "." + nameof(IRoundedRectRenderer.SettingsChanged) +
                                          "(" + nameof(XARoundedRect1) +
                                          "." + nameof(SRoundedRectSettings) + ")";

         #endregion // Формирование имени метода

         Exception objException = null;
         CException clsMethodException = null;

         #endregion // Установка метода

         CException clsInternalException = null;

         try
         {
            #region Тело метода

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ThreadFirstManaged,
                                                clsMethodHandle, typeof(CRoundedRectRenderer),
                                                strMethodFullName,
                                                ref clsInternalException);

            #region Решение

            InternalSettingsApply(iSettings);

            #endregion // Решение

            #endregion // Тело метода
         }
         catch (Exception e)
         {
            objException = e;
         }

         #region Финализация метода

         CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ThreadFirstManaged,
                                            clsMethodHandle, objException,
                                            clsInternalException, arrMethodParams,
                                            clsMethodException);

         #endregion // Финализация метода
      }

      #endregion // Методы для имплементации интерфейса IRoundedRectRenderer

      #region Стандартный интерфейс

      #region Переопределяемые методы сравнения объектов

      /// <summary>
      /// The hash comes from the per-instance object, consistent with the identity-based Equals
      /// below.
      /// </summary>
      public override int GetHashCode()
      {
         return mclsObject.GetHashCode();
      }

      /// <summary>
      /// Java-side equality: true only when the argument is a CRoundedRectRenderer sharing the same
      /// private object, which means the same instance.
      /// </summary>
      public override bool Equals(Java.Lang.Object iObject)
      {
         if (iObject == null)
         {
            return false;
         }

         CRoundedRectRenderer clsObject = iObject as CRoundedRectRenderer;

         if (clsObject == null)
         {
            return false;
         }

         return mclsObject.Equals(clsObject.mclsObject);
      }

      public override bool Equals(object iObject)
      {
         if (iObject == null)
         {
            return false;
         }

         CRoundedRectRenderer clsObject = iObject as CRoundedRectRenderer;

         if (clsObject == null)
         {
            return false;
         }

         return mclsObject.Equals(clsObject.mclsObject);
      }

      #endregion // Переопределяемые методы сравнения объектов

      #region Предопределенные методы сравнения объектов

      public bool Equals(CRoundedRectRenderer iObject)
      {
         if (iObject == null)
         {
            return false;
         }

         return mclsObject.Equals(iObject.mclsObject);
      }

      /// <summary>
      /// True for two nulls or the same instance; because each instance has its own private object,
      /// two different renderers never compare equal.
      /// </summary>
      public static bool operator == (CRoundedRectRenderer iObject1, CRoundedRectRenderer iObject2)
      {
         if (ReferenceEquals(iObject1, iObject2))
         {
            return true;
         }

         if (iObject1 is null || iObject2 is null)
         {
            return false;
         }

         // Reference comparison of the private objects, agreeing with Equals.
         return iObject1.mclsObject == iObject2.mclsObject;
      }

      public static bool operator != (CRoundedRectRenderer iObject1, CRoundedRectRenderer iObject2)
      {
         return !(iObject1 == iObject2);
      }

      #endregion // Предопределенные методы сравнения объектов

      #region Помощь в визуализации состояния объекта

      /// <summary>
      /// Returns a fixed text made of the namespace and class name, the same for every instance.
      /// </summary>
      public override string ToString()
      {
         return "BraneTraRenderers1" +
                "." + nameof(CRoundedRectRenderer);
      }

      #endregion // Помощь в визуализации состояния объекта

      #endregion // Стандартный интерфейс

      #endregion // Методы

      #region Имплементация IExceptionHandle

      /// <summary>
      /// Called by the exception service to raise OnErrorOccurred with this renderer as the sender.
      /// </summary>
      void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
      {
         OnErrorOccurred.Invoke(this, iException);
      }

      OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
      {
         return OnErrorOccurred;
      }

      /// <summary>
      /// Subscription goes through this interface because the exception service works with
      /// IExceptionHandle rather than the concrete class.
      /// </summary>
      void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
      {
         OnErrorOccurred += iOnErrorOccurredHandler;
      }

      void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
      {
         OnErrorOccurred -= iOnErrorOccurredHandler;
      }

      #endregion // Имплементация IExceptionHandle

      #region Имплементация IChildObjectsDisposeMethod

      /// <summary>
      /// Lets the exception service release this renderer's child objects; it runs the same
      /// InternalDispose used when the element is removed.
      /// </summary>
      void IChildObjectsDisposeMethod.ChildObjectsDispose()
      {
         #region Установка метода

         IExceptionHandle clsMethodHandle = this;

         #region Формирование имени метода

         object[,] arrMethodParams = null;

         const string strMethodFullName = nameof(IChildObjectsDisposeMethod) +
                                          "." + nameof(IChildObjectsDisposeMethod.ChildObjectsDispose) +
                                          "()";

         #endregion // Формирование имени метода

         Exception objException = null;
         CException clsMethodException = null;

         #endregion // Установка метода

         CException clsInternalException = null;

         try
         {
            #region Тело метода

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDispose,
                                                clsMethodHandle, typeof(CRoundedRectRenderer),
                                                strMethodFullName,
                                                ref clsInternalException);

            #region Решение

            InternalDispose();

            #endregion // Решение

            #endregion // Тело метода
         }
         catch (Exception e)
         {
            objException = e;
         }

         #region Финализация метода

         CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDispose,
                                            clsMethodHandle, objException,
                                            clsInternalException, arrMethodParams,
                                            clsMethodException);

         #endregion // Финализация метода
      }

      #endregion // Имплементация IChildObjectsDisposeMethod

      #region Имплементация IExceptionParametersProvider

      /// <summary>
      /// Supplies no extra state for error reports; each call returns a new empty list.
      /// </summary>
      List<SExceptionParameter> IExceptionParametersProvider.ParametersGet()
      {
         return new List<SExceptionParameter>();
      }

      #endregion // Имплементация IExceptionParametersProvider
   }
}
