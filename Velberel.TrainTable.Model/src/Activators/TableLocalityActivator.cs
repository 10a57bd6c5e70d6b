namespace Velberel.TrainTable.Model.Activators
{
    /// <summary>
    /// Locality activator from activating lazy loading
    /// of inner elements
    /// </summary>
    public class TableLocalityActivator : BaseActivator
    {
        /// <summary>
        /// Initializes a new instance of the TableLocalityActivator class.
        /// </summary>
        /// <param name="tableLocality">locality</param>
        public TableLocalityActivator(object tableLocality)
            : base(tableLocality)
        {
        }

        /// <summary>
        /// This method call inner activate method and 
        /// activate reference operation if not loaded yet
        /// </summary>
        public override void Activate()
        {
            TrenoLocalita nTable = this._entityObj as TrenoLocalita;

            Activator.GetEntityLoader().ActivateTableLocality(
                Context.Session.Instance.CurrentFascicle, nTable);
        }
    }
}
