/*
 * Exercises Common against local fixtures: a loopback HTTP server on a port found free, temporary
 * settings files, this machine's /etc/machine-id, and TMX output parsed back as XML. Each test
 * builds its own fixture, so none depends on another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Xunit;

namespace ElriZa.Tests
{
    public class CommonTests
    {
        private static string FreeUrl()
        {
            // Port 0 makes the OS choose an unused port; stopping the listener releases it so
            // Serve can bind the same port.
            TcpListener tcpListener = new TcpListener(IPAddress.Loopback, 0);
            tcpListener.Start();
            int port = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
            tcpListener.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        // Answers 404 on /missing, and 200 with the request's path and query as the body elsewhere.
        private static HttpListener Serve(string url)
        {
            HttpListener httpListener = new HttpListener();
            httpListener.Prefixes.Add(url);
            httpListener.Start();
            // Requests are handled one at a time on a background task; GetContext throws once the
            // listener is stopped or disposed at the end of a using block, which ends the loop.
            Task.Run(() =>
            {
                while (httpListener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = httpListener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    // RawUrl holds path and query together, e.g. "/data?phone=1&x=2", which the
                    // Http_Get test compares against.
                    byte[] body = Encoding.UTF8.GetBytes(context.Request.RawUrl);
                    context.Response.StatusCode = context.Request.RawUrl == "/missing" ? 404 : 200;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            return httpListener;
        }

        private static string SettingsFile(string content)
        {
            // GetTempFileName creates an empty file, which is then overwritten with the given XML.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, content);
            return path;
        }

        [Fact]
        public void LoadSettingReadsPhoneAndPassword()
        {
            // Phone and Password are read from the value element under
            // userSettings/ElriZa.Settings.
            string path = SettingsFile("<configuration><userSettings><ElriZa.Settings><Phone><value>13800000000</value></Phone><Password><value>secret</value></Password></ElriZa.Settings></userSettings></configuration>");
            Settings settings = Common.LoadSetting(path);
            Assert.Equal("13800000000", settings.Phone);
            Assert.Equal("secret", settings.Password);
        }

        [Fact]
        public void LoadSettingGivesEmptySettingsWithoutFileOrUserSettings()
        {
            // A random name under the temp folder names a file that does not exist; the second
            // case has a configuration without userSettings. Both give a null Phone rather than
            // throwing.
            Assert.Null(Common.LoadSetting(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml")).Phone);
            Assert.Null(Common.LoadSetting(SettingsFile("<configuration><appSettings /></configuration>")).Phone);
        }

        [Fact]
        public void CheckUrlVisitIsTrueOnlyFor200()
        {
            string url = FreeUrl();
            using (HttpListener httpListener = Serve(url))
            {
                // Repeating the calls checks that the answer stays the same on several requests to
                // the same server.
                for (int i = 0; i < 3; i++)
                {
                    Assert.True(Common.checkUrlVisit(url + "ok"));
                    Assert.False(Common.checkUrlVisit(url + "missing"));
                }
            }
            // Nothing listens on a fresh FreeUrl port, so the connection fails and the check gives
            // false.
            Assert.False(Common.checkUrlVisit(FreeUrl()));
        }

        [Fact]
        public void HttpGetReturnsTheBodyOfUrlPlusQuery()
        {
            string url = FreeUrl();
            using (HttpListener httpListener = Serve(url))
            {
                // The query is appended to the URL as given, including its leading "?".
                Assert.Equal("/data?phone=1&x=2", Common.Http_Get(url + "data", "?phone=1&x=2"));
                // With an empty query Http_Get returns an empty string, although the server would
                // echo "/data".
                Assert.Equal("", Common.Http_Get(url + "data", ""));
            }
        }

        [Fact]
        public void GetUUIDGivesThisMachinesId()
        {
            string machineId = File.ReadAllText("/etc/machine-id").Trim();
            // The 32 hex digits parse to a Guid whose ToString is lowercase 8-4-4-4-12 with
            // hyphens; it is upper-cased to match.
            Assert.Equal(new Guid(machineId).ToString().ToUpperInvariant(), Common.GetUUID());
        }

        [Fact]
        public void CreateTMXPairsEachSourceWithItsTarget()
        {
            // "&" and "<mit>" check that text is escaped, so the output parses and InnerText gives
            // back the original strings.
            string tmx = Common.createTMX(new List<string> { "Hello", "Fish & Chips" }, new List<string> { "Hallo", "Fisch <mit> Pommes" }, "en-US", "de-DE");
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(tmx);
            Assert.Equal("1.4", xmlDocument.SelectSingleNode("/tmx/@version").Value);
            XmlNodeList units = xmlDocument.SelectNodes("/tmx/body/tu");
            Assert.Equal(2, units.Count);
            // The first and last child of the second tu carry the source and target language and
            // text.
            XmlElement source = (XmlElement)units[1].FirstChild;
            XmlElement target = (XmlElement)units[1].LastChild;
            Assert.Equal("en-US", source.GetAttribute("xml:lang"));
            Assert.Equal("Fish & Chips", source.InnerText);
            Assert.Equal("de-DE", target.GetAttribute("xml:lang"));
            Assert.Equal("Fisch <mit> Pommes", target.InnerText);
            // Empty lists give an empty string, not a TMX document with no units.
            Assert.Equal("", Common.createTMX(new List<string>(), new List<string>(), "en-US", "de-DE"));
        }
    }
}
