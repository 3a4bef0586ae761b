/*
 * A borderless, screen-centred 300 by 100 form whose only content is a label with the program name
 * and a loading note.
 */
using System.Drawing;
using System.Windows.Forms;

namespace OnlineLog.View
{
    public class SplashScreen : Form
    {
        public SplashScreen()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 100);
            Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "OnlineLog\nЗагрузка..." });
        }
    }
}
