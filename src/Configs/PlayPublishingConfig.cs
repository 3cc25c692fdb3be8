/*
 * Models a publishing configuration as XML, with a play-publishing-config root holding
 * application, installer, launcher and uninstaller sections that XmlSerializer maps by attribute.
 * Each plain string that is written as an element is marked XmlIgnore and is carried instead by a
 * CDataString wrapper property, which the serializer reads and writes. ToXmlString turns the whole
 * object graph into indented XML with a UTF-8 declaration and no namespace attributes.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Google.Play.Games.PcDeveloper.Tool.Configs
{
    [XmlRoot("play-publishing-config")]
    public class PlayPublishingConfig
    {
        [XmlAttribute("version")]
        public string Version { get; set; } = "1.0";

        [XmlElement("application")]
        public ApplicationConfig Application { get; set; } = new ApplicationConfig();

        [XmlElement("installer")]
        public InstallerConfig Installer { get; set; } = new InstallerConfig();

        [XmlElement("launcher")]
        public LauncherConfig Launcher { get; set; } = new LauncherConfig();

        [XmlElement("uninstaller")]
        public UninstallerConfig Uninstaller { get; set; } = new UninstallerConfig();

        public string ToXmlString()
        {
            // A new serializer is built on every call; nothing is cached between calls.
            var serializer = new XmlSerializer(typeof(PlayPublishingConfig));
            var settings = new System.Xml.XmlWriterSettings
            {
                Encoding = Encoding.UTF8,
                Indent = true,
                OmitXmlDeclaration = false
            };

            // XmlWriter takes the encoding in its declaration from the target writer, and a plain
            // StringWriter reports UTF-16, so this subclass makes the declaration say UTF-8.
            using (var stringWriter = new Utf8StringWriter())
            using (var xmlWriter = System.Xml.XmlWriter.Create(stringWriter, settings))
            {
                var ns = new System.Xml.Serialization.XmlSerializerNamespaces();
                // Registering an empty prefix for the empty namespace keeps the default xmlns:xsi
                // and xmlns:xsd attributes off the root element.
                ns.Add("", "");
                serializer.Serialize(xmlWriter, this, ns);
                return stringWriter.ToString();
            }
        }

        // A subclass of StringWriter that forces UTF-8 encoding in the XML declaration.
        private class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding => Encoding.UTF8;
        }
    }

    public class ApplicationConfig
    {
        [XmlElement("package-name")]
        public CDataString PackageNameCData
        {
            // A new wrapper is built on each read from the current string, and the serializer
            // writes that wrapper.
            get { return new CDataString(PackageName); }
            // A missing wrapper or a null Value becomes an empty string, so deserializing never
            // leaves PackageName null.
            set { PackageName = value?.Value ?? string.Empty; }
        }

        [XmlIgnore]
        public string PackageName { get; set; } = string.Empty;

        [XmlElement("version-name")]
        public CDataString VersionNameCData
        {
            get { return new CDataString(VersionName); }
            set { VersionName = value?.Value ?? string.Empty; }
        }

        [XmlIgnore]
        public string VersionName { get; set; } = string.Empty;
    }

    public class InstallerConfig
    {
        [XmlElement("path")]
        public CDataString PathCData
        {
            get { return new CDataString(Path); }
            set { Path = value?.Value ?? string.Empty; }
        }

        [XmlIgnore]
        public string Path { get; set; } = string.Empty;

        [XmlElement("installation-path-registry-location")]
        public RegistryLocation InstallationPathRegistryLocation { get; set; }

        /// <summary>
        /// A string rather than a bool, so a null value omits the attribute altogether.
        /// </summary>
        [XmlAttribute("requiresElevation")]
        public string RequiresElevation { get; set; }
    }

    public class LauncherConfig
    {
        [XmlElement("launch-path-registry-location")]
        public RegistryLocation LaunchPathRegistryLocation { get; set; }

        [XmlElement("executable-invocation")]
        public ExecutableInvocation ExecutableInvocation { get; set; }

        [XmlAttribute("requiresElevation")]
        public string RequiresElevation { get; set; } = string.Empty;
    }

    public class ExecutableInvocation
    {
        [XmlElement("filename")]
        public CDataString FilenameCData
        {
            get { return new CDataString(Filename); }
            set { Filename = value?.Value ?? string.Empty; }
        }

        [XmlIgnore]
        public string Filename { get; set; } = string.Empty;

        [XmlElement("arguments")]
        public CDataString ArgumentsCData
        {
            get { return new CDataString(Arguments); }
            set { Arguments = value?.Value ?? string.Empty; }
        }

        [XmlIgnore]
        public string Arguments { get; set; } = string.Empty;
    }

    public class UninstallerConfig
    {
        [XmlElement("uninstall-path-registry-location")]
        public RegistryLocation UninstallPathRegistryLocation { get; set; }

        [XmlAttribute("requiresElevation")]
        public string RequiresElevation { get; set; }
    }
}
