/*
 * Selects the query in CommercialServicesLoader's RPGroup overloads; unhandled values yield empty
 * lists.
 */
namespace Velberel.TrainTable.Model
{
    public enum RPGroup
    {
        All,
        National,
        International,
        WorkingDay,
        HolyDay,
        Bretagne,
        MERCI_CENDRES_TGV_FRANCE,
        DENIZ_KANDILLERI_KARS
    }
}
