using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Syravex.CommonFoundation.VideoCommon;

namespace Syravex.CommonFoundation.IpCamAdaptorCfg
{
    /// <summary>
    /// Loads a device's adaptor configuration from its XML file beside the program:
    /// AdaptorConfigs\&lt;brand&gt;\&lt;model&gt;.xml, or &lt;brand&gt;.xml for the brand's
    /// generic configuration (no model). The file is an &lt;AdaptorConfig&gt; of
    /// &lt;SpecificProperty name type value [standard]&gt; (type int, bool, float or string; a
    /// property of the other video standard is left out) and &lt;Multicast compressionMode
    /// supported&gt; elements.
    /// </summary>
    public static class AdaptorConfigParser
    {
        /// <summary>The folder of the configuration files, beside the program.</summary>
        public const string ConfigFolder = "AdaptorConfigs";

        /// <summary>The configuration of that brand's model (its generic one for a null model); null when it has no file.</summary>
        public static AdaptorConfig LoadConfig(string brand, VideoStandard standard, string model)
        {
            if (string.IsNullOrEmpty(brand)) throw new ArgumentNullException("brand");
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigFolder);
            string file = string.IsNullOrEmpty(model) ? Path.Combine(folder, brand + ".xml") : Path.Combine(Path.Combine(folder, brand), model + ".xml");
            if (!File.Exists(file)) return null;

            var document = new XmlDocument();
            document.Load(file);
            var multicast = new Dictionary<string, bool>();
            foreach (XmlElement element in document.SelectNodes("/AdaptorConfig/Multicast"))
                multicast[element.GetAttribute("compressionMode")] = bool.Parse(element.GetAttribute("supported"));

            var config = new AdaptorConfigImpl(brand, model ?? string.Empty, multicast);
            foreach (XmlElement property in document.SelectNodes("/AdaptorConfig/SpecificProperty"))
            {
                string forStandard = property.GetAttribute("standard");
                if (forStandard.Length > 0 && !forStandard.Equals(standard.ToString(), StringComparison.OrdinalIgnoreCase)) continue;
                string name = property.GetAttribute("name"), value = property.GetAttribute("value");
                switch (property.GetAttribute("type"))
                {
                    case "int": config.SetSpecificProperty(name, int.Parse(value, CultureInfo.InvariantCulture)); break;
                    case "bool": config.SetSpecificProperty(name, bool.Parse(value)); break;
                    case "float": config.SetSpecificProperty(name, float.Parse(value, CultureInfo.InvariantCulture)); break;
                    default: config.SetSpecificProperty(name, value); break;
                }
            }
            return config;
        }
    }
}
