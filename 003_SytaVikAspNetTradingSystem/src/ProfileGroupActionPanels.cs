/*
 * Exposes the message-center flag from a profile group: the getter parses the stored value's
 * string form as a bool, and the setter writes the bool through the base class.
 */
using System.Web.Profile;
using SytaVik.AspNet.Communities;

namespace SytaVik.AspNet.TradingSystem
{
    public class ProfileGroupActionPanels : SytaVikProfileGroupBase,
        IActionPanels
    {
        public ProfileGroupActionPanels(ProfileGroupBase GroupBase)
            : base(GroupBase)
        {}

        #region IActionPanels Members

        public bool MessageCenterOpen
        {
            get { return bool.Parse(GetPropertyValue(ProfilePropertyKey.MessageCenterOpen).ToString()); }
            set { SetPropertyValue(ProfilePropertyKey.MessageCenterOpen, value); }
        }

        #endregion
    }
}
