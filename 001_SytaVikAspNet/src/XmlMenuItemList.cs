/*
 * Builds a list of menu items from XML nodes, wrapping each node without copying it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SytaVik.AspNet
{
    public class XmlMenuItemList : List<XmlMenuItem>
    {
        public XmlMenuItemList() { }
        public XmlMenuItemList(Int32 Capacity) : base(Capacity) { }

        /// <summary>
        /// Node lists go through the explicit conversion, which builds a full temporary list. Load
        /// then adds those same items, so the capacity argument only presizes this list.
        /// </summary>
        public XmlMenuItemList(XmlNodeList XmlNodeList) : this((XmlMenuItemList)XmlNodeList) { }
        public XmlMenuItemList(XmlNodeList XmlNodeList, Int32 Capacity) : this((XmlMenuItemList)XmlNodeList, Capacity) { }

        public XmlMenuItemList(XmlMenuItemList XmlMenuItemList) { Load(XmlMenuItemList); }
        public XmlMenuItemList(XmlMenuItemList XmlMenuItemList, Int32 Capacity) : base(Capacity) { Load(XmlMenuItemList); }

        private void Load(XmlMenuItemList XmlMenuItemList)
        {
            // A null source leaves the list empty.
            if (XmlMenuItemList.IsNotNull())
                foreach (var item in XmlMenuItemList)
                    Add(item);
        }

        public static explicit operator XmlMenuItemList(XmlNodeList XmlNodeList)
        {
            // A null node list throws here, at Count.
            var list = new XmlMenuItemList(XmlNodeList.Count);

            foreach (XmlNode item in XmlNodeList)
                list.Add(new XmlMenuItem(item));

            return list;
        }
    }
}
