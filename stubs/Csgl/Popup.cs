// Stand-in for Csgl.Popup of Csgl, the maker's helper library (not to be had): a window that shows the messages' text.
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
        readonly Label label = new Label { Dock = DockStyle.Fill };

        public string HeadString { get => Text; set => Text = value; }

        public PopupWindow()
        {
            Controls.Add(label);
            ShowInTaskbar = false;
            TopMost = true;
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
