using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace SharpStyleEditor.Models {
    /// <summary>
    /// Description of LithologyCode.
    /// </summary>
    public class LithologyCode : BaseCode {
        /// <summary>
        /// Lithology explanation
        /// </summary>
        private string _explanation;
        /// <summary>
        /// Diameter of fill circle
        /// </summary>
        private float _size;
        /// <summary>
        /// vertical space between fill circles
        /// </summary>
        private float _verticalInterval;
        /// <summary>
        /// horizontal space between fill circles
        /// </summary>
        private float _horizontalInterval;
        /// <summary>
        /// The color of the empty spaces (holes)
        /// </summary>
        private Color _backgroundColor = Color.Black;
        private SolidBrush _backgroundBrush;
        /// <summary>
        /// Use space to separate character (good when rotated)
        /// </summary>
        private bool _singleLine;
        /// <summary>
        /// If the patter file is a tif file, the dimension to multiply in order to have the same size as a tif would be exported to Geosoft
        /// </summary>
        private float _patternScale = 1;
        /// <summary>
        /// Lithology area in PS coordinate system
        /// </summary>
        private RectangleF _area;
        private IntervalType _intervalType;

        public string Explanation {
            get => _explanation;
            set => _explanation = value;
        }

        public float Size {
            get => _size;
            set => _size = value;
        }

        public float VerticalInterval {
            get => _verticalInterval;
            set => _verticalInterval = value;
        }

        public float HorizontalInterval {
            get => _horizontalInterval;
            set => _horizontalInterval = value;
        }

        public Color BackgroundColor {
            get => _backgroundColor;
            // MemoryImage paints its background with this rebuilt brush, so it tracks the latest
            // color.
            set { _backgroundColor = value;
                _backgroundBrush = new SolidBrush(_backgroundColor);
            }
        }

        public bool SingleLine {
            get => _singleLine;
            set => _singleLine = value;
        }

        public RectangleF Area {
            get => _area;
            set => _area = value;
        }

        public IntervalType Type {
            get => _intervalType;
            set => _intervalType = value;
        }

        public HatchStyle HatchStyle {
            get => _hatchStyle;
            set => _hatchStyle = value;
        }
        /// <summary>
        /// Used if lithology type is Pattern
        /// </summary>
        private string _patternFileName;

        public string PatternFileName {
            get => _patternFileName;
            set => _patternFileName = value;
        }

        public float PatternScale {
            get => _patternScale;
            set => _patternScale = value;
        }

        /// <summary>
        /// If the lithology type is Hatch, this is the type of hatch being used
        /// </summary>
        private HatchStyle _hatchStyle;
        
        /// <summary>
        /// Both brushes exist from construction, white dots on black, so Render and MemoryImage
        /// never see a null brush.
        /// </summary>
        public LithologyCode() {
            Brush = new SolidBrush(Color);
            _backgroundBrush = new SolidBrush(_backgroundColor);
        }

        public void Render(Graphics graphics) {
            // The step must be positive or the loop would never end; with a zero or negative step
            // nothing is drawn. Size 4 and interval 2 give rows at 0, 6, 12 and so on while below
            // Area.Height. Drawing starts at 0,0, not at Area's X and Y.
            for (float i = 0; i < _area.Height && _size + _verticalInterval > 0;  i += _size +_verticalInterval) {
                for (float j = 0; j < _area.Width && _size + _horizontalInterval > 0; j += _size + _horizontalInterval) {
                     graphics.FillEllipse(Brush, j, i, _size, _size);
                }
            }
        }

        /// <summary>
        /// Foreground is Color and the gaps use the background color; a new brush on every call,
        /// owned by the caller.
        /// </summary>
        public HatchBrush HatchBrush() {
            return new HatchBrush(_hatchStyle, Color, _backgroundColor);
        }

        /// <summary>
        /// Unlike AssayCode, this brush uses the background color, not Color.
        /// </summary>
        public SolidBrush SolidBrush() {
            return new SolidBrush(_backgroundColor);
        }

        /// <summary>
        /// The caller owns the returned bitmap. Dots follow the same spacing and positive-step rule
        /// as Render, bounded by w and h.
        /// </summary>
        public Bitmap MemoryImage(int w, int h) {
            var b = new Bitmap(w,h);
            var mGraphic = Graphics.FromImage(b);
            mGraphic.FillEllipse(_backgroundBrush, 0, 0, w, h);
            for (float i = 0; i < h && _size + _verticalInterval > 0; i += _size +_verticalInterval) {
                for (float j = 0; j < w && _size + _horizontalInterval > 0; j += _size + _horizontalInterval) {
                     mGraphic.FillEllipse(Brush, j, i, _size, _size);
                }
            }
            return b;
        }

        public TextureBrush PatternBrush(float dpi) {
            if (!File.Exists(_patternFileName)) {
                // A missing file yields a blank 10 by 10 texture instead of an exception.
                return new TextureBrush(new Bitmap(10,10));
            }
            using (var png = new Bitmap(_patternFileName)) {
                var palette = png.Palette;
                // The image must be indexed with at least two palette entries, or these indexes
                // throw. Palette is assigned back below because the change only takes effect on
                // assignment.
                palette.Entries[0] = Color;
                palette.Entries[1] = _backgroundColor;
                png.Palette = palette;
                // this code is to convert color original indexed image to current palette
                var data = png.LockBits(new Rectangle(0, 0, png.Width, png.Height), ImageLockMode.ReadWrite, png.PixelFormat);
                png.UnlockBits(data);
                
                var brush = new TextureBrush(png);
                // Scale is the textureImage should have to be coherent with how it would be exported to
                // Geosoft
                var scale = _patternScale * dpi / 100f;
                brush.ScaleTransform(scale, scale);
                brush.WrapMode = WrapMode.Tile;
                return brush;
            }
        }
        
        public TextureBrush PatternLegend() {
            if (!File.Exists(_patternFileName)) {
                return new TextureBrush(new Bitmap(10,10));
            }
            // this code is to convert color original indexed image to current palette, since it is indexed
            // it has 2 colors only
            using (var png = new Bitmap(_patternFileName)) {
                var palette = png.Palette;
                palette.Entries[0] = Color;
                palette.Entries[1] = _backgroundColor;
                png.Palette = palette;
                var data = png.LockBits(new Rectangle(0, 0, png.Width, png.Height), ImageLockMode.ReadWrite, png.PixelFormat);
                png.UnlockBits(data);
                
                // Same recoloring as PatternBrush but without scaling, so the legend tile keeps
                // its native size.
                return new TextureBrush(png);
            }
        }
    }
}
