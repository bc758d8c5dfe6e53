/*
 * Plain XML-serializable record of one object's layout state: name, active and changed flags,
 * position, scale, widget height and width, and a free-form custom string, each written as an
 * attribute under a Root element.
 */
using System.Xml.Serialization;

[System.Serializable]
[XmlRootAttribute("Root")]
public class ObjInfo
{
    [XmlAttributeAttribute] public string objName = string.Empty;
    [XmlAttributeAttribute] public bool isActive = true;
    [XmlAttributeAttribute] public bool isChanged = false;
    [XmlAttributeAttribute] public float xPos = 0f;
    [XmlAttributeAttribute] public float yPos = 0f;
    [XmlAttributeAttribute] public float xScale = 0f;
    [XmlAttributeAttribute] public float yScale = 0f;
    [XmlAttributeAttribute] public bool isWidget = false;
    [XmlAttributeAttribute] public int height = 0;
    [XmlAttributeAttribute] public int width = 0;
    [XmlAttributeAttribute] public string custom = string.Empty;
    
}
