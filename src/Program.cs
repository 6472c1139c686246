/*
 * Reads a request file named by the first argument, deletes it, and opens the text after its first
 * colon in Chrome or Internet Explorer, chosen by whether the text starts with "chrome" or "ie".
 * Any other prefix, and any exception, is shown in a message box.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;

namespace seletor
{
    class Program
    {
        private static String mChromePath = @"C:\Program Files (x86)\Google\Chrome\Application\chrome.exe";
        private static String mIEPath = @"C:\Program Files\Internet Explorer\iexplore.exe";

        static void Main(string[] args)
        {
            try
            {
                if (args.Length > 0)
                {
                    StreamReader streamReader = new StreamReader(args[0], Encoding.Default);
                    String input = streamReader.ReadToEnd();
                    streamReader.Close();
                    // The file is deleted before the prefix is checked, so even an invalid request
                    // is consumed.
                    File.Delete(args[0]);

                    Process ps = new Process();
                    ps.StartInfo.CreateNoWindow = true;
                    ps.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                    String address = QuoteArgument(input.Substring(input.IndexOf(":") + 1).Trim());

                    if (input.StartsWith("chrome"))
                    {
                        ps.StartInfo.Arguments = "-- " + address;
                        ps.StartInfo.FileName = mChromePath;
                        ps.Start();
                    }
                    else if (input.StartsWith("ie"))
                    {
                        ps.StartInfo.Arguments = address;
                        ps.StartInfo.FileName = mIEPath;
                        ps.Start();
                    }
                    else
                    {
                        MessageBox.Show("URL Inválida: [" + input + "]");
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Wraps the value in quotes and escapes backslashes only where they precede a quote, so
        /// the browser receives one argument; a\"b becomes "a\\\"b".
        /// </summary>
        private static String QuoteArgument(String value)
        {
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                    sb.Append('\\', backslashes * 2 + 1);
                else
                    sb.Append('\\', backslashes);
                backslashes = 0;
                sb.Append(c);
            }
            // Trailing backslashes are doubled so they cannot escape the closing quote; a\ becomes
            // "a\\".
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }
    }
}
