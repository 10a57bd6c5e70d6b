/*
 * Abstract base for entities that carry a version, a type fixed at construction and a group, with
 * the identifier mapped to the IDFASCICLE column; subclasses must implement InitializePageInfo.
 */
using System;
using Velberel.TrainTable.Model.Attributes;
using Velberel.TrainTable.Model.Entities.CommercialServices;


namespace Velberel.TrainTable.Model
{
    [Serializable]
    public abstract class RPEntity : Entity
    {
        private decimal _version;
        private RPType _rpType;
        private RPGroup _rpGroup;

        #region Public properties

        [MappingProperty("IDFASCICLE")]
        public override decimal Id
        {
            get { return base.Id; }
            set { base.Id = value; }
        }

        [MappingProperty("VERSION")]
        public decimal Version
        {
            get { return _version; }
            set { _version = value; }
        }

        /// <summary>
        /// Read-only; the type is Standard unless the RPType constructor is used.
        /// </summary>
        public RPType Type
        {
            get { return _rpType; }
        }

        /// <summary>
        /// Only the parameterless constructor assigns the private group field, so it is always
        /// National.
        /// </summary>
        public RPGroup Group
        {
            get { return _rpGroup; }
        }

        #endregion

        #region Constructors

        public RPEntity():base()
        {
            _rpType = RPType.Standard;
            _rpGroup = RPGroup.National;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the group default is set before the
        /// type is replaced.
        /// </summary>
        public RPEntity(RPType type):this()
        {
            _rpType = type;
        }

        #endregion

        #region Public methods

        public abstract void InitializePageInfo(RPPageInfo rpPageInfo);

        /// <summary>
        /// Returns the underlying integer of the RPType enum.
        /// </summary>
        public int GetTypeCode()
        {
            return (int)_rpType;
        }

        #endregion
        
    }
}
