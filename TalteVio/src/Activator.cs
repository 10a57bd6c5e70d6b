/*
 * Supplies the renderer framework with a new JalteTix entity loader on every call.
 */
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Activators;
using System;

namespace TalteVio
{
    public class Activator : IRendererActivator
    {
        public IEntityLoader GetEntityLoader() { return new TalteVio.Activators.JalteTixEntityLoader(); }
    }
}
