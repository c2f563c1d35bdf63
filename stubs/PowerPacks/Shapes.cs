// Stand-in for Microsoft.VisualBasic.PowerPacks, which no registry here serves: a ShapeContainer
// that holds child controls and draws its LineShapes. It is not docked: it grows to fit its
// children and lines, so the controls beside and below it stay visible.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.PowerPacks
{
    public class ShapeContainer : UserControl
    {
        readonly List<LineShape> lines = new List<LineShape>();

        public ShapeContainer()
        {
            Size = Size.Empty;
        }

        internal void AddLine(LineShape line)
        {
            lines.Add(line);
            Grow(Math.Max(line.X1, line.X2) + line.BorderWidth, Math.Max(line.Y1, line.Y2) + line.BorderWidth);
            Invalidate();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            Grow(e.Control.Right, e.Control.Bottom);
        }

        void Grow(int right, int bottom)
        {
            Size = new Size(Math.Max(Width, right), Math.Max(Height, bottom));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (LineShape line in lines)
            {
                using (var pen = new Pen(line.BorderColor, line.BorderWidth))
                {
                    e.Graphics.DrawLine(pen, line.X1, line.Y1, line.X2, line.Y2);
                }
            }
        }
    }

    public class LineShape
    {
        ShapeContainer parent;

        public int X1 { get; set; }
        public int Y1 { get; set; }
        public int X2 { get; set; }
        public int Y2 { get; set; }
        public int BorderWidth { get; set; } = 1;
        public Color BorderColor { get; set; } = Color.Black;

        public ShapeContainer Parent
        {
            get { return parent; }
            set
            {
                parent = value;
                parent.AddLine(this);
            }
        }
    }
}
