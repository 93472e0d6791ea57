/*
 * Draws a ring progress indicator on a SkiaSharp canvas view. The constructor hooks the view's
 * paint event. Each repaint recentres the circle on the surface, clears it, draws a full circle in
 * progressColor and then an arc over it in foregroundColor.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Drawing;

namespace GALLAVAN.ic_class
{
    public class ProgressDrawer
    {
        public ProgressDrawer(SKCanvasView canvas, Circle circle, Func<float> progress, float strokeWidth, SKColor progressColor, SKColor foregroundColor)
        {
            // progress is read on every paint, so each redraw shows its current value.
            canvas.PaintSurface += (object sender, SKPaintSurfaceEventArgs args) =>
            {
                circle.CalculateCenter(args.Info);
                args.Surface.Canvas.Clear();
                DrawCircle(args.Surface.Canvas, circle, strokeWidth, progressColor);
                DrawArc(args.Surface.Canvas, circle, progress, strokeWidth, foregroundColor);
            };
        }
        private void DrawCircle(SKCanvas canvas, Circle circle, float strokewidth, SKColor color)
        {
            // Each paint is native memory, released as soon as it has drawn.
            using (SKPaint paint = new SKPaint { StrokeWidth = strokewidth, Color = color, IsStroke = true }) canvas.DrawCircle(circle.Center, circle.Redius, paint);
        }

        private void DrawArc(SKCanvas canvas, Circle circle, Func<float> progress, float strokewidth, SKColor color)
        {
            float sweepAngle = progress() * 3.6f; //percent 360
            // Skia measures angles clockwise from three o'clock, so 270 starts at the top, and a
            // progress of 25 sweeps 90 degrees to the right side.
            using (SKPaint paint = new SKPaint { StrokeWidth = strokewidth, Color = color, IsStroke = true }) canvas.DrawArc(circle.Rect, 270, sweepAngle, false, paint);
        }
    }
}
