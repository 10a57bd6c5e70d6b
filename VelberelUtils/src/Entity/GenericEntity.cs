using System;

namespace Velberel.Utils.Entity
{
    /// <summary>
    /// Base of the entities: serializable and cloneable (a shallow copy).
    /// </summary>
    [Serializable]
    public abstract class GenericEntity : ICloneable
    {
        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }
}
