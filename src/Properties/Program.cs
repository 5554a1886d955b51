using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Windows.Forms;

public class StringDecoder
{
    public static string Decode(string encoded)
    {
        int num = encoded.Length;
        char[] array = new char[num];
        for (int i = 0; i < array.Length; i++)
        {
            char c = encoded[i];
            byte b = (byte)((int)c ^ num - i);
            byte b2 = (byte)((int)c >> 8 ^ i);
            array[i] = (char)((int)b2 << 8 | (int)b);
        }
        return string.Intern(new string(array));
    }
}

namespace Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceManager;

        private static CultureInfo resourceCulture;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager(StringDecoder.Decode(""), typeof(Resources).Assembly);
                }
                return resourceManager;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal Resources()
        {
        }
    }

    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed class AppSettings : ApplicationSettingsBase
    {
        private static AppSettings defaultInstance = (AppSettings)Synchronized(new AppSettings());

        public static AppSettings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        public AppSettings()
        {
        }
    }
}
namespace App.Monitoring
{
    internal static class Program
    {
        public class Counters
        {
            public static int LastTimestamp;

            public static int FirstGridRowId = 1;

            public static int SecondGridRowId = 1;
        }

        public static TradingForm MainForm;

        public static BotBinaryCopier.Form1 form1;

        public static void AddFirstGridRow(string value1, string value2, string value3, string value4, string value5, string value6)
        {
            try
            {
                string text = Counters.FirstGridRowId.ToString();
                MainForm.PairsGrid.Invoke(new Action(delegate
                {
                    MainForm.PairsGrid.Rows.Add(text, value1, value2, value3, value4, value5, value6, StringDecoder.Decode(""), StringDecoder.Decode(""), StringDecoder.Decode(""), StringDecoder.Decode(""));
                }));
                Counters.FirstGridRowId++;
                MainForm.PairsGrid.Invoke(new Action(delegate
                {
                    MainForm.PairsGrid.FirstDisplayedCell = MainForm.PairsGrid.Rows[MainForm.PairsGrid.Rows.Count - 1].Cells[0];
                }));
            }
            catch (Exception ex)
            {
                LogMessage(ex.ToString());
            }
        }

        public static void AddSecondGridRow(string value1, string value2, string value3, string value4, string value5, string value6)
        {
            try
            {
                string text = Counters.SecondGridRowId.ToString();
                MainForm.ContractsGrid.Invoke(new Action(delegate
                {
                    MainForm.ContractsGrid.Rows.Add(text, value1, value2, value3, value4, value5, value6, StringDecoder.Decode(""), StringDecoder.Decode(""), StringDecoder.Decode(""), StringDecoder.Decode(""));
                }));
                Counters.SecondGridRowId++;
                MainForm.ContractsGrid.Invoke(new Action(delegate
                {
                    MainForm.ContractsGrid.FirstDisplayedCell = MainForm.ContractsGrid.Rows[MainForm.ContractsGrid.Rows.Count - 1].Cells[0];
                }));
            }
            catch (Exception ex)
            {
                LogMessage(ex.ToString());
            }
        }

        public static void LogMessage(string message)
        {
            try
            {
                Counters.LastTimestamp = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
                DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                dateTime = dateTime.AddSeconds(Counters.LastTimestamp);
                string value = dateTime.ToString(StringDecoder.Decode(""));
                MainForm.LogBox.Invoke(new Action(delegate
                {
                    MainForm.LogBox.AppendText(dateTime.ToString(StringDecoder.Decode("")) + StringDecoder.Decode("!") + message + Environment.NewLine);
                }));
                using StreamWriter streamWriter = new StreamWriter(Directory.GetCurrentDirectory() + StringDecoder.Decode("") + value + StringDecoder.Decode("*ŷɺ͵"), append: true);
                streamWriter.WriteLine(dateTime.ToString(StringDecoder.Decode("")) + StringDecoder.Decode("!") + message);
            }
            catch
            {
            }
        }


        [STAThread]
        private static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(defaultValue: false);
                MainForm = new TradingForm();
                form1 = new BotBinaryCopier.Form1();
                form1.Show();
                Application.Run(MainForm);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
