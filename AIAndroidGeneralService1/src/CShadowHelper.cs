/*
 * Helpers for drop shadows in Android drawing. ShadowCalculate works on a rectangle: it computes
 * how much the content area must shrink so that the content, moved by the shadow offset and grown
 * by the shadow width, stays within the original extent. BitmapWithShadowDraw renders the shadow
 * in several steps. It pads the source bitmap, blurs it with RenderScript, turns its alpha into a
 * mask filled with the shadow colour, draws that at the shadow offset and then draws the source on
 * top. Temporary bitmaps, canvases and paints are released in a finally block. The shadow bitmap
 * outlives the call only when the caller asks for it. The two methods share no state.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;
using Android.Graphics;
using Android.App;
using Android.Support.V8.Renderscript;

namespace AIAndroidGeneralService1
{
    /// <summary>
    /// Класс с вспомогательными методами отрисовки тени.
    /// </summary>
    public static class CShadowHelper
    {
        /// <summary>
        /// Narrows the given rectangle so that the content and its shadow fit within it. For bounds
        /// (0,0,100,50), offset (4,6) and width 3, the union is (0,0,107,59) and the result is
        /// (0,0,93,41). With offset (-4,-6), the union is (-7,-9,100,50) and the result is
        /// (7,9,100,50).
        /// </summary>
        public static RectF ShadowCalculate(SPoint iShadowOffset,
                                            Double iShadowWidth,
                                            RectF iBoundedRect)
        {
            IExceptionHandle lHandle = null;
            // Argument names and values passed to AfterBodyProcess at the end of the method.
            Object[,] lAnalysisParameters = new Object[,] {
                                                              {"iShadowOffset", iShadowOffset},
                                                              {"iShadowWidth", iShadowWidth},
                                                              {"iBoundedRect", iBoundedRect}
                                                          };


            System.Type lMT = typeof(CShadowHelper);
            String lMN = "ShadowCalculate(AIPortableService2.SPoint, System.Double, Android.Graphics.RectF)";


            // Stays null if BeforeBodyProcess fails before the copy below is made.
            RectF oCalculatedRect = null;

            Exception lBE = null;
            CException lMCOEC = null;
            CException lMCExC = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodCallExceptionCreate,
                                                    lHandle,
                                                    lMT,
                                                    lMN,
                                                    ref lMCExC);

                // Works on a new RectF, so the caller's rectangle is not changed.
                oCalculatedRect = new RectF(iBoundedRect);

                RectF lShadowRect = new RectF(iBoundedRect);
                // Shadow area before blurring: the bounds moved by the shadow offset.
                lShadowRect.Offset((Single)iShadowOffset.X,
                                   (Single)iShadowOffset.Y);

                RectF lShadowBoundRect = new RectF(lShadowRect);
                // A negative inset grows the rectangle on every side. A width of 3 adds 3 to the
                // left, top, right and bottom.
                lShadowBoundRect.Inset(-(Single)iShadowWidth, -(Single)iShadowWidth);

                // The union also covers the content itself, so the area spans both the shape and
                // its shadow.
                lShadowBoundRect.Union(iBoundedRect);

                // Math.Min(0, edge) is zero unless the area reaches below zero. In that case the
                // left or top edge moves inward by that amount: a union left of -7 moves Left from
                // 0 to 7.
                oCalculatedRect.Left -= System.Math.Min(0.0F, lShadowBoundRect.Left);
                oCalculatedRect.Top -= System.Math.Min(0.0F, lShadowBoundRect.Top);

                // The union's right and bottom are compared with the bounds' width and height, so
                // extents are measured from the origin. Any overshoot, such as 107 against a width
                // of 100, is taken off the right or bottom edge. An area that stays inside changes
                // nothing.
                oCalculatedRect.Right += iBoundedRect.Width() - System.Math.Max(iBoundedRect.Width(), lShadowBoundRect.Right);
                oCalculatedRect.Bottom += iBoundedRect.Height() - System.Math.Max(iBoundedRect.Height(), lShadowBoundRect.Bottom);
            }
            catch (Exception lE1)
            {
                lBE = lE1;
            }


            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodCallExceptionCreate,
                                               lHandle,
                                               lBE,
                                               lMCExC,
                                               lAnalysisParameters,
                                               lMCOEC);


            // Returns the narrowed rectangle, or null if the failure happened before it was
            // created.
            return (oCalculatedRect);
        }


        /// <summary>
        /// Отрисовывает изображение с тенью.
        /// </summary>
        /// <param name="iCanvas">Холст отрисовки. Не может быть NULL.</param>
        /// <param name="iHasShadow">Значение, указывающее, нужно ли отрисовывать тень.</param>
        /// <param name="iSourceBitmap">Исходное изображение. Не может быть NULL.</param>
        /// <param name="iBitmapOffset">Координаты изображения на холсте.</param>
        /// <param name="iShadowOffset">Смещение тени относительно изображения.</param>
        /// <param name="iShadowWidth">Ширина тени.</param>
        /// <param name="iShadowColor">Цвет тени.</param>
        /// <param name="iReturnShadowBitmap">Значение, указывающее, нужно ли возвращать изображение тени.</param>
        /// <param name="oShadowBitmap">Изображение тени.</param>
        public static void BitmapWithShadowDraw(Canvas iCanvas,
                                                Boolean iHasShadow,
                                                Bitmap iSourceBitmap,
                                                SPoint iBitmapOffset,
                                                SPoint iShadowOffset,
                                                Double iShadowWidth,
                                                Color iShadowColor,
                                                Boolean iReturnShadowBitmap,
                                                ref Bitmap oShadowBitmap)
        {
            IExceptionHandle lHandle = null;
            Object[,] lAnalysisParameters = new Object[,] {
                                                              { "iCanvas", iCanvas },
                                                              { "iHasShadow", iHasShadow },
                                                              { "iSourceBitmap", iSourceBitmap },
                                                              { "iBitmapOffset", iBitmapOffset },
                                                              { "iShadowOffset", iShadowOffset },
                                                              { "iShadowWidth", iShadowWidth },
                                                              { "iShadowColor", iShadowColor },
                                                              { "iReturnShadowBitmap", iReturnShadowBitmap }
                                                          };


            System.Type lMT = typeof(CShadowHelper);
            String lMN = "BitmapWithShadowDraw" +
                         "(Android.Graphics.Canvas, System.Boolean, Android.Graphics.Bitmap, AIPortableService2.SPoint, AIPortableService2.SPoint, System.Double, Android.Graphics.Color, System.Boolean, Android.Graphics.Bitmap)";


            // Declared outside the try so that the finally block can release whatever was created.
            // The C, Sh and S prefixes belong to the padded copy, the shadow bitmap and the colour
            // layer.
            Bitmap lCBitmap = null;
            Canvas lCCanvas = null;
            Paint lCPaint = null;
            PorterDuffColorFilter lCPorterDuffColorFilter = null;
            Bitmap lShBitmap = null;
            Canvas lShCanvas = null;
            Bitmap lSBitmap = null;
            Canvas lSCanvas = null;
            Paint lSPaint = null;

            // The result is held here and written to oShadowBitmap only on the last line. When
            // iHasShadow is false, the caller receives null.
            Bitmap oLShadowBitmap = null;

            Exception lBE = null;
            CException lMCOEC = null;
            CException lMCExC = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodCallExceptionCreate,
                                                    lHandle,
                                                    lMT,
                                                    lMN,
                                                    ref lMCExC);

                if (iHasShadow)
                {
                    // Получаем битмап с измененными размерами для расположения размытой области.
                    Bitmap lSBmp = null;

                    // With zero width there is no padding and no blur. The source bitmap itself
                    // becomes the mask input and is only read from.
                    if (iShadowWidth == 0)
                    {
                        lSBmp = iSourceBitmap;
                    }
                    else
                    {
                        // Pads each side by the shadow width, rounded up overall. A 100×50 source
                        // with width 3.5 becomes ceil(7) = 7 pixels larger, giving 107×57.
                        lCBitmap = Bitmap.CreateBitmap(iSourceBitmap.Width + (Int32)System.Math.Ceiling(2 * iShadowWidth),
                                                       iSourceBitmap.Height + (Int32)System.Math.Ceiling(2 * iShadowWidth),
                                                       Bitmap.Config.Argb8888,
                                                       true);

                        lSBmp = lCBitmap;

                        lCCanvas = new Canvas();
                        lCCanvas.SetBitmap(lSBmp);
                        lCCanvas.DrawColor(Color.Transparent);

                        // Centres the source inside the transparent border, so that the blur has
                        // room to spread outward without being clipped.
                        lCCanvas.DrawBitmap(iSourceBitmap,
                                            (Single)iShadowWidth,
                                            (Single)iShadowWidth,
                                            null);

                        // The canvas is no longer needed once the copy is drawn. The finally block
                        // disposes it again.
                        CExceptionService.ObjectDispose(lCCanvas, false);
                    }


                    // Делаем размытым альфа-канал битмапа.
                    if (iShadowWidth > 0)
                    {
                        // The RenderScript context is created from the application context. The
                        // inner finally destroys the script, both allocations and the context even
                        // when the blur throws.
                        RenderScript lRs = RenderScript.Create(Application.Context);
                        Allocation lInAllocation = null;
                        Allocation lOutAllocation = null;
                        ScriptIntrinsicBlur lScriptIB = null;
                        try
                        {
                            lInAllocation = Allocation.CreateFromBitmap(lRs,
                                                                        lSBmp,
                                                                        Allocation.MipmapControl.MipmapFull,
                                                                        1);
                            lOutAllocation = Allocation.CreateTyped(lRs,
                                                                    lInAllocation.Type);
                            // U8_4 means four 8-bit channels, which matches the ARGB_8888 padded
                            // bitmap that this branch always blurs.
                            lScriptIB = ScriptIntrinsicBlur.Create(lRs,
                                                                   Element.U8_4(lRs));
                            lScriptIB.SetInput(lInAllocation);
                            // RenderScript's intrinsic blur accepts radii only up to 25. A larger
                            // shadow width raises an exception that ends up in the outer catch.
                            lScriptIB.SetRadius((Single)iShadowWidth);
                            lScriptIB.ForEach(lOutAllocation);
                            // Writes the blurred pixels back into the padded bitmap, which later
                            // steps use as the mask source.
                            lOutAllocation.CopyTo(lSBmp);
                        }
                        finally
                        {
                            if (lScriptIB != null)
                            {
                                lScriptIB.Destroy();
                            }
                            if (lOutAllocation != null)
                            {
                                lOutAllocation.Destroy();
                            }
                            if (lInAllocation != null)
                            {
                                lInAllocation.Destroy();
                            }
                            lRs.Destroy();
                        }
                    }


                    // Из размытого битмапа создаем тень.
                    lCPorterDuffColorFilter = new PorterDuffColorFilter(Color.Black,
                                                                        PorterDuff.Mode.Multiply);
                    // The Multiply filter with opaque black sets every colour channel to zero and
                    // keeps each pixel's alpha. This gives a black silhouette that carries the
                    // blurred alpha.
                    lCPaint = new Paint();
                    lCPaint.AntiAlias = true;
                    lCPaint.SetColorFilter(lCPorterDuffColorFilter);

                    // Matches the mask's size, padding included, so the shadow lines up pixel for
                    // pixel.
                    lShBitmap = Bitmap.CreateBitmap(lSBmp.Width,
                                                    lSBmp.Height,
                                                    Bitmap.Config.Argb8888,
                                                    true);

                    lShCanvas = new Canvas();
                    lShCanvas.SetBitmap(lShBitmap);
                    lShCanvas.DrawColor(Color.Transparent);

                    lShCanvas.DrawBitmap(lSBmp,
                                        0,
                                        0,
                                        lCPaint);

                    CExceptionService.ObjectDispose(lCPorterDuffColorFilter, false);
                    CExceptionService.ObjectDispose(lCPaint, false);


                    // Окрашиваем тень заданным цветом.
                    lSBitmap = Bitmap.CreateBitmap(lSBmp.Width,
                                                   lSBmp.Height,
                                                   Bitmap.Config.Argb8888,
                                                   true);

                    // A layer of the same size filled entirely with the shadow colour.
                    lSCanvas = new Canvas(lSBitmap);
                    lSCanvas.DrawColor(iShadowColor);

                    lSPaint = new Paint();
                    // SrcIn keeps the destination's alpha and uses the source colour. Drawn over
                    // the silhouette, the shadow colour shows only where the mask has alpha. The
                    // alpha values multiply: a colour alpha of 0.5 over a mask alpha of 0.5 gives
                    // 0.25.
                    lSPaint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcIn));

                    lShCanvas.DrawBitmap(lSBitmap, 0, 0, lSPaint);

                    // The shadow is then drawn at iBitmapOffset + iShadowOffset − iShadowWidth,
                    // which cancels the padding. For example, offset (10,10), shadow offset (4,4)
                    // and width 3 place the padded image at (11,11), so the unpadded silhouette
                    // sits at (14,14).
                    CExceptionService.ObjectDispose(lShCanvas, false);
                    CExceptionService.ObjectDispose(lSCanvas, false);


                    // Рисуем тень на холсте.
                    iCanvas.DrawBitmap(lShBitmap,
                                       (Single)(iBitmapOffset.X + iShadowOffset.X - iShadowWidth),
                                       (Single)(iBitmapOffset.Y + iShadowOffset.Y - iShadowWidth),
                                       null);

                    // The colour layer was only needed to tint the shadow.
                    lSBitmap.Recycle();


                    // When the shadow bitmap is requested, responsibility for recycling it passes
                    // to the caller. Otherwise it is recycled now.
                    if (iReturnShadowBitmap)
                    {
                        oLShadowBitmap = lShBitmap;
                    }
                    else
                    {
                        lShBitmap.Recycle();
                    }


                    // The padded copy exists only when the width was non-zero. The source bitmap
                    // is drawn after this, so it covers its own shadow.
                    if (lCBitmap != null)
                    {
                        lCBitmap.Recycle();
                    }
                }


                // Рисуем картинку.
                iCanvas.DrawBitmap(iSourceBitmap,
                                   (Single)iBitmapOffset.X,
                                   (Single)iBitmapOffset.Y,
                                   null);
            }
            catch (Exception lE1)
            {
                // Stores the body's exception. The finally block below checks lMCOEC to tell a
                // failed run from a successful one.
                lMCOEC = CExceptionService.MethodExceptionCreate(lHandle, lE1);
            }
            finally
            {
                try
                {
                    // Opens a composite exception that collects failures from the cleanup steps,
                    // so that each later release step is still attempted.
                    lMCExC = CExceptionService.CompositeExceptionOpen();

                    try
                    {
                        if (lCBitmap != null)
                        {
                            lCBitmap.Recycle();
                        }
                    }
                    catch (Exception lE3)
                    {
                        CExceptionService.CompositeExceptionElementAdd(lMCExC, lE3);
                    }

                    CExceptionService.ObjectDispose(lCBitmap, true);
                    CExceptionService.ObjectDispose(lCCanvas, true);

                    try
                    {
                        // The shadow bitmap is recycled on failure, or when the caller did not ask
                        // for it. It survives only on success with iReturnShadowBitmap set.
                        if (lMCOEC != null || !iReturnShadowBitmap)
                        {
                            if (lShBitmap != null)
                            {
                                lShBitmap.Recycle();
                            }
                        }
                    }
                    catch (Exception lE4)
                    {
                        CExceptionService.CompositeExceptionElementAdd(lMCExC, lE4);
                    }

                    if (lMCOEC != null || !iReturnShadowBitmap)
                    {
                        CExceptionService.ObjectDispose(lShBitmap, true);
                    }

                    CExceptionService.ObjectDispose(lCPaint, true);
                    CExceptionService.ObjectDispose(lCPorterDuffColorFilter, true);
                    CExceptionService.ObjectDispose(lShCanvas, true);

                    try
                    {
                        if (lSBitmap != null)
                        {
                            lSBitmap.Recycle();
                        }
                    }
                    catch (Exception lE5)
                    {
                        CExceptionService.CompositeExceptionElementAdd(lMCExC, lE5);
                    }

                    CExceptionService.ObjectDispose(lSBitmap, true);
                    CExceptionService.ObjectDispose(lSCanvas, true);
                    CExceptionService.ObjectDispose(lSPaint, true);
                }
                catch (Exception lE2)
                {
                    // Catches failures that escape the individual guarded steps, for example from
                    // ObjectDispose, and passes them to AfterFinalizerProcess.
                    lBE = lE2;
                }

                // Receives the body exception, the cleanup composite and any remaining failure
                // together after all release steps have run.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.MethodCallExceptionCreate,
                                                        lHandle,
                                                        lMCOEC,
                                                        lMCExC,
                                                        lBE,
                                                        lAnalysisParameters);
            }


            // The out value is assigned after the finally block: the shadow bitmap when it was
            // requested, otherwise null.
            oShadowBitmap = oLShadowBitmap;
        }
    }
}
