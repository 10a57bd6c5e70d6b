/*
 * Holds the shared state of the editorial page gateways: the fascicle id, fascicle version and
 * graphic version that key a page, plus its title and RTF texts. Subclasses read these values when
 * they build stored procedure parameters. Deleting through this class is refused.
 */
using System;

using System.Data.OracleClient;
using Velberel.Data;

namespace Velberel.TrainTable.Data
{
    public abstract class EditorialInfoGateway : ParameterBaseGateway
    {
        private decimal _idFascicle;
        private decimal _version;
        private decimal _graphicVersion;
        private string _pageTitle;
        private string _rtfText;
        private string _optionalRtfText;

        public decimal IdFascicle { get { return _idFascicle; } set { _idFascicle = value; } }
        public decimal Version { get { return _version; } set { _version = value; } }
        public decimal GraphicVersion { get { return _graphicVersion; } set { _graphicVersion = value; } }
        public string PageTitle { get { return _pageTitle; } set { _pageTitle = value; } }
        public string RTFText { get { return _rtfText; } set { _rtfText = value; } }
        public string OptionalRTFText { get { return _optionalRtfText; } set { _optionalRtfText = value; } }

        public EditorialInfoGateway(DataAccessManager dam) : base(dam)
        {

        }

        /// <summary>
        /// The key values are non-nullable decimals, so with the dam-only constructor they stay 0
        /// until set and would be sent to the database as 0.
        /// </summary>
        public EditorialInfoGateway(DataAccessManager dam, decimal idFascicle, decimal version,
            decimal graphicVersion) : base(dam)
        {
            _idFascicle = idFascicle;
            _version = version;
            _graphicVersion = graphicVersion;
        }

        /// <summary>
        /// NON CONSENTITO sulle il database.
        /// </summary>
        /// <returns></returns>
        public override int Delete()
        {
            // Any subclass that does not override Delete inherits this refusal.
            throw new NotSupportedException();
        }
    }
}
