/*
 * Holds one action: a code, a list of string parameters and an inheritable flag, all set by the
 * constructor. The code and parameters can be replaced later through their properties, while the
 * flag can only be read.
 */
using System;
using System.Collections.Generic;
using ReportFramework.Engine.Abstraction;

namespace ReportFramework.Engine.Abstraction.Actions
{
    [Serializable]
    public class AbstractAction
    {
        #region Costruttori

        public AbstractAction()
        { }

        /// <summary>
        /// The list is stored as the same object the caller passed, so later changes to it show
        /// through ActionParameters.
        /// </summary>
        public AbstractAction(AbstractActionType code,
                              List<String> parameters,
                              Boolean inheritable)
        {
            this._code = code;
            this._parameters = parameters;
            this._inheritable = inheritable;
        }

        /// <summary>
        /// The finalizer only drops the reference to the parameter list.
        /// </summary>
        ~AbstractAction()
        {
            _parameters = null;
        }

        #endregion

        #region Metodi di accesso


        public AbstractActionType ActionCode
        {
            get
            {
                return this._code;
            }
            set
            {
                this._code = value;
            }
        }

        public List<String> ActionParameters
        {
            get
            {
                return this._parameters;
            }
            set
            {
                this._parameters = value;
            }
        }

        /// <summary>
        /// Only the three-argument constructor can set this flag; after the parameterless one it
        /// stays false.
        /// </summary>
        public Boolean CanBeInheritate
        {
            get
            {
                return this._inheritable;
            }
        }

        #endregion

        #region Attributi

        private Boolean _inheritable;

        private AbstractActionType _code;

        private List<String> _parameters;

        #endregion
    }
}
