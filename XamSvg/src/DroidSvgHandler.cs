/*
 * Records an SVG document into an Android Picture by drawing each parsed shape onto a recording
 * Canvas. Parse runs the base parse, then creates the Picture and the SVGPaint, then calls
 * ParseInternal with the same reader. BeginRecording must run before any shape or transform
 * callback, because they all draw on mCanvas, and EndRecording closes the Picture. Afterwards Svg
 * wraps the Picture with the declared bounds and the bounds computed by the paint.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using Android.Graphics;
using XamSvg.Internals;
using XamSvg.Internals.Filters;
using XamSvg.Internals.Utils;
using XamSvg.Shared;
using XamSvg.Shared.Internal;

namespace XamSvg
{
    internal class DroidSvgHandler : BaseSvgHandler, IPlatformSvgHandler
    {
        private Picture picture;
        private Canvas mCanvas;

        public DroidSvgHandler()
        {
            // Stores itself in the base handler's platform field, so the recording, transform and
            // shape hooks are served by this class.
            platform = this;
        }

        /// <summary>
        /// Hides the base field with a typed view, so the shape parsers get the Android SVGPaint
        /// without a cast at each call.
        /// </summary>
        protected new SVGPaint mSVGPaint => (SVGPaint)base.mSVGPaint;
        public override void Parse(XmlReader xmlReader, CancellationToken cancel)
        {
            base.Parse(xmlReader, cancel);
            // The Picture and the paint must exist before ParseInternal, because recording and
            // shape parsing use both.
            this.picture = new Picture();
            base.mSVGPaint = new SVGPaint(this.ColorMapper);
            base.ParseInternal(xmlReader, cancel);
            // Set only after ParseInternal returns normally. If it throws, the flag stays unset
            // and Svg returns null.
            ParseSucceeded = true;
            computedBounds = mSVGPaint.getComputedBounds();
        }

        public Svg Svg
        {
            get
            {
                if (!ParseSucceeded) return null;
                return
                    new Svg(picture, new RectF(bounds.Left, bounds.Top, bounds.Right, bounds.Bottom),
                        new RectF(computedBounds.Left, computedBounds.Top, computedBounds.Right, computedBounds.Bottom));
            }
        }
        public void BeginRecording()
        {
            // Size is rounded to the nearest pixel, so a width of 99.6 records a 100-pixel-wide
            // picture.
            this.mCanvas = this.picture.BeginRecording((int)(bounds.Width + 0.5f), (int)(bounds.Height + 0.5f));
            // Shifts drawing so the top-left of the bounds lands on the picture origin. For
            // example, bounds starting at (10,20) draw that point at (0,0).
            if (bounds.Left != 0 || bounds.Top != 0)
            {
                mCanvas.Translate(-bounds.Left, -bounds.Top);
            }
        }

        public void EndRecording()
        {
            this.picture.EndRecording();
        }
        /// <summary>
        /// Returns false without saving canvas state when the attribute is absent or does not
        /// parse. popTransform should follow only a true result, so that Save and Restore stay
        /// paired.
        /// </summary>
        public bool pushTransform(Dictionary<string, string> pAttributes)
        {
            string tr = pAttributes.GetStringAttribute("transform", null);
            if (tr == null) return false;
            Matrix matrix = SVGTransformParser.ParseTransform(tr);
            if (matrix == null) return false;
            mCanvas.Save();
            mCanvas.Concat(matrix);
            return true;
        }
        public void popTransform()
        {
            mCanvas.Restore();
        }
        protected override void parseFilterElementGaussianBlur(Dictionary<string, string> pAttributes)
        {
            // Adds the parsed blur to the filter currently being built.
            SVGFilterElementGaussianBlur filter = mSVGPaint.parseFilterElementGaussianBlur(pAttributes);
            ((SVGFilter)mCurrentSVGFilter).addFilterElement(filter);
        }

        /// <summary>
        /// One scratch rectangle is shared by the ellipse and rect parsers instead of being
        /// allocated for each element.
        /// </summary>
        private readonly RectF mRect = new RectF();
        private readonly SVGPathParser pathParser = new SVGPathParser();

        protected override void ParsePath(SVGProperties properties)
        {
            pathParser.parse(properties, mCanvas, mSVGPaint);
        }
        protected override void ParsePolygon(SVGProperties properties)
        {
            SVGPolygonParser.parse(properties, mCanvas, mSVGPaint);
        }
        protected override void ParsePolyline(SVGProperties svgProperties)
        {
            SVGPolylineParser.parse(svgProperties, mCanvas, mSVGPaint);
        }

        protected override void ParseEllipse(SVGProperties svgProperties)
        {
            SVGEllipseParser.parse(svgProperties, mCanvas, mSVGPaint, mRect);
        }

        protected override void ParseCircle(SVGProperties svgProperties)
        {
            SVGCircleParser.Parse(svgProperties, mCanvas, mSVGPaint);
        }

        protected override void ParseLine(SVGProperties svgProperties)
        {
            SVGLineParser.parse(svgProperties, this.mCanvas, this.mSVGPaint);
        }

        protected override void ParseRect(SVGProperties svgProperties)
        {
            SVGRectParser.parse(svgProperties, this.mCanvas, this.mSVGPaint, this.mRect);
        }
    }
}
