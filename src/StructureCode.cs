/*
 * Builds GDI+ custom line caps for fault symbols: each cap is a short tick drawn beside the line
 * end with a small barb, and the `right` flag mirrors the shape to the other side. FaultUp puts
 * the barb at the tick's base and FaultDown at its far end.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SharpStyleEditor.Models {
    public class StructureCode : BaseCode {
        public CustomLineCap FaultUp(int width, bool right = true) {
            var aPath = new GraphicsPath();
            // The right-hand tick sits at x=-2 with its barb reaching out to x=-5; the else branch
            // negates every x to mirror it.
            if (right) {
                aPath.AddLine(new Point(-2, -2), new Point(-2, -15));
                aPath.AddLine(new Point(-2, -2), new Point(-5, -5));
            } else {
                aPath.AddLine(new Point(2, -2), new Point(2, -15));
                aPath.AddLine(new Point(2, -2), new Point(5, -5));
            }
            // A null fill path makes the cap a stroke-only shape drawn from aPath.
            var c = new CustomLineCap(null, aPath);
            c.SetStrokeCaps(LineCap.Round, LineCap.Round);
            return c;
        }
        
        public CustomLineCap FaultDown(int width, bool right = true) {
            var aPath = new GraphicsPath();
            if (right) {
                aPath.AddLine(new Point(-2, -2), new Point(-2, -15));
                // Unlike FaultUp, the barb starts at the tick's far end (y=-15) and runs back to
                // y=-10.
                aPath.AddLine(new Point(-2, -15), new Point(-5, -10));
            } else {
                aPath.AddLine(new Point(2, -2), new Point(2, -15));
                aPath.AddLine(new Point(2, -15), new Point(5, -10));
            }
            var c = new CustomLineCap(null, aPath);
            c.SetStrokeCaps(LineCap.Round, LineCap.Round);
            return c;
        }
    }
}
