using System;
using System.Web.Profile;
using SytaVik.AspNet.Communities;

namespace SytaVik.AspNet.TradingSystem
{
    /// <summary>
    /// this is a wrapper for ProfileCommon.cs... part of 'TradingSystem' settings
    /// This is here so that we don't have to modify/extend ProfileCommon
    /// </summary>
    public interface ITradingCenterProfileCommon :
        IProfileCommonDetails,
        ITradingCenterProfileGroups
    {
        int MasterLocationId { get; set; }//this is not in any of the Groups
        MailSentTo MailSentTo { get; set; }
    }

    /// <summary>
    /// this doesn't get or set anything... it just forces (AKA: provides an interface-syntax-check)
    /// that anything that uses it must include it's ProfileGroups
    /// </summary>
    [RennoVan(1, 10, 2009)]
    public interface ITradingCenterProfileGroups
    {
        ProfileGroupResidentialDetails ResidentialDetails { get; }
        ProfileGroupSecondaryDetails SecondaryDetails { get; }
        ProfileGroupBusinessDetails BusinessDetails { get; }
        ProfileGroupActionPanels ActionPanels { get; }
    }

    [Serializable]
    [RennoVan(1, 10, 2009)]
    public enum MailSentTo
    {
        UnSpecified =0,//this is a local enum
        NotListed,
        Residence,
        Business,
        POBoxMailBag
    }

    public delegate void MailSentToSelectionChangedEventHandler(
        object sender,
        MailSentToSelectionChangedEventArgs e);
}
