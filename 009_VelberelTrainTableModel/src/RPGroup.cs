namespace Velberel.TrainTable.Model
{
    public enum RPGroup
    {
        All,
        National,
        International,
        WorkingDay,
        HolyDay
    }
}
