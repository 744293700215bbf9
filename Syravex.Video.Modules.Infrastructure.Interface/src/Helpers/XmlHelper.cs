using System.Xml;

namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers
{
    /// <summary>
    /// static class for assisting with XMl construction
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// Creates a Xml child, ready to insert into a parent.
        /// </summary>
        /// <param name="xmlNodeInDocument">any node in document where you want to create a child node (e.g. a node in a document)</param>
        /// <param name="sChildNodeName">Name of the child node</param>
        /// <param name="sChildNodeText">Inner Text of the child node</param>
        /// <param name="arrAttrName">Array of attribute names of the child node</param>
        /// <param name="arrAttrValue">Array of attribute values of the child node</param>
        public static XmlElement CreateXmlChild(XmlNode xmlNodeInDocument, string sChildNodeName, string sChildNodeText, string[] arrAttrName, string[] arrAttrValue)
        {
            // The node must belong to a document, because an XmlDocument itself has no
            // OwnerDocument. The element is created detached and is not inserted anywhere.
            XmlElement xmlElementChild = xmlNodeInDocument.OwnerDocument.CreateElement(sChildNodeName);
            if (sChildNodeText != null)
                xmlElementChild.InnerText = sChildNodeText;

            // Names and values pair by index, so arrAttrValue needs at least as many entries as
            // arrAttrName, and any extra values are ignored. Appending a name that is already
            // present replaces the earlier attribute, so the last value wins.
            if (arrAttrName != null)
                for (int i = 0; i < arrAttrName.Length; i++)
                {
                    XmlAttribute xmlAttributeChild = xmlNodeInDocument.OwnerDocument.CreateAttribute(arrAttrName[i]);
                    xmlAttributeChild.Value = arrAttrValue[i];
                    xmlElementChild.Attributes.Append(xmlAttributeChild);
                }

                return xmlElementChild;
            
        }

        /// <summary>
        /// Adds a xml child to a specified parent node.
        /// </summary>
        /// <param name="xmlNodeParent">parent node that you want to add a child to</param>
        /// <param name="sChildNodeName">Name of the child node</param>
        /// <param name="sChildNodeText">Inner Text of the child node</param>
        /// <param name="arrAttrName">Array of attribute names of the child node</param>
        /// <param name="arrAttrValue">Array of attribute values of the child node</param>
        public static XmlNode AddXmlChild(XmlNode xmlNodeParent, string sChildNodeName, string sChildNodeText, string[] arrAttrName, string[] arrAttrValue)
        {
            //Create child
            XmlElement xmlElementChild = CreateXmlChild(xmlNodeParent, sChildNodeName, sChildNodeText, arrAttrName, arrAttrValue);

            //Attach child to parent
            xmlNodeParent.AppendChild(xmlElementChild);

            // The new element is placed after any existing children of the parent.
            return xmlElementChild;
        }

        /// <summary>
        /// Adds a xml child to a specified parent node.
        /// </summary>
        /// <param name="xmlNodeParent">parent node that you want to add a child to</param>
        /// <param name="sChildNodeName">Name of the child node</param>
        /// <param name="sChildNodeText">Inner Text of the child node</param>
        public static XmlNode AddXmlChild(XmlNode xmlNodeParent, string sChildNodeName, string sChildNodeText)
        {
            //Create child
            XmlElement xmlElementChild = CreateXmlChild(xmlNodeParent, sChildNodeName, sChildNodeText, null, null);

            //Attach child to parent
            xmlNodeParent.AppendChild(xmlElementChild);

            return xmlElementChild;
        }

        /// <summary>
        /// Finds a Xml Node where an attribute equals a value.
        /// </summary>
        /// <param name="xmlNodeParent">Parent Xml node - walks through its children looking for attributeName, attributeValue</param>
        /// <param name="sNodeName">Child node name (not used)</param>
        /// <param name="sChildNodeName">Name of the child attribute - attribute of the child node </param>
        /// <param name="sChildNodeText">Expected value of the attribute</param>
        public static XmlNode FindNode(XmlNode xmlNodeParent, string sNodeName, string sChildNodeName, string sChildNodeText)
        {
            //look through all child nodes
            foreach (XmlNode xmlNodeChild in xmlNodeParent.ChildNodes)
            {
                // Every child must have the named attribute: text, comment or other nodes without
                // it make this throw rather than being skipped. The comparison is ordinal, and the
                // first match in document order wins.
                if (xmlNodeChild.Attributes[sChildNodeName].Value == sChildNodeText)
                    return xmlNodeChild;
            }

            //no node found
            return null;
        }

        /// <summary>
        /// Gets the index of a child node.
        /// </summary>
        /// <param name="xmlNodeChild">The xml node child.</param>
        public static int GetXmlChildNodeIndex(XmlNode xmlNodeChild)
        {
            
            // A detached node, or a document, has no parent and gives -1.
            if (xmlNodeChild.ParentNode == null) 
            { 
                return -1; 
            }
            
            XmlNodeList xmlNodeSiblings = xmlNodeChild.ParentNode.ChildNodes;
            
            // The index counts every child node, including text and comments, so it can differ
            // from the position among elements alone. Nodes are matched by reference, not by
            // content.
            for (int i = 0; i < xmlNodeSiblings.Count; ++i)
            {
                if ((object)xmlNodeSiblings[i] == (object)xmlNodeChild)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Selects a single node with an attribute that has a given value.
        /// </summary>
        /// <param name="xmlNodeQuery">The xml node from which to select.</param>
        /// <param name="sXPathBaseWithoutAttribute">The base query, without the attribute table.  
        /// e.g. "Parent/Node2" to query Parent/Node2[@AttrName]</param>
        /// <param name="sAttrName">Name of the query attribute.</param>
        /// <param name="sAttrValue">Query value of the attribute.</param>
        /// <param name="stringComparison">string comparison type (case sensitive, invariant case, etc</param>
        public static XmlNode SelectSingleNodeWithSpecificAttributeValue(XmlNode xmlNodeQuery, string sXPathBaseWithoutAttribute, string sAttrName, string sAttrValue, System.StringComparison stringComparison)
        {
            // The [@name] predicate keeps only nodes that have the attribute, so the lookup below
            // finds it. The value is compared in code rather than in the XPath, so any
            // StringComparison can be used and the value needs no quoting.
            // sXPathBaseWithoutAttribute and sAttrName go into the query unescaped and must
            // together form valid XPath.
            string sQuery = sXPathBaseWithoutAttribute + "[@" + sAttrName + "]";
            XmlNodeList xmlNodeListNodes = xmlNodeQuery.SelectNodes(sQuery);
            foreach (XmlNode xmlNodeCheck in xmlNodeListNodes)
            {
                // Returns the first match in document order; later matches are ignored.
                if (xmlNodeCheck.Attributes[sAttrName].InnerText.Equals(sAttrValue, stringComparison))
                {
                    return xmlNodeCheck;
                }
            }
            return null;
        }


         /// <summary>
        /// Selects a single node with an attribute that has a given value.
        /// </summary>
        /// <param name="xmlNodeQuery">The xml node from which to select.</param>
        /// <param name="sXPathBaseWithoutAttribute">The base query, without the attribute table.  
        /// e.g. "Parent/Node2" to query Parent/Node2[@AttrName]</param>
        /// <param name="sAttrName">Name of the query attribute.</param>
        /// <param name="sAttrValue">Query value of the attribute.</param>
        public static XmlNode SelectSingleNodeWithSpecificAttributeValue(XmlNode xmlNodeQuery, string sXPathBaseWithoutAttribute, string sAttrName, string sAttrValue)
        {
            // Ordinal means an exact, case-sensitive match.
            return SelectSingleNodeWithSpecificAttributeValue(xmlNodeQuery, sXPathBaseWithoutAttribute, sAttrName, sAttrValue, System.StringComparison.Ordinal);
        }
    }
}
