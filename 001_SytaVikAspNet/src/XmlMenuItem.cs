/*
 * Wraps an XML node and exposes its attributes as menu item fields. Each value is read from the
 * node on every access rather than stored.
 */
using System;
using System.Xml;
using SytaVik.Net;

namespace SytaVik.AspNet
{
    public class XmlMenuItem : IHasXmlNode, IXmlMenuItem, IMenuItem, ICloneable<XmlMenuItem>, ICopyable<XmlMenuItem>
    {
        public XmlNode MenuItem;

        public XmlMenuItem() { }
        public XmlMenuItem(XmlNode XmlNode) { this.MenuItem = XmlNode; }
        public XmlMenuItem(XmlMenuItem XmlMenuItem) { Copy(XmlMenuItem); }

        /// <summary>
        /// A missing attribute makes its property throw, because the collection yields null.
        /// DynamicGuid and ImpressionRequired also throw if the attribute text does not parse.
        /// </summary>
        public String Text { get { return MenuItem.Attributes["LinkTitle"].Value; } }
        public Guid DynamicGuid { get { return new Guid(MenuItem.Attributes["DynamicLinkId"].Value); } }
        public String ToolTip { get { return MenuItem.Attributes["LinkDescription"].Value; } }
        public String NavigateUrl { get { return MenuItem.Attributes["ReturnUrl"].Value; } }
        public String ImageUrl { get { return MenuItem.Attributes["IconUrl"].Value; } }
        public Boolean ImpressionRequired { get { return Boolean.Parse(MenuItem.Attributes["ImpressionRequired"].Value); } }

        public XmlMenuItem Clone() { return new XmlMenuItem(this); }
        /// <summary>
        /// Copy takes a deep clone of the other item's node, so Clone gives an item whose node can
        /// change without touching the original.
        /// </summary>
        public XmlMenuItem Copy(XmlMenuItem Instance) { MenuItem = Instance.MenuItem.Clone(); return this; }

        #region IHasXmlNode Members

        public XmlNode GetNode() { return MenuItem; }
        #endregion
    }
}
