/*
 * Checks that an assay code's solid brush takes its Color, that its Brush property tracks a later
 * Color change, and that after Dispose the brush can no longer be used, which GDI+ reports as
 * ArgumentException.
 */
using System;
using System.Drawing;
using Xunit;

namespace SharpStyleEditor.Models.Tests {
    public class BaseCodeTests {
        [Fact]
        public void AssayCodeBrushesFollowColourUntilDisposed() {
            var assay = new AssayCode {
                Name = "Au", Label = "Au 1-5 g/t", Min = 1, Max = 5, Location = new Point(4, 8), I = 2, Color = Color.Orange
            };
            using (var brush = assay.SolidBrush()) {
                Assert.Equal(Color.Orange.ToArgb(), brush.Color.ToArgb());
            }
            assay.Color = Color.Green;
            Assert.Equal(Color.Green.ToArgb(), assay.Brush.Color.ToArgb());

            assay.Dispose();
            Assert.Throws<ArgumentException>(() => assay.Brush.Clone());
        }
    }
}
