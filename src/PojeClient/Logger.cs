/*
 * Static log sink for the UI: setLogBox must be called before log, which prefixes the current time
 * and forwards the line to the owner form's AppendText; netlog and ailog print only when their
 * Settings flag is on.
 */
using System;
using System.Windows.Forms;

namespace PojeClient
{
    class Logger
    {
        static Form_main fOwnerForm = null;
        static TextBox fTextBox = null;
        public static void setLogBox(Form_main owner, TextBox textbox)
        {
            fOwnerForm = owner;
            fTextBox = textbox;
        }
        public static void log(string s)
        {
            fOwnerForm.AppendText(DateTime.Now + " ," + s + "\n");
        }
        public static void netlog(string s)
        {
            if (Settings.showingNetLog) log(s);
        }
        public static void ailog(string s)
        {
            if (Settings.showingAILog) log(s);
        }
        public static void show(string s)
        {
            MessageBox.Show(s);
        }
    }
}
