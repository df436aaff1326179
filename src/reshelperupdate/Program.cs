using System;
using System.IO;
using System.Diagnostics;
using System.Net;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Configuration;

namespace reshelperupdate
{
    class Program
    {
        public const string URLORG = "https://res.origin.example/res/loginexeweb/";
        public const string URLCDN = "https://res.cdn.example/res/loginexeweb/";
        public const string HELPERNAME = "xyjhelper.exe";

        public static string exeurl = null;
        public static string exeurlcdn = null;
        public static string exePath = "";
        public static string exename = HELPERNAME;

        static void Main(string[] args)
        {
            // A setting replaces only the base URL, which must end with "/" since the name is
            // appended.
            exeurl    = (ConfigurationManager.AppSettings["URLORG"] ?? URLORG) + exename; 
            exeurlcdn = (ConfigurationManager.AppSettings["URLCDN"] ?? URLCDN) + exename; 
            
            exePath = System.Windows.Forms.Application.StartupPath;
            string filepath = Path.Combine(exePath, exename);

            byte[] data = null;

            try
            {
                // A null proxy makes requests skip the system proxy settings.
                WebRequest.DefaultWebProxy = null;
                WebClient client = new WebClient();

                try
                {
                    // The CDN is tried first; any error falls back to the origin, whose errors the
                    // outer catch swallows.
                    data = client.DownloadData(exeurlcdn);
                }
                catch (Exception)
                {
                    data = null;
                }

                if (data == null)
                {
                    data = client.DownloadData(exeurl);
                }

                if (!File.Exists(filepath))
                {
                    File.WriteAllBytes(filepath, data);
                }
                else if (getFileMD5(filepath) != getMemMD5(data))
                {
                    File.WriteAllBytes(filepath, data);
                }              
            }
            catch(Exception)
            { 
            }


            // Runs even when the download failed, so an existing copy still starts; nothing starts
            // if no file was ever written.
            startExeAndQuit(filepath);
        }

        /// <summary>  
        /// 计算文件MD5检验码  
        /// </summary>  
        static string getFileMD5(string path)
        {
            MD5 md5 = MD5.Create();
            FileStream stream = new FileStream(path, FileMode.Open);
            byte[] hash = md5.ComputeHash(stream);
            stream.Close();
            // Both helpers give uppercase hex without dashes, e.g. bytes 0A FF give "0AFF", so
            // results compare directly.
            string result = BitConverter.ToString(hash).Replace("-", "");
           return  result;
        }

        /// <summary>  
        /// 计算内存MD5检验码  
        /// </summary>  
        static string getMemMD5(byte[] data)
        {
            MD5 md5 = MD5.Create();
            MemoryStream stream = new MemoryStream(data);
            byte[] hash = md5.ComputeHash(stream);
            stream.Close();
            string result = BitConverter.ToString(hash).Replace("-", "");
            return result;
        }

        static void startExeAndQuit(string path)
        {
            if (File.Exists(path))
            {
                Process p = new Process();
                p.StartInfo.FileName = path;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.Start();
            }

            Application.Exit();
        }
    }
}
