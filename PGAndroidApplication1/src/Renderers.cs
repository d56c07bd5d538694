using Xamarin.Forms;

// The renderers of the controls: the pointer handler for the views that take touches
// (IRendererClient + IPointerEventsConsumer), and the label, rounded rectangle, web view, SVG,
// input and ad renderers.
[assembly: ExportRenderer(typeof(SolneDex.CPointerEventsConsumerContentView), typeof(AIAndroidGeneralService1.CPointerHandler))]
[assembly: ExportRenderer(typeof(XALabel1.UCLabel), typeof(BraneTraLabelRenderer1.CLabelRenderer))]
[assembly: ExportRenderer(typeof(XARoundedRect1.UCRoundedRect), typeof(BraneTraRenderers1.CRoundedRectRenderer))]
[assembly: ExportRenderer(typeof(XAWebView1.UCWebViewWrapper), typeof(BraneTraRenderers1.CWebViewRenderer))]
[assembly: ExportRenderer(typeof(XASvgView1.UCSvgView), typeof(VelviDex.CSvgRenderer))]
[assembly: ExportRenderer(typeof(XAInput1.UCInputWrapper), typeof(VelviDex.CInputRenderer))]
[assembly: ExportRenderer(typeof(XAAdView1.UCAdView), typeof(VelviDex.CAdRenderer))]
