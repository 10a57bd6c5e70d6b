/*
 * On Activate, casts the wrapped entity to Orario and passes it, with the session's current
 * fascicle, to the entity loader's ActivateTrainTime.
 */
using System;

namespace Velberel.TrainTable.Model.Activators
{
    public class TrainTimeActivator : BaseActivator
    {
        public TrainTimeActivator(object trainTime)
            : base(trainTime)
        { }

        public override void Activate()
        {
            Orario trainTime = this._entityObj as Orario;

            base.Activator.GetEntityLoader().ActivateTrainTime(Velberel.TrainTable.Model.Context.Session.Instance.CurrentFascicle, trainTime);
        }
    }
}
