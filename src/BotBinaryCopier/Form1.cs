/*
 * Shows a small form whose two link labels open a chat page in the default browser. Both labels
 * share one click handler, which picks the address by the clicked control's Name, so renaming
 * either label stops its link from working.
 */
using System.Diagnostics;
using System.Security.Cryptography;
using System.Windows.Forms;
using IniParser;
using IniParser.Parser;

namespace BotBinaryCopier
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Any exception, including from starting the browser, is swallowed by the empty
                // catch.
                var linkName  = ((Control)sender).Name;
                switch (linkName)
                {
                    case "linkLabelTelegram":
                        {
                            OpenUrl("https://t.me/example_broker");
                            break;
                        }
                    case "linkLabelWhatsApp":
                        {
                            OpenUrl(@"https://wa.me/70000000000");
                            break;
                        }
                }
            }
            catch { }
        }

        /// <summary>
        /// UseShellExecute lets the shell open the URL with its registered handler instead of
        /// treating it as an executable.
        /// </summary>
        public static Process OpenUrl(string url)
        {
            return Process.Start(new ProcessStartInfo
            {
                FileName = url,
                UseShellExecute = true
            });
        }
    }
}
