/*
 * Kinds of notice, from unspecified (0) through listing, role and settings-update outcomes,
 * numbered consecutively.
 */
namespace SytaVik.AspNet
{
    [RennoVanAttribute(26,10,1,10,2009)]
    public enum NoticeType : int {  UnSpecified = 0, ListingRemoved, ConfigurationRedirect, 
                                    ListingAgeRestricted, ListingPendingModeration, 
                                    IsNotInRole, SettingsUpdateSuccessfull, SettingsUpdateCanceledByUser }
}
