namespace Velberel.TrainTable.Model.Activators
{
    /// <summary>
    /// Fascicle activator to activate lazy loading
    /// of inner elements
    /// </summary>
    public class FascicleActivator : BaseActivator 
    {
        /// <summary>
        /// Initializes a new instance of the FascicleActivator class.
        /// </summary>
        /// <param name="fascicle">fascicle </param>
        public FascicleActivator(object fascicle) : base(fascicle) 
        {
        }

        /// <summary>
        /// This method call inner activate method and 
        /// activate reference operation if not loaded yet
        /// </summary>
        public override void Activate()
        {
            Fascicolo fascicle = this._entityObj as Fascicolo;

            Activator.GetEntityLoader().ActivateFascicle(fascicle);
        }
    }
}
