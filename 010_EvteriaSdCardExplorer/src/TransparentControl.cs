using System.Drawing;
using System.Windows.Forms;

namespace Evteria.SdCardExplorer
{
    /// <summary>
    /// Shows an image over the controls behind it (the busy picture); its background may be
    /// transparent.
    /// </summary>
    internal class TransparentControl : Control
    {
        private Image m_Image;

        public TransparentControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public Image Image
        {
            get { return m_Image; }
            set
            {
                m_Image = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_Image != null)
                e.Graphics.DrawImage(m_Image, (Width - m_Image.Width) / 2, (Height - m_Image.Height) / 2, m_Image.Width, m_Image.Height);
        }
    }
}
