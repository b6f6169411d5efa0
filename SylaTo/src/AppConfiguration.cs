/*
 * XML-serializable settings; the field initializers supply defaults, such as port 80 and no
 * trusted sites, wherever an element is missing.
 */
using System.Xml.Serialization;

[XmlRoot(ElementName = "configuration")]
public sealed class AppConfiguration
{
    [XmlElement(ElementName = "portNumber")]
    public int PortNumber = 80;

    [XmlElement(ElementName = "trustedSites")]
    public string[] TrustedSites = new string[0];

    [XmlElement(ElementName = "startupKey")]
    public string StartupKey = "";
}
