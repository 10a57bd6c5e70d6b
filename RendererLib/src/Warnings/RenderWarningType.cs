/*
 * Categories of render warnings; Unknown comes first, so it holds zero, the default of any unset
 * value.
 */
using System;
using Velberel.TrainTable.Model;

namespace RendererLib.Warnings
{
    [Serializable]
    public enum RenderWarningType
    {
        Unknown,
        Notes,
        Table,
        Locality,
        Simboli,
        TEXT_OUT_OF_BOUNDS,
        FASCICLE_WARNING,
        Warning,
        TableImpact,
        TableTooLarge
    }
}
