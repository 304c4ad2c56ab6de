/*
 * Holds a window's width, height and state name, captured from a form or left at defaults.
 */
using System.Windows.Forms;

namespace Evteria.TrendChart
{
    public class WindowConfig
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public string WindowState { get; set; }

        public WindowConfig()
        {
            
        }
        
        public WindowConfig(Form form)
        {
            // A null form leaves Width and Height at 0 and WindowState null; otherwise the state
            // is stored as its enum name, such as "Maximized".
            if (form != null)
            {
                Width = form.Width;
                Height = form.Height;
                WindowState = form.WindowState.ToString();
            }
        }
    }
}
