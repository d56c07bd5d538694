/*
 * Draws an SVG image into an Android view for a Xamarin.Forms element, optionally tiled and with a
 * drop shadow. Settings come from the element in OnElementChanged and later through
 * ISvgViewRenderer.SettingsChanged. InternalSettingsApply compares them with a private copy,
 * raises sticky dirty flags and calls Invalidate. OnDraw reparses the SVG only when its source or
 * color mapping changed, and rasterizes new bitmaps only when settings or canvas size changed;
 * otherwise it redraws the cached bitmaps at the stored offset. Each method runs inside a
 * CMethodHandle scope that records its arguments, and the three disposal paths act only when
 * IsInitialized is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AIAndroidGeneralService1;
using GalroRio;
using AIPortableService2;
using SolneDex;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using XamSvg;
using XamSvg.Shared.Cross;
using XamSvg.Shared.Utils;
using XASvgView1;
using Color = Android.Graphics.Color;
using RectF = Android.Graphics.RectF;

namespace VelviDex {

public class CSvgRenderer : ViewRenderer, ISvgViewRenderer, IExceptionHandle, IDisposable, IChildObjectsDisposeMethod, IExceptionParametersProvider {

public event   OnErrorOccurredDelegate  OnErrorOccurred;

void  IExceptionHandle.OnErrorOccuredInvoke(CException iException) {
 OnErrorOccurred(this, iException);
}//IExceptionHandle.OnErrorOccuredInvoke()

OnErrorOccurredDelegate  IExceptionHandle.OnErrorOccurredDelegateGet() {
 return OnErrorOccurred;
}//IExceptionHandle.OnErrorOccurredDelegateGet()

void  IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate  iOnErrorOccurredHandler) {
 OnErrorOccurred += iOnErrorOccurredHandler;
}//IExceptionHandle.OnErrorOccurredSubscribe()

void  IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate  iOnErrorOccurredHandler) {
 OnErrorOccurred -= iOnErrorOccurredHandler;
}//IExceptionHandle.OnErrorOccurredUnSubscribe()

/// <summary>
/// Gates all three disposal paths below; it changes only through the IsInitialized setter.
/// </summary>
private bool mblnIsInitialized;

public bool IsInitialized {
 get { return this.mblnIsInitialized; }
 set { this.mblnIsInitialized = value; }
}//IsInitialized

/// <summary>
/// Hands base.Dispose to CExceptionService.DisposeProcess as a callback; when IsInitialized is
/// false, nothing is disposed.
/// </summary>
public void Dispose() {
 if (mblnIsInitialized) {
  CExceptionService.DisposeProcess((IExceptionHandle)this, BaseDispose);
 }//if
}//Dispose()

private void BaseDispose() {
 base.Dispose();
}//BaseDispose()

/// <summary>
/// Finalizer: disposes with false when initialized, then calls DestructorProcess in every case.
/// </summary>
~CSvgRenderer() {
 if (mblnIsInitialized) {
  CExceptionService.DisposeProcess((IExceptionHandle)this, delegate { base.Dispose(false); });
 }//if
 CExceptionService.DestructorProcess((IExceptionHandle)this);
}//Destructor
protected override void Dispose(bool iDisposing) {
 if (mblnIsInitialized) {
  CExceptionService.DisposeProcess((IExceptionHandle)this, delegate { base.Dispose(iDisposing); });
 }//if
}//Dispose()
/// <summary>
/// A fresh object per instance that serves as its identity for hashing and equality, so two
/// distinct renderers never compare equal.
/// </summary>
private object  mclsObject = new object();
#region Constructor

public CSvgRenderer(Context iContext) : base(iContext) {
 using (new CMethodHandle((IExceptionHandle)this, new object[,] { { "iContext", iContext } })) {
 }//using
}//Constructor

/// <summary>
/// Only the context reaches the chained constructor; the Java reference and ownership values are
/// just recorded by CMethodHandle.
/// </summary>
public CSvgRenderer(IntPtr iJavaReference, JniHandleOwnership iTransfer, Context iContext) : this(iContext) {
 using (new CMethodHandle((IExceptionHandle)this, new object[,] { { "iJavaReference", iJavaReference }, { "iTransfer", iTransfer }, { "iContext", iContext } })) {
 }//using
}//Constructor
#endregion

#region Override methods

/// <summary>
/// Tolerance for treating sizes, offsets and widths as changed; a width of 100.05 against 100
/// counts as unchanged.
/// </summary>
private const double DRAW_SIZE_MIN_DIFERENCE = 0.1;
private IRendererClient mclsClient;
private Svg mclsSvg;
private ISvgColorMapper mclsMapper;
/// <summary>
/// Raw SVG bytes are kept so a change to the color mapping alone can reparse without rereading the
/// resource.
/// </summary>
private byte[] mabytData;
private Bitmap mclsBitmap;
private Bitmap mclsShadowBitmap;
/// <summary>
/// Top-left position where the cached bitmap is drawn, set whenever bitmaps are rebuilt.
/// </summary>
private SPoint mclsBitmapOffset;
/// <summary>
/// Private copy of the last accepted settings, never the caller's object.
/// </summary>
private SSvgViewSettings mclsSettings;
/// <summary>
/// The three source flags are set by InternalSettingsApply and cleared on every OnDraw.
/// </summary>
private bool mblnColorMappingChanged;
private bool mblnResourceNameChanged;
private bool mblnDataChanged;

/// <summary>
/// A null NewElement means detachment and releases bitmaps and the client; otherwise the element
/// must implement IRendererClient and be a UCSvgView, and its current settings are applied at once.
/// </summary>
protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.View> iArgs) {
 using (new CMethodHandle((IExceptionHandle)this, new object[,] { { "iArgs", iArgs } })) {
  base.OnElementChanged(iArgs);

  if (iArgs.NewElement == null) {
   this.InternalDispose();
  } else {
   if (iArgs.NewElement is IRendererClient) {
    this.mclsClient = (IRendererClient)iArgs.NewElement;
    this.mclsClient.RendererAttached(this);
   } else {
    CExceptionService.SystemExceptionThrow("Класс не реализует интерфейс IRendererClient.", "iArgs.NewElement", iArgs.NewElement);
   }//if

   SSvgViewSettings lclsSettings = ((UCSvgView)this.Element).SettingsGet();
   InternalSettingsApply(lclsSettings);
  }//if
 }//using
}//OnElementChanged

/// <summary>
/// Returns 0x0 whatever the constraints.
/// </summary>
public override SizeRequest GetDesiredSize(int iWidthConstraint, int iHeightConstraint) {
 using (new CMethodHandle((IExceptionHandle)this, new object[,] { { "iWidthConstraint", iWidthConstraint }, { "iHeightConstraint", iHeightConstraint } })) {
  SizeRequest lclsSizeRequest = new SizeRequest(new Size(0, 0));
  return lclsSizeRequest;
 }//using
}//GetDesiredSize

private bool mblnSettingsChanged;
/// <summary>
/// Canvas size from the previous draw, null before the first one.
/// </summary>
private SSize? mclsSize;
/// <summary>
/// Stays true from detection until a draw fully completes, so a skipped draw still rebuilds later.
/// </summary>
private bool mblnSizeChanged;
protected override void OnDraw(Canvas iCanvas) {
 using (new CMethodHandle((IExceptionHandle)this, new object[,] { { "iCanvas", iCanvas } })) {
  Bitmap lclsBitmap = null;
  try {
   base.OnDraw(iCanvas);

   if (mblnColorMappingChanged || mblnResourceNameChanged || mblnDataChanged) {
    mclsSvg = null;
    // With no settings, the bytes are dropped and mclsSvg stays null, so nothing is drawn.
    if (mclsSettings == null) {
     mabytData = null;
    } else if (mclsSettings.Name != null) {
     if (mblnResourceNameChanged) {
      using (Stream lclsStream = SVGParser.GetStreamFromEmbeddedResources(mclsSettings.Name)) {
       // The buffer is sized from the stream's reported length.
       mabytData = new byte[lclsStream.Length];
       lclsStream.Read(mabytData, 0, (int)lclsStream.Length);
      }//using
     }//if
    } else {
     mabytData = mclsSettings.Data;
    }//if
    if (mblnColorMappingChanged) {
     if (mclsSettings != null && mclsSettings.ColorMapping != null) {
      Dictionary<CxColor, CxColor> ldicColorMapping = new Dictionary<CxColor, CxColor>();
      // The uint color pairs are cast to CxColor keys and values for the mapper factory.
      foreach (KeyValuePair<uint, uint> lclsKeyValuePair in mclsSettings.ColorMapping) {
       ldicColorMapping.Add((CxColor)lclsKeyValuePair.Key, (CxColor)lclsKeyValuePair.Value);
      }//foreach
      mclsMapper = SvgColorMapperFactory.FromDic(ldicColorMapping);
     } else {
      mclsMapper = null;
     }
    }//if
    // Parsing applies the current mapper, which is null when there is no mapping.
    if (mabytData != null) {
     using (Stream lclsStream = new MemoryStream(mabytData)) {
      mclsSvg = SVGParser.ParseSvgFromStream(lclsStream, mclsMapper);
     }//using
    }//if
   }//if

   // Cleared even when no reparse happened, since each true flag was handled above.
   mblnColorMappingChanged = false;
   mblnResourceNameChanged = false;
   mblnDataChanged = false;

   // A visible shadow (non-zero alpha) on API level 11 or later switches the view to a software
   // layer; any other case uses a hardware layer.
   if (mclsSettings != null && mclsSettings.HasShadow && mclsSettings.ShadowColor.A != 0 && (int)Build.VERSION.SdkInt >= 11) {
    if (this.LayerType != LayerType.Software) {
     this.SetLayerType(LayerType.Software, null);
    }//if
   } else {
    if (this.LayerType != LayerType.Hardware) {
     this.SetLayerType(LayerType.Hardware, null);
    }//if
   }//if

   if (!mblnSizeChanged) {
    // E.g. previous 200x100, canvas now 200x150: the height difference of 50 exceeds 0.1, so the
    // flag is set.
    if (!mclsSize.HasValue || Math.Abs(mclsSize.Value.Width - iCanvas.Width) > DRAW_SIZE_MIN_DIFERENCE || Math.Abs(mclsSize.Value.Height - iCanvas.Height) > DRAW_SIZE_MIN_DIFERENCE) {
     mblnSizeChanged = true;
    }//if
   }//if
   mclsSize = new SSize(iCanvas.Width, iCanvas.Height);

   // If any condition fails, the settings and size flags stay set and the rebuild happens on a
   // later draw.
   if (mclsClient != null && mclsClient.IsInitialized && mclsSettings != null && mclsSvg != null && iCanvas.Width > 0 && iCanvas.Height > 0) {
    RectF lclsRectF = new RectF(0, 0, iCanvas.Width, iCanvas.Height);
    bool lblnHasShadow = mclsSettings != null && mclsSettings.HasShadow && !(mclsSettings.ShadowColor.A == 0);
    iCanvas.Save();
    iCanvas.ClipRect(lclsRectF);
    // Rebuild path: new bitmaps and offset; otherwise the cached bitmaps are only redrawn.
    if (mblnSettingsChanged || mblnSizeChanged) {
     if (lblnHasShadow) {
      // With a shadow, the target rectangle is recalculated from shadow offset and width before
      // fitting.
      lclsRectF = CShadowHelper.ShadowCalculate(mclsSettings.ShadowOffset, mclsSettings.ShadowWidth, lclsRectF);
     }//if
     STransformMatrix lclsTransformMatrix = null;
     if (mclsSettings.Tiled) {
      // Tiled: the picture is mapped to TileSize with Fill and start alignment, and the bitmap
      // covers the whole canvas.
      lclsTransformMatrix = CTransformMatrix.TransformMatrixGet(new SRect(0, 0, mclsSvg.Picture.Width, mclsSvg.Picture.Height), mclsSettings.TileSize, Xamarin.Forms.Aspect.Fill, Xamarin.Forms.TextAlignment.Start, Xamarin.Forms.TextAlignment.Start);
      lclsBitmap = this.TiledBitmapCreate(mclsSvg, mclsSettings.TileSize, new SSize(iCanvas.Width, iCanvas.Height), lclsRectF);
     } else {
      lclsTransformMatrix = CTransformMatrix.TransformMatrixGet(new SRect(0, 0, mclsSvg.Picture.Width, mclsSvg.Picture.Height), new SSize(lclsRectF.Width(), lclsRectF.Height()), mclsSettings.Aspect, mclsSettings.XAlign, mclsSettings.YAlign);
      // Bitmap size is picture size times the scale factors; a 50x20 picture with xx=yy=2 gives
      // 100x40.
      RectF lclsBitmapRect = new RectF(0, 0, (float)(mclsSvg.Picture.Width * lclsTransformMatrix.xx), (float)(mclsSvg.Picture.Height * lclsTransformMatrix.yy));
      lclsBitmap = this.ControlBitmapCreate(mclsSvg, lclsBitmapRect);
     }//if
     // Old bitmaps are recycled only after the new one exists, so a failure while building keeps
     // the previous ones.
     if (mclsBitmap != null) {
      mclsBitmap.Recycle();
      CExceptionService.ObjectDispose(mclsBitmap, false);
     }//if
     if (mclsShadowBitmap != null) {
      mclsShadowBitmap.Recycle();
      CExceptionService.ObjectDispose(mclsShadowBitmap, false);
     }//if
     mclsBitmap = lclsBitmap;
     // Offset is the transform's translation plus the adjusted rectangle's origin.
     mclsBitmapOffset = new SPoint(lclsTransformMatrix.x0 + lclsRectF.Left, lclsTransformMatrix.y0 + lclsRectF.Top);
     // Draws the bitmap and, through the ref argument, creates and stores the shadow bitmap for
     // later cached draws.
     CShadowHelper.BitmapWithShadowDraw(iCanvas, lblnHasShadow, mclsBitmap, mclsBitmapOffset, mclsSettings.ShadowOffset, mclsSettings.ShadowWidth, mclsSettings.ShadowColor.ToAndroid(), true, ref mclsShadowBitmap);
    } else {
     if (mclsShadowBitmap != null) {
      // Shadow position is offset plus ShadowOffset minus ShadowWidth; offset (10,10), shadow
      // offset (3,3) and width 4 give (9,9).
      iCanvas.DrawBitmap(mclsShadowBitmap, (float)(mclsBitmapOffset.X + mclsSettings.ShadowOffset.X - mclsSettings.ShadowWidth), (float)(mclsBitmapOffset.Y + mclsSettings.ShadowOffset.Y - mclsSettings.ShadowWidth), null);
     }//if
     iCanvas.DrawBitmap(mclsBitmap, (float)mclsBitmapOffset.X, (float)mclsBitmapOffset.Y, null);
    }//if
    iCanvas.Restore();
    // Flags are cleared only after a completed draw.
    mblnSettingsChanged = false;
    mblnSizeChanged = false;
   }//if
  } catch {
   // Recycles and disposes the bitmap built in this call, then rethrows.
   if (lclsBitmap != null) {
    lclsBitmap.Recycle();
   }//if
   CExceptionService.ObjectDispose(lclsBitmap, true);
   throw;
  }//try
 }//using
}//OnDraw

/// <summary>
/// Makes a canvas-sized bitmap, renders one tile of the SVG and paints it with repeat tiling across
/// iBitmapRect.
/// </summary>
private Bitmap TiledBitmapCreate(Svg iSvg, SSize iTileSize, SSize iCanvasSize, RectF iBitmapRect) {
 using (new CMethodHandle((IExceptionHandle)this, new object[,] { { "iSvg", iSvg }, { "iTileSize", iTileSize }, { "iCanvasSize", iCanvasSize }, { "iBitmapRect", iBitmapRect } })) {
  Bitmap lclsBitmap = null;
  try {
   lclsBitmap = Bitmap.CreateBitmap((int)iCanvasSize.Width, (int)iCanvasSize.Height, Bitmap.Config.Argb8888, true);
   using (Canvas lclsCanvas = new Canvas()) {
    lclsCanvas.SetBitmap(lclsBitmap);
    // Tile sizes round up, so 10.2x10.2 renders an 11x11 tile.
    using (Bitmap lclsSmallBitmap = SvgFactory.MakeBitmapFromSvg(iSvg, (int)Math.Ceiling(iTileSize.Width), (int)Math.Ceiling(iTileSize.Height), SvgFillMode.AspectFill)) {
     using (BitmapDrawable lclsBitmapDrawable = new BitmapDrawable(Context.Resources, lclsSmallBitmap)) {
      lclsBitmapDrawable.SetTileModeXY(Shader.TileMode.Repeat, Shader.TileMode.Repeat);
      lclsBitmapDrawable.SetBounds((int)iBitmapRect.Left, (int)iBitmapRect.Top, (int)iBitmapRect.Right, (int)iBitmapRect.Bottom);
      lclsBitmapDrawable.Draw(lclsCanvas);
     }//using
     lclsSmallBitmap.Recycle();
    }//using
   }//using
  } catch {
   // On failure, the partly built bitmap is recycled and disposed before rethrowing.
   if (lclsBitmap != null) {
    lclsBitmap.Recycle();
    CExceptionService.ObjectDispose(lclsBitmap, true);
   }//if
   throw;
  }//try
  return lclsBitmap;
 }//using
}//TiledBitmapCreate

private Bitmap ControlBitmapCreate(Svg iSvg, RectF iBitmapRect) {
 using (new CMethodHandle((IExceptionHandle)this, new object[,] { { "iSvg", iSvg }, { "iBitmapRect", iBitmapRect } })) {
  // Width and height are truncated to whole pixels, so 99.9 becomes 99.
  return SvgFactory.MakeBitmapFromSvg(iSvg, (int)iBitmapRect.Width(), (int)iBitmapRect.Height(), SvgFillMode.AspectFill);
 }//using
}//ControlBitmapCreate

/// <summary>
/// Flags are sticky: each is recomputed only while not already pending, so a change followed by a
/// change back before the next draw still triggers a rebuild.
/// </summary>
private void InternalSettingsApply(SSvgViewSettings iSettings) {
 using (new CMethodHandle((IExceptionHandle)this, new object[,] { { "iSettings", iSettings } })) {
  if (!mblnColorMappingChanged) {
   // ColorMapping, Name and Data are compared through CComparer, and a null side is passed on as
   // null.
   mblnColorMappingChanged = !CComparer.Equals(mclsSettings?.ColorMapping, iSettings?.ColorMapping);
  }//if
  if (!mblnResourceNameChanged) {
   mblnResourceNameChanged = !CComparer.Equals(mclsSettings?.Name, iSettings?.Name);
  }//if
  if (!mblnDataChanged) {
   mblnDataChanged = !CComparer.Equals(mclsSettings?.Data, iSettings?.Data);
  }//if
  if (!mblnSettingsChanged) {
   // A source change always counts as a settings change.
   mblnSettingsChanged = mblnColorMappingChanged || mblnResourceNameChanged || mblnDataChanged;
   if (!mblnSettingsChanged) {
    // Both null means unchanged; exactly one null means changed.
    if (mclsSettings == null && iSettings == null) {
     mblnSettingsChanged = false;
    } else if (mclsSettings != null && iSettings != null) {
     // Values within the tolerance count as equal, so ShadowWidth 2.0 to 2.05 is unchanged and the
     // stored 2.0 is kept.
     mblnSettingsChanged = (mclsSettings.Aspect != iSettings.Aspect
      || mclsSettings.HasShadow != iSettings.HasShadow
      || mclsSettings.ShadowColor != iSettings.ShadowColor
      || Math.Abs(mclsSettings.ShadowOffset.X - iSettings.ShadowOffset.X) > DRAW_SIZE_MIN_DIFERENCE
      || Math.Abs(mclsSettings.ShadowOffset.Y - iSettings.ShadowOffset.Y) > DRAW_SIZE_MIN_DIFERENCE
      || Math.Abs(mclsSettings.ShadowWidth - iSettings.ShadowWidth) > DRAW_SIZE_MIN_DIFERENCE
      || mclsSettings.Tiled != iSettings.Tiled
      || Math.Abs(mclsSettings.TileSize.Height - iSettings.TileSize.Height) > DRAW_SIZE_MIN_DIFERENCE
      || Math.Abs(mclsSettings.TileSize.Width - iSettings.TileSize.Width) > DRAW_SIZE_MIN_DIFERENCE
      || mclsSettings.XAlign != iSettings.XAlign
      || mclsSettings.YAlign != iSettings.YAlign);
    } else {
     mblnSettingsChanged = true;
    }//if
   }//if
  }//if
  // Null input clears the stored settings whatever the flags say.
  if (iSettings == null) {
   mclsSettings = null;
  } else if (mblnSettingsChanged) {
   // Copy: ColorMapping gets a new dictionary, while Data keeps the same array reference.
   mclsSettings = new SSvgViewSettings();
   mclsSettings.Aspect = iSettings.Aspect;
   if (iSettings.ColorMapping != null) {
    mclsSettings.ColorMapping = new Dictionary<uint, uint>(iSettings.ColorMapping);
   }//if
   mclsSettings.Data = iSettings.Data;
   mclsSettings.HasShadow = iSettings.HasShadow;
   mclsSettings.Name = iSettings.Name;
   mclsSettings.ShadowColor = iSettings.ShadowColor;
   mclsSettings.ShadowOffset = iSettings.ShadowOffset;
   mclsSettings.ShadowWidth = iSettings.ShadowWidth;
   mclsSettings.Tiled = iSettings.Tiled;
   mclsSettings.TileSize = iSettings.TileSize;
   mclsSettings.XAlign = iSettings.XAlign;
   mclsSettings.YAlign = iSettings.YAlign;
  }//if
  if (mblnSettingsChanged) {
   // Schedules OnDraw, which performs the reparse and rebuild.
   Invalidate();
  }//if
 }//using
}//InternalSettingsApply

/// <summary>
/// Entry point for later settings updates from the element.
/// </summary>
void ISvgViewRenderer.SettingsChanged(SSvgViewSettings iSettings) {
 using (new CMethodHandle((IExceptionHandle)this, new object[,] { { "iSettings", iSettings } })) {
  InternalSettingsApply(iSettings);
 }//using
}//ISvgViewRenderer.SettingsChanged

#endregion

#region Equals support

/// <summary>
/// Hash comes from the identity object, so it matches the equality below.
/// </summary>
public override int  GetHashCode() {
 return mclsObject.GetHashCode();
}//GetHashCode

/// <summary>
/// Equal only when both are CSvgRenderer and share the same identity object, which in practice
/// means the same instance.
/// </summary>
public override bool  Equals(Java.Lang.Object iObject) {
 if (iObject == null) {
  return false;
 }//if
 CSvgRenderer lclsObject = iObject as CSvgRenderer;
 if (lclsObject == null) {
  return false;
 }//if
 return mclsObject.Equals(lclsObject.mclsObject);
}//Equals

public override bool  Equals(object  iObject) {
 if (iObject == null) {
  return false;
 }//if
 CSvgRenderer lclsObject = iObject as CSvgRenderer;
 if (lclsObject == null) {
  return false;
 }//if
 return mclsObject.Equals(lclsObject.mclsObject);
}//Equals

public bool  Equals(CSvgRenderer  iObject) {
 if (iObject == null) {
  return false;
 }//if
 return mclsObject.Equals(iObject.mclsObject);
}//Equals

/// <summary>
/// Same references or both null give true; one null gives false; otherwise the identity objects are
/// compared by reference.
/// </summary>
public static bool  operator ==(CSvgRenderer iObject1, CSvgRenderer iObject2) {
 if (object.ReferenceEquals(iObject1, iObject2)) {
  return true;
 }//if
 if (object.ReferenceEquals(iObject1, null) || object.ReferenceEquals(iObject2, null)) {
  return false;
 }//if
 return iObject1.mclsObject == iObject2.mclsObject;
}//==

public static bool  operator !=(CSvgRenderer iObject1, CSvgRenderer iObject2) {
 return !(iObject1 == iObject2);
}//!=
#endregion

#region ToString

/// <summary>
/// Returns a constant name with no instance state.
/// </summary>
public override string  ToString() {
 return "VelviDex.CSvgRenderer";
}//ToString
#endregion

#region Initializers

/// <summary>
/// Routes external child disposal through InternalDispose.
/// </summary>
void IChildObjectsDisposeMethod.ChildObjectsDispose() {
 using (new CMethodHandle((IExceptionHandle)this)) {
  this.InternalDispose();
 }//using
}//ChildObjectsDispose

/// <summary>
/// Collects failures into a composite exception, so releasing the bitmaps and detaching the client
/// are all attempted before it closes.
/// </summary>
private void InternalDispose() {
 using (new CMethodHandle((IExceptionHandle)this)) {
  CException lclsCompositeException = CExceptionService.CompositeExceptionOpen();
  try {
   CExceptionService.ObjectDispose(mclsBitmap, true);
   mclsBitmap = null;
   CExceptionService.ObjectDispose(mclsShadowBitmap, true);
   mclsShadowBitmap = null;
   // Inner try means a failing detach is recorded and mclsClient is still cleared.
   try {
    // The client is told of the detach only when it reports itself initialized.
    if (mclsClient != null && mclsClient.IsInitialized) {
     mclsClient.RendererAttached(null);
    }//if
   } catch (Exception ex) {
    CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, ex);
   }//try
   mclsClient = null;
  } catch (Exception ex) {
   // Failures outside the detach step are wrapped before being added to the composite.
   CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, CExceptionService.InvalidCompositeHandleExceptionCreate(ex));
  }//try
  CExceptionService.CompositeExceptionClose(ref lclsCompositeException);
 }//using
}//InternalDispose

#endregion

List<SExceptionParameter> IExceptionParametersProvider.ParametersGet() {
 // Contributes no extra parameters to exception reports.
 return new List<SExceptionParameter>();
}//IExceptionParametersProvider.ParametersGet
}//CSvgRenderer

}//VelviDex
