/*
 * Draws a seven-row legend strip into the PNG named by the first argument and prints one line per
 * row. The rows are an assay solid fill, a lithology swatch, the lithology circles rendered over
 * its area, its hatch and solid fills, a pattern brush beside a pattern legend, and a fault line
 * with custom caps. An optional second argument names the pattern image; without it, the legend
 * half stays empty.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using SharpStyleEditor.Models;

// The library's example: draws one legend row for each kind of code into OUT.png
if (args.Length < 1) {
    Console.Error.WriteLine("usage: dotnet run --project example -- OUT.png [PATTERN]");
    return 1;
}
var patternFileName = args.Length > 1 ? args[1] : null;
// Rows are 30 high and 40 apart, so row 6 spans y 250 to 280, and the image height of 10 + 40 * 7
// = 290 leaves a 10-pixel margin below it.
Rectangle Row(int i) => new Rectangle(10, 10 + 40 * i, 120, 30);

using var image = new Bitmap(140, 10 + 40 * 7);
using var graphics = Graphics.FromImage(image);
graphics.Clear(Color.White);

using var assay = new AssayCode {
    Name = "Au", Label = "Gold (g/t)", Min = 0.5, Max = 5, Location = Row(0).Location, I = 0, Color = Color.Gold
};
using (var brush = assay.SolidBrush()) {
    graphics.FillRectangle(brush, new Rectangle(assay.Location, Row(0).Size));
}
Console.WriteLine($"{assay.Name}: {assay.Label} {assay.Min}-{assay.Max}, solid fill");

using var lithology = new LithologyCode {
    Name = "Conglomerate", Explanation = "Pebbles in a sandy matrix", Size = 6, VerticalInterval = 3,
    HorizontalInterval = 3, Color = Color.SaddleBrown, BackgroundColor = Color.Khaki, Area = Row(2),
    HatchStyle = HatchStyle.DiagonalCross, PatternScale = 1, PatternFileName = patternFileName
};
using (var swatch = lithology.MemoryImage(Row(1).Width, Row(1).Height)) {
    graphics.DrawImage(swatch, Row(1).Location);
}
Console.WriteLine($"{lithology.Name}: circle swatch");
// Render runs with the origin moved to the corner of the Area (row 2), and the transform is reset
// afterwards so the later rows keep plain coordinates.
graphics.TranslateTransform(lithology.Area.X, lithology.Area.Y);
lithology.Render(graphics);
graphics.ResetTransform();
Console.WriteLine($"{lithology.Name}: circles rendered over its area");
using (var hatch = lithology.HatchBrush()) {
    graphics.FillRectangle(hatch, Row(3));
}
Console.WriteLine($"{lithology.Name}: hatch fill");
using (var solid = lithology.SolidBrush()) {
    graphics.FillRectangle(solid, Row(4));
}
Console.WriteLine($"{lithology.Name}: solid fill");
// Row 5 is split into two 55-pixel halves (120 / 2 - 5) with a 10-pixel gap, so the second half
// starts at x 75 and ends at 130.
var half = new Size(Row(5).Width / 2 - 5, Row(5).Height);
using (var pattern = lithology.PatternBrush(96)) {
    graphics.FillRectangle(pattern, new Rectangle(Row(5).Location, half));
}
// File.Exists returns false for a null name, so leaving out the pattern argument takes the else
// branch.
if (File.Exists(patternFileName)) {
    using (var legend = lithology.PatternLegend()) {
        graphics.FillRectangle(legend, new Rectangle(new Point(Row(5).X + half.Width + 10, Row(5).Y), half));
    }
    Console.WriteLine($"{lithology.Name}: pattern fill and legend from {patternFileName}");
} else {
    Console.WriteLine($"{lithology.Name}: blank pattern brush, no pattern file");
}

using var fault = new StructureCode { Name = "Fault", Color = Color.Black };
using var faultUp = fault.FaultUp(2);
using var faultDown = fault.FaultDown(2, false);
using (var pen = new Pen(fault.Color, 2) { CustomEndCap = faultUp, CustomStartCap = faultDown }) {
    graphics.DrawLine(pen, Row(6).Left, Row(6).Top + 15, Row(6).Right, Row(6).Top + 15);
}
Console.WriteLine($"{fault.Name}: line with fault up and fault down caps");

image.Save(args[0]);
return 0;
