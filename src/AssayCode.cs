using System.Drawing;
using System.Drawing.Drawing2D;

namespace SharpStyleEditor.Models {
    /// <summary>
    /// An assay entry drawn with the inherited Color; Min and Max are stored as given, with nothing
    /// here checking that Min stays below Max.
    /// </summary>
    public class AssayCode : BaseCode {
        /// <summary>
        /// The assay name
        /// </summary>
        private string _label;
        /// <summary>
        /// Minimum value
        /// </summary>
        private double _min;
        /// <summary>
        /// Maximum value
        /// </summary>
        private double _max;
        /// <summary>
        /// Where to show the label
        /// </summary>
        private Point _location;
        /// <summary>
        /// The position of the assay/color in the list of all assays
        /// </summary>
        private int _i;

        public string Label {
            get => _label;
            set => _label = value;
        }

        public double Min {
            get => _min;
            set => _min = value;
        }

        public double Max {
            get => _max;
            set => _max = value;
        }

        public Point Location {
            get => _location;
            set => _location = value;
        }

        public int I {
            get => _i;
            set => _i = value;
        }

        /// <summary>
        /// Returns a new brush on every call, separate from the inherited Brush, so the caller owns
        /// it and must dispose it.
        /// </summary>
        public SolidBrush SolidBrush() {
            return new SolidBrush(Color);
        }
    }
}
