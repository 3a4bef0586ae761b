// Stand-in for Csgl.Popup of Csgl, the maker's helper library (not to be had): a window that shows the messages' text.
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Csgl.Popup
{
    public class Msg
    {
        public readonly string Text;

        public Msg(string html)
        {
            Text = WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", " ")).Trim();
        }
    }

    public class PopupWindow : Form
    {
        readonly Label head = new Label { Dock = DockStyle.Top, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        readonly Label label = new Label { Dock = DockStyle.Fill };

        public string HeadString { get => head.Text; set => head.Text = Text = value; }

        // At the bottom right of the screen, above the other windows
        public PopupWindow()
        {
            Controls.Add(label);
            Controls.Add(head);
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            var area = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(area.Right - Width, area.Bottom - Height);
        }

        public void AddMsg(Msg msg)
        {
            label.Text = msg.Text + "\n" + label.Text;
            Show();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }
    }
}
