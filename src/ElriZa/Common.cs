/*
 * Static helpers: a process-wide Settings holder, loading of phone and password from an XML
 * user-settings file, an HTTP reachability check and GET call, a machine UUID read through WMI,
 * and assembly of a TMX 1.4 document from paired segment lists. LoadSetting reads each value
 * through getNodeValue, so a missing node becomes an empty string rather than null.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;

namespace ElriZa
{
    internal class Common
    {
        /// <summary>
        /// Stays null until something assigns the settings property; the accessors add no loading
        /// or validation.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static Settings _settings;

        public static Settings settings
        {
            get
            {
                return Common._settings;
            }

            set
            {
                Common._settings = value;
            }
        }

        /// <summary>
        /// Returns true only for a 200 response; other success codes such as 204 fall through to
        /// false. A WebException, which covers error statuses and network failures, also gives
        /// false after its response is closed. Other exceptions, such as one from a malformed URL,
        /// reach the caller.
        /// </summary>
        public static bool checkUrlVisit(string url)
        {
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                    {
                        return true;
                    }
                }
            }
            catch (WebException ex)
            {
                ex.Response?.Close();
                return false;
            }
            return false;
        }

        public static string GetUUID()
        {
            string uuid = "";
            // If WMI returns several instances, the last one's UUID wins; with none, the empty
            // string is returned.
            using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("select * from Win32_ComputerSystemProduct"))
            {

                foreach (ManagementBaseObject managementBaseObject in managementObjectSearcher.Get())
                {

                    uuid = managementBaseObject["UUID"].ToString();
                }
            }
            return uuid;
        }

        /// <summary>
        /// 网络 Get方法
        /// </summary>
        public static string Http_Get(string Url, string postDataStr)
        {
            string body = "";
            // An empty argument skips the request and returns an empty string. postDataStr is
            // appended verbatim, so it must already hold any '?' and encoding the URL needs.
            if (Url != "" && postDataStr != "")
            {
                string url = Url + postDataStr;
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.Method = "GET";
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.UserAgent = null;
                // Milliseconds, so ten seconds; nothing here catches, so timeouts and error
                // statuses throw to the caller.
                httpWebRequest.Timeout = 10000;
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                Stream responseStream = httpWebResponse.GetResponseStream();
                StreamReader streamReader = new StreamReader(responseStream, Encoding.GetEncoding("utf-8"));
                body = streamReader.ReadToEnd();
                streamReader.Close();
                responseStream.Close();
            }
            return body;
        }

        /// <summary>
        /// 配置文件操作
        /// </summary>
        public static Settings LoadSetting(string xmlfile)
        {
            Settings settings = new Settings();
            // A missing file, or one without configuration/userSettings, leaves Phone and Password
            // null; a missing value node inside userSettings gives an empty string instead.
            if (File.Exists(xmlfile))
            {
                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(xmlfile);
                XmlNode xmlNode = xmlDocument.SelectSingleNode("configuration/userSettings");
                if (xmlNode != null)
                {
                    string phone = Common.getNodeValue(xmlNode, "ElriZa.Settings/Phone/value");
                    string password = Common.getNodeValue(xmlNode, "ElriZa.Settings/Password/value");
                    settings.Phone = phone;
                    settings.Password = password;
                }
            }
            return settings;
        }

        public static string getNodeValue(XmlNode general_node, string xpath)
        {
            string value = "";
            // The descendant axis matches the path at any depth below general_node, and only the
            // first match is used.
            XmlNode xmlNode = general_node.SelectSingleNode("descendant::" + xpath);
            if (xmlNode != null)
            {
                value = xmlNode.InnerText;
            }
            return value;
        }

        public static string createTMX(List<string> sourcelist, List<string> targetlist, string sourcelangcode, string targetlangcode)
        {
            string tmx = "";
            StringBuilder stringBuilder = new StringBuilder();
            // adminlang and srclang both take the source code; the target code appears only on the
            // second tuv of each unit.
            string header = "<?xml version=\"1.0\" encoding=\"utf-16\"?><tmx version=\"1.4\"><header creationtool=\"JalridorBatch\" creationtoolversion=\"1.0\" o-tmf=\"PlainText\" segtype=\"sentence\" adminlang=\"" + sourcelangcode + "\" srclang=\"" + sourcelangcode + "\" datatype=\"plaintext\"></header><body>";
            string footer = "</body></tmx>";
            string body = "";
            // Loops over sourcelist, so targetlist must be at least as long or indexing throws;
            // extra targets are ignored.
            for (int i = 0; i < sourcelist.Count; i++)
            {
                stringBuilder.Append("<tu tuid=\"1\" creationdate=\"20200117T092420Z\">");
                stringBuilder.Append("<tuv xml:lang=\"" + sourcelangcode + "\">");
                // Escape turns characters such as < and & into entities so segment text cannot
                // break the markup.
                stringBuilder.Append("<seg>" + SecurityElement.Escape(sourcelist[i]) + "</seg>");
                stringBuilder.Append("</tuv>");
                stringBuilder.Append("<tuv xml:lang=\"" + targetlangcode + "\">");
                stringBuilder.Append("<seg>" + SecurityElement.Escape(targetlist[i]) + "</seg>");
                stringBuilder.Append("</tuv>");
                stringBuilder.Append("</tu>");
            }
            body = stringBuilder.ToString();
            // An empty sourcelist yields an empty string rather than a TMX shell with no units.
            if (body != "")
            {
                tmx = header + body + footer;
            }
            return tmx;
        }
    }
}
