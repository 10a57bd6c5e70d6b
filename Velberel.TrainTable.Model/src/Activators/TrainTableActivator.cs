/*
 * On Activate, casts the wrapped entity to TrenoQuadro and passes it, with the session's current
 * fascicle, to the entity loader's ActivateTrainTable.
 */
using System;

namespace Velberel.TrainTable.Model.Activators
{
    public class TrainTableActivator : BaseActivator
    {
        public TrainTableActivator(object trainTable)
            : base(trainTable)
        { }

        public override void Activate()
        {
            TrenoQuadro trainTable = this._entityObj as TrenoQuadro;

            base.Activator.GetEntityLoader().ActivateTrainTable(Velberel.TrainTable.Model.Context.Session.Instance.CurrentFascicle, trainTable);
        }
    }
}
