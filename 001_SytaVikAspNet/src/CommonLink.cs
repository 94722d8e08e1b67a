/*
 * Renders one menu item, read from its XML node, as a heading link followed by an optional
 * description and URL block, appending each line to a ScriptBuilder. A builder can be passed in so
 * several links write into one shared output; otherwise each instance gets a new one. Generate
 * returns that same builder. Encode is applied to item text before it goes inside the escaped
 * quotes of the emitted attributes.
 */
using System;
using System.Web;
using System.Xml;
using SytaVik.Net;

namespace SytaVik.AspNet
{
    public class CommonLink : XmlMenuItem
    {
        private ScriptBuilder ScriptBuilder;

        public ScriptBuilder Generate(Boolean DescriptionVisible, Boolean UrlVisible)
        {
            // An item with no target URL adds nothing, and the builder is returned as it was.
            if (NavigateUrl.IsNotNullOrEmpty())
            {
                ScriptBuilder.AppendLine("<h3 style=\\'display: inline; font-size: medium; padding-bottom: 0px;\\'>");
                ScriptBuilder.Indent++;
                // The click handler gets a forward URL built from the item's GUID and the
                // common-links source, while href, title and text are encoded.
                ScriptBuilder.AppendLine("<a onclick=\\\"return smc_TrackClick(\\'" + LinkManager.Current.GetForwardLinkUrl(DynamicGuid, RequestSource.CommonLinks) + "\\');\\\" style=\\'color: rgb(4, 81, 197); text-decoration: none; font-weight: normal;\\' href=\\'" + Encode(NavigateUrl) + "\\' title=\\'" + Encode(ToolTip) + "\\'>" + Encode(Text) + "</a>");
                ScriptBuilder.Indent--;
                ScriptBuilder.AppendLine("</h3>");

                if (DescriptionVisible || UrlVisible)
                {
                    ScriptBuilder.AppendLine("<div style=\\'max-width: 42em;\\'>");
                    ScriptBuilder.Indent++;
                    if (DescriptionVisible) ScriptBuilder.AppendLine("<em>" + Encode(ToolTip) + "</em>");
                    if (UrlVisible) { ScriptBuilder.AppendLine("<br />"); ScriptBuilder.AppendLine("<cite style=\\'font-style: normal; color: green;\\'>" + Encode(NavigateUrl) + "</cite>"); }
                    ScriptBuilder.Indent--;
                    ScriptBuilder.AppendLine("</div>");
                }
            }

            return ScriptBuilder;
        }

        private static String Encode(String Value)
        {
            if (Value == null) return String.Empty;
            // HTML encoding runs first so the ampersands in the added entities are not encoded
            // twice. Apostrophe, backslash, CR and LF become entities so data cannot close the
            // escaped quotes or split the emitted line. Null becomes empty.
            return HttpUtility.HtmlEncode(Value)
                .Replace("'", "&#39;")
                .Replace("\\", "&#92;")
                .Replace("\r", "&#13;")
                .Replace("\n", "&#10;");
        }

        /// <summary>
        /// Each read creates a new builder, so each link made without one writes to its own.
        /// </summary>
        private static ScriptBuilder NewScriptBuilder { get { return new ScriptBuilder("Standard Link"); } }

        public CommonLink(XmlNode XmlNode) : this(NewScriptBuilder, XmlNode) { }
        public CommonLink(ScriptBuilder ScriptBuilder, XmlNode XmlNode) : base(XmlNode) { this.ScriptBuilder = ScriptBuilder; }
        public CommonLink(XmlMenuItem XmlMenuItem) : this(NewScriptBuilder, XmlMenuItem) { }
        public CommonLink(ScriptBuilder ScriptBuilder, XmlMenuItem XmlMenuItem) : base(XmlMenuItem) { this.ScriptBuilder = ScriptBuilder; }
    }
}
