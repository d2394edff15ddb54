/*
 * Tests the fault line caps by drawing each one at the top of a short vertical line and comparing
 * the sets of pixels it inks. One test checks which side of the line the tick falls on. The other
 * checks that the four up, down, right and left variants all draw differently.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Xunit;

namespace SharpStyleEditor.Models.Tests {
    public class StructureCodeTests {
        /// <summary>
        /// The pixels inked by an upward line from (20, 38) to (20, 20) that ends in the cap
        /// </summary>
        private static HashSet<(int x, int y)> Ink(CustomLineCap cap) {
            using (var image = new Bitmap(40, 40))
            using (var graphics = Graphics.FromImage(image))
            using (var pen = new Pen(Color.Black, 1) { CustomEndCap = cap }) {
                graphics.Clear(Color.White);
                // The line runs upward at x 20, so the end cap sits at its top end near y 20.
                graphics.DrawLine(pen, 20, 38, 20, 20);
                var ink = new HashSet<(int x, int y)>();
                for (var y = 0; y < 40; y++) {
                    for (var x = 0; x < 40; x++) {
                        if (image.GetPixel(x, y).ToArgb() != Color.White.ToArgb()) {
                            ink.Add((x, y));
                        }
                    }
                }
                return ink;
            }
        }

        [Fact]
        public void FaultCapsTickOnTheRightOrMirroredOnTheLeft() {
            var fault = new StructureCode();
            var right = Ink(fault.FaultUp(1));
            var left = Ink(fault.FaultDown(1, false));

            // FaultUp with the default side must ink at x 23 or beyond and nothing at x 18 or
            // less, and the left-hand FaultDown must mirror this about the line.
            Assert.Contains(right, p => p.x >= 23);
            Assert.DoesNotContain(right, p => p.x <= 18);
            Assert.Contains(left, p => p.x <= 17);
            Assert.DoesNotContain(left, p => p.x >= 22);
        }

        [Fact]
        public void UpDownRightAndLeftGiveFourDifferentCaps() {
            var fault = new StructureCode();
            var caps = new[] { fault.FaultUp(1), fault.FaultUp(1, false), fault.FaultDown(1), fault.FaultDown(1, false) }
                .Select(Ink).ToList();

            // Starting j past i compares each of the six pairs once.
            for (var i = 0; i < caps.Count; i++) {
                for (var j = i + 1; j < caps.Count; j++) {
                    Assert.False(caps[i].SetEquals(caps[j]), $"caps {i} and {j} draw the same");
                }
            }
        }
    }
}
