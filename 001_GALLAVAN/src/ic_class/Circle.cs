using SkiaSharp;

namespace GALLAVAN.ic_class
{
    /// <summary>
    /// The ring ProgressDrawer paints: centred in the canvas, as large as it fits.
    /// </summary>
    public class Circle
    {
        public SKPoint Center { get; private set; }
        public float Redius { get; private set; }
        public SKRect Rect => new SKRect(Center.X - Redius, Center.Y - Redius, Center.X + Redius, Center.Y + Redius);

        public void CalculateCenter(SKImageInfo Info)
        {
            Center = new SKPoint(Info.Width / 2f, Info.Height / 2f);
            Redius = System.Math.Min(Info.Width, Info.Height) / 2f;
        }
    }
}
