namespace Velberel.TrainTable.Model.Activators
{
    /// <summary>
    /// A contract that defines a mechanism for entity initialization independent of the data layer.
    /// </summary>
    public interface IEntityActivator
    {
        void Activate();
    }
}
