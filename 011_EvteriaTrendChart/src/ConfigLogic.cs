namespace Evteria.TrendChart {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;
    using Xceed.Grid;

    /// <summary>
    /// Contains logic for managing 
    /// XML config file (TrendChart.xml)
    /// </summary>
    internal class ConfigLogic {

        /// <summary>
        /// Rewrites a file TrendChart.xml
        /// </summary>
        /// <param name="windowConfig">New window config info from Grid Control</param>
        /// <param name="Trends">Trends from Grid Control</param>
        public void UpdateConfig(WindowConfig windowConfig, List<Trend> Trends) {
            // Assumes the file already holds Config/Trends and Config/Window, as written by
            // CreateFile. Nothing here is caught, so a missing path setting, file or element
            // throws to the caller.
            XDocument root = XDocument.Load(System.Configuration.ConfigurationManager.AppSettings["XmlConfigFilePath"].ToString());

            //remove trends from file if they exists
            root.Element("Config").Element("Trends").Elements("Trend").Select(trend => trend).Remove<XElement>();
            //remove window attributes from file if they exists
            root.Element("Config").Element("Window").Attributes().Select(atr => atr).Remove();
            // The file is written twice: here with the old trends and window attributes gone, and
            // again at the end with the new values.
            root.Save(System.Configuration.ConfigurationManager.AppSettings["XmlConfigFilePath"].ToString());

            List<XElement> xElements = new List<XElement>();
            foreach (Trend trend in Trends) {
                XElement element = new XElement("Trend",
                new XAttribute("TrendNumber", trend.TrendNumber),
                new XAttribute("FilePath", trend.FilePath));
                xElements.Add(element);
            }
            //add trends to the node <Trends>
            xElements.ForEach(elem => {
                root.Element("Config").Element("Trends").Add(elem);
            });

            // The window attributes were removed above. Adding Width or Height while one was still
            // present would throw, since an element cannot hold two attributes with the same name.
            root.Element("Config").Element("Window").Add(new XAttribute("Width", windowConfig.Width));
            root.Element("Config").Element("Window").Add(new XAttribute("Height", windowConfig.Height));
            //if window state not minimized or not emplty, than write it to config
            if (!string.IsNullOrEmpty(windowConfig.WindowState) && windowConfig.WindowState != "Minimized") {
                // Because Minimized is never written, GetWindowConfig never reads it back. An
                // empty state leaves the attribute out.
                root.Element("Config").Element("Window").Add(new XAttribute("WindowState", windowConfig.WindowState.ToString()));
            }

            root.Save(System.Configuration.ConfigurationManager.AppSettings["XmlConfigFilePath"].ToString());
        }

        /// <summary>
        /// Checks existing of TrendChart.xml
        /// </summary>
        /// <returns>True if exists else False</returns>
        public bool ValidateConfigXmlExists() {
            try {
                // A missing XmlConfigFilePath setting throws inside the try and is reported as
                // false.
                return File.Exists(System.Configuration.ConfigurationManager.AppSettings["XmlConfigFilePath"].ToString());
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Crates a file TrendChart.xml
        /// </summary>
        /// <returns>True if created else False</returns>
        public bool CreateFile() {
            try {
                // File.Create truncates any existing file, and its handle is closed at once so
                // doc.Save can write the same path.
                using (File.Create(System.Configuration.ConfigurationManager.AppSettings["XmlConfigFilePath"].ToString())) { }
                // This skeleton, a Config root with empty Trends and Window children, is the
                // layout UpdateConfig and both readers depend on.
                XDocument doc = new XDocument(
                    new XDeclaration("1.0", Encoding.UTF8.HeaderName, string.Empty),
                    new XElement("Config",
                        new XElement("Trends"),
                        new XElement("Window")
                    )
                );
                doc.Save(System.Configuration.ConfigurationManager.AppSettings["XmlConfigFilePath"].ToString());
                return true;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Parses TrendChart.xml for getting trends
        /// </summary>
        /// <returns>A list of trends from config</returns>
        public List<TrendFromConfig> GetTrendsFromConfig() {
            try {
                XDocument root = XDocument.Load(System.Configuration.ConfigurationManager.AppSettings["XmlConfigFilePath"].ToString());
                // Reads every child of Trends, whatever its name. A missing FilePath or
                // TrendNumber attribute, or a trend number outside 0 to 65535, makes the whole
                // call return null rather than skip that entry.
                return (from trends in
                            (from trend in root.Element("Config").Element("Trends").Elements()
                             select new TrendFromConfig() {
                                 FilePath = trend.Attribute("FilePath").Value.ToString(),
                                 TrendNumber = Convert.ToUInt16(trend.Attribute("TrendNumber").Value)
                             }) select trends).ToList<TrendFromConfig>();


            } catch {
                return null;
            }
        }

        /// <summary>
        /// Parses TrendChart.xml for getting window config
        /// </summary>
        /// <returns>Window config</returns>
        public WindowConfig GetWindowConfig() {
            try {
                XDocument root = XDocument.Load(System.Configuration.ConfigurationManager.AppSettings["XmlConfigFilePath"].ToString());
                IEnumerable<XAttribute> atr = root.Element("Config").Element("Window").Attributes();
                WindowConfig confg = new WindowConfig();

                // Unknown attributes are ignored and absent ones leave their property unset. A
                // Width or Height that is not a whole number makes the call return null.
                foreach (var item in atr) {
                    if (item.Name == "Width") {
                        confg.Width = Convert.ToInt32(item.Value);
                    }
                    if (item.Name == "Height") {
                        confg.Height = Convert.ToInt32(item.Value);
                    }
                    if (item.Name == "WindowState") {
                        confg.WindowState = item.Value.ToString();
                    }
                }

                return confg;
            } catch {
                return null;
            }
        }
    }
}
