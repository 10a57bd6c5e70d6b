/*
 * Hands the wrapped object, cast to Simbolo, and the session's current fascicle to the entity
 * loader; the as cast passes null when the object is not a Simbolo.
 */
using System;
using Velberel.TrainTable.Model.Context;

namespace Velberel.TrainTable.Model.Activators
{
    public class SymbolActivator : BaseActivator
    {
        public SymbolActivator(object symbol)
            : base(symbol)
        {

        }

        public override void Activate()
        {
            Simbolo symbol = _entityObj as Simbolo;

            Activator.GetEntityLoader().ActivateSymbol(Session.Instance.CurrentFascicle, symbol);
        }
    }
}
