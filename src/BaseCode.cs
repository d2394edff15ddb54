using System;
using System.Drawing;

namespace SharpStyleEditor.Models {
    /// <summary>
    /// The base type for assays/lithologies
    /// </summary>
    public abstract class BaseCode : IDisposable {
        /// <summary>
        /// This components name (instead of _label)
        /// </summary>
        public string _name;

        public string Name {
            get => _name;
            set => _name = value;
        }
        /// <summary>
        /// The color to be used
        /// </summary>
        private Color _color = Color.White;

        public Color Color {
            get => _color;
            // Each assignment builds a fresh Brush from the new color, so a Brush assigned
            // directly is replaced the next time Color changes.
            set { _color = value;
                _brush = new SolidBrush(_color);
            }
        }
        /// <summary>
        /// The fill brush
        /// </summary>
        private SolidBrush _brush;

        public SolidBrush Brush {
            get => _brush;
            set => _brush = value;
        }

        /// <summary>
        /// implemented to avoid memory leaks
        /// </summary>
        public void Dispose() {
            // Brush stays null until Color or Brush is assigned, hence the null-conditional call.
            _brush?.Dispose();
        }

        /// <summary>
        /// Classify the code type
        /// </summary>
        public enum IntervalType {
            Assay,
            Lithology,
            Hatch,
            Solid,
            Text,
            Pattern
        }
    }
}
