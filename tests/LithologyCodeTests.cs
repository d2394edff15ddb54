/*
 * Tests the drawing done by a lithology code: circles rendered over an area or into an in-memory
 * image, hatch and solid brushes, and brushes built from a pattern file. The shared code draws red
 * on blue so the helpers can classify pixels by colour, and each test gets a fresh instance whose
 * disposal also deletes the temporary pattern file. Pattern tests first write a two-colour image
 * into that file. The size-zero cases run under a time limit, so a call that never returns fails
 * the test instead of stalling the run.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Xunit;

namespace SharpStyleEditor.Models.Tests {
    public class LithologyCodeTests : IDisposable {
        /// <summary>
        /// Circles of 6 every 10 across and every 14 down: on a 30×20 area, at x 0, 10, 20 and y 0, 14
        /// </summary>
        private readonly LithologyCode _code = new LithologyCode {
            Name = "Sandstone", Color = Color.Red, BackgroundColor = Color.Blue,
            Size = 6, HorizontalInterval = 4, VerticalInterval = 8, HatchStyle = HatchStyle.Cross
        };
        /// <summary>
        /// Each centre lies half the size (3) in from its circle's corner; for example, the circle
        /// at x 10, y 0 centres on (13, 3).
        /// </summary>
        private static readonly (int x, int y)[] CircleCentres = { (3, 3), (13, 3), (23, 3), (3, 17), (23, 17) };
        private readonly string _patternFileName = Path.GetTempFileName();

        public void Dispose() {
            _code.Dispose();
            File.Delete(_patternFileName);
        }

        private static void AssertPixels(Bitmap image, Color color, params (int x, int y)[] points) {
            foreach (var (x, y) in points) {
                Assert.True(color.ToArgb() == image.GetPixel(x, y).ToArgb(), $"pixel {x},{y} is not {color}");
            }
        }

        /// <summary>
        /// Whether the call returns within five seconds
        /// </summary>
        private static bool Ends(Action call) {
            // Wait returns false on timeout, but the call itself is not stopped and keeps running
            // in the background.
            return Task.Run(call).Wait(TimeSpan.FromSeconds(5));
        }

        /// <summary>
        /// Saves a 4×4 two-colour indexed PNG whose two left columns are palette entry 0 and two right ones entry 1
        /// </summary>
        private string TwoColourPattern() {
            using (var pattern = new Bitmap(4, 4, PixelFormat.Format1bppIndexed)) {
                var data = pattern.LockBits(new Rectangle(0, 0, 4, 4), ImageLockMode.WriteOnly, pattern.PixelFormat);
                for (var y = 0; y < 4; y++) {
                    // In 1-bit indexed data the leftmost pixel is the most significant bit, so
                    // 0011 gives pixels 0 and 1 entry 0 and pixels 2 and 3 entry 1, and each row
                    // starts Stride bytes after the previous one.
                    Marshal.WriteByte(data.Scan0, y * data.Stride, 0b0011_0000);
                }
                pattern.UnlockBits(data);
                pattern.Save(_patternFileName, ImageFormat.Png);
            }
            return _patternFileName;
        }

        /// <summary>
        /// The row of a 16-pixel wide fill: C where it is mostly Color (red), B where mostly BackgroundColor (blue);
        /// a scaled texture is interpolated, so its edges blend the two
        /// </summary>
        private static string FilledRow(Brush brush) {
            using (var image = new Bitmap(16, 1))
            using (var graphics = Graphics.FromImage(image)) {
                graphics.FillRectangle(brush, 0, 0, 16, 1);
                var row = "";
                for (var x = 0; x < 16; x++) {
                    var pixel = image.GetPixel(x, 0);
                    // Equal red and blue, as in white or an even blend, gives a question mark.
                    row += pixel.R > pixel.B ? "C" : pixel.B > pixel.R ? "B" : "?";
                }
                return row;
            }
        }

        [Fact]
        public void RenderFillsCirclesOverTheAreaOnly() {
            _code.Area = new RectangleF(0, 0, 30, 20);
            using (var image = new Bitmap(50, 40))
            using (var graphics = Graphics.FromImage(image)) {
                graphics.Clear(Color.White);
                _code.Render(graphics);

                AssertPixels(image, Color.Red, CircleCentres);
                // (8, 3) and (3, 11) fall in the gaps between circles, while (33, 3) and (3, 31)
                // lie outside the 30×20 area, which shows that Render does not spill past it.
                AssertPixels(image, Color.White, (8, 3), (3, 11), (33, 3), (3, 31));
            }
            using (var unsized = new LithologyCode { Area = _code.Area }) {
                // A code left at its defaults, rendered over the same area, only has to return
                // within the time limit.
                Assert.True(Ends(() => unsized.Render(Graphics.FromImage(new Bitmap(50, 40)))), "Render of size zero hangs");
            }
        }

        [Fact]
        public void MemoryImageDrawsTheCirclesOnTheBackground() {
            using (var image = _code.MemoryImage(30, 20)) {
                Assert.Equal(new Size(30, 20), image.Size);
                AssertPixels(image, Color.Red, CircleCentres);
                // (18, 10) lies between the second and third columns (x 16 to 20) and between the
                // two rows (y 6 to 14), so only the background shows there.
                AssertPixels(image, Color.Blue, (18, 10));
            }
            using (var unsized = new LithologyCode()) {
                Assert.True(Ends(() => unsized.MemoryImage(30, 20).Dispose()), "MemoryImage of size zero hangs");
            }
        }

        [Fact]
        public void HatchBrushDrawsColorOnBackgroundColor() {
            using (var brush = _code.HatchBrush()) {
                Assert.Equal(HatchStyle.Cross, brush.HatchStyle);
                Assert.Equal(Color.Red.ToArgb(), brush.ForegroundColor.ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), brush.BackgroundColor.ToArgb());
            }
        }

        [Fact]
        public void SolidBrushIsTheBackgroundColor() {
            using (var brush = _code.SolidBrush()) {
                Assert.Equal(Color.Blue.ToArgb(), brush.Color.ToArgb());
            }
        }

        [Fact]
        public void PatternBrushRecoloursScalesAndTilesThePattern() {
            _code.PatternFileName = TwoColourPattern();
            _code.PatternScale = 0.5f;
            using (var brush = _code.PatternBrush(400)) {
                // The expected row shows each 2-pixel pattern column widened to 4 and the pattern
                // repeating every 8 pixels, with entry 0 taking Color and entry 1 taking
                // BackgroundColor.
                Assert.Equal("CCCCBBBBCCCCBBBB", FilledRow(brush));
            }
        }

        [Fact]
        public void PatternLegendRecoloursThePatternUnscaled() {
            _code.PatternFileName = TwoColourPattern();
            _code.PatternScale = 3;
            using (var brush = _code.PatternLegend()) {
                // Despite a PatternScale of 3, the columns stay 2 pixels wide, so the legend is
                // expected to ignore the scale.
                Assert.Equal("CCBBCCBBCCBBCCBB", FilledRow(brush));
            }
        }

        [Fact]
        public void PatternBrushAndLegendOfAMissingFileAreBlank() {
            _code.PatternFileName = _patternFileName + ".missing";
            using (var brush = _code.PatternBrush(96))
            using (var legend = _code.PatternLegend()) {
                // A pattern file that does not exist is expected to give a 10×10 image for both
                // brushes rather than an exception.
                Assert.Equal(new Size(10, 10), brush.Image.Size);
                Assert.Equal(new Size(10, 10), legend.Image.Size);
            }
        }
    }
}
