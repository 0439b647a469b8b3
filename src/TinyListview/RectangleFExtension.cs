using System.Drawing;
using System.Drawing.Drawing2D;

namespace solmeLio.TinyListview {
    public static class RectangleFExtension {
        /// <summary>
        /// The outline of rect with each corner rounded to radius.
        /// </summary>
        public static GraphicsPath GetRoundPath(this RectangleF rect, float radius) {
            float d = radius * 2;
            // Like a square outline, the right and bottom edges stay one pixel inside rect.
            float right = rect.Right - 1, bottom = rect.Bottom - 1;
            GraphicsPath path = new GraphicsPath();
            path.AddArc(rect.X, rect.Y, d, d, 180, 90);
            path.AddArc(right - d, rect.Y, d, d, 270, 90);
            path.AddArc(right - d, bottom - d, d, d, 0, 90);
            path.AddArc(rect.X, bottom - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}
