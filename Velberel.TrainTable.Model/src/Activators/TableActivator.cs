/*
 * On Activate, casts the wrapped entity to Quadro and passes it, with the session's current
 * fascicle, to the entity loader's ActivateTable.
 */
using System;

namespace Velberel.TrainTable.Model.Activators
{
    public class TableActivator : BaseActivator
    {
        public TableActivator(object table)
            : base( table )
        { }

        public override void Activate()
        {
            Quadro table = this._entityObj as Quadro;

            base.Activator.GetEntityLoader().ActivateTable( Velberel.TrainTable.Model.Context.Session.Instance.CurrentFascicle, table );
        }
    }
}
