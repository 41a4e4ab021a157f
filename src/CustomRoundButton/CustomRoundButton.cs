using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CustomRoundButton
{
    /// <summary>
    /// Button with rounded corners, painted in its BackColor and shaded by its CustomButtonState.
    /// </summary>
    public class CustomRoundButton : Button
    {
        private Corners roundCorners = Corners.All;
        private CustomButtonState state = CustomButtonState.Normal;

        /// <summary>
        /// Draws the face anti-aliased.
        /// </summary>
        public bool aa { get; set; }

        public Corners RoundCorners {
            get { return roundCorners; }
            set { roundCorners = value; Invalidate(); }
        }

        private void SetState(CustomButtonState s) {
            state = s;
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e) { SetState(CustomButtonState.Hot); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { SetState(CustomButtonState.Normal); base.OnMouseLeave(e); }
        protected override void OnMouseDown(MouseEventArgs e) { SetState(CustomButtonState.Pressed); base.OnMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { SetState(CustomButtonState.Hot); base.OnMouseUp(e); }

        private CustomButtonState CurrentState() {
            if (!Enabled) return CustomButtonState.Disabled;
            if (state == CustomButtonState.Normal && Focused) return CustomButtonState.Focused;
            return state;
        }

        private GraphicsPath RoundedPath(Rectangle r, int d) {
            GraphicsPath path = new GraphicsPath();
            if ((roundCorners & Corners.TopLeft) != 0) path.AddArc(r.Left, r.Top, d, d, 180, 90);
            else path.AddLine(r.Left, r.Top, r.Left, r.Top);
            if ((roundCorners & Corners.TopRight) != 0) path.AddArc(r.Right - d, r.Top, d, d, 270, 90);
            else path.AddLine(r.Right, r.Top, r.Right, r.Top);
            if ((roundCorners & Corners.BottomRight) != 0) path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
            else path.AddLine(r.Right, r.Bottom, r.Right, r.Bottom);
            if ((roundCorners & Corners.BottomLeft) != 0) path.AddArc(r.Left, r.Bottom - d, d, d, 90, 90);
            else path.AddLine(r.Left, r.Bottom, r.Left, r.Bottom);
            path.CloseFigure();
            return path;
        }

        protected override void OnPaint(PaintEventArgs pevent) {
            Graphics g = pevent.Graphics;
            g.Clear(Parent != null ? Parent.BackColor : SystemColors.Control);
            g.SmoothingMode = aa ? SmoothingMode.AntiAlias : SmoothingMode.None;

            Color face = BackColor, text = ForeColor;
            switch (CurrentState()) {
                case CustomButtonState.Hot: face = ControlPaint.Light(BackColor); break;
                case CustomButtonState.Pressed: face = ControlPaint.Dark(BackColor); break;
                case CustomButtonState.Disabled: face = Color.DarkGray; text = Color.Gainsboro; break;
            }
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            using (GraphicsPath path = RoundedPath(r, Math.Min(10, Height - 1)))
            using (Brush b = new SolidBrush(face))
            using (Pen p = new Pen(ControlPaint.Dark(face))) {
                g.FillPath(b, path);
                g.DrawPath(p, path);
                if (CurrentState() == CustomButtonState.Focused) {
                    using (Pen f = new Pen(text)) {
                        f.DashStyle = DashStyle.Dot;
                        g.DrawPath(f, path);
                    }
                }
            }
            TextRenderer.DrawText(g, Text, Font, r, text,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
