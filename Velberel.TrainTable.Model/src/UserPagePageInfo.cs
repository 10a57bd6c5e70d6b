/*
 * Holds a user-defined editorial page: its own id, name, title and text, plus band settings
 * (whether it prints, its position and its size) and the number of columns per page. The text is
 * mapped as a blob at table level, while the band and column settings are mapped as parameters.
 * Insert and Update let the base class prepare the gateway, then set the id and name on a
 * UserPagePageInfoGateway, and Update also passes the parameter list from EntityHelper. Refresh
 * reloads the row by Id and hands it to the base refresh routine.
 */
using System;
using System.Collections.Generic;
using Drawing = System.Drawing;
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Model.Attributes;
using Velberel.TrainTable.Model.Mapper;
using Velberel.TrainTable.Model.Context;
using Velberel.Utils.Fonts;
using Color = System.Drawing.Color;

namespace Velberel.TrainTable.Model
{
    [Serializable]
    public class UserPagePageInfo : EditorialPageInfo
    {
        /// <summary>
        /// Backing field for the overridden Id, which Refresh, Insert and Update read through Id.
        /// </summary>
        private decimal _idUserPage;
        private string _name;

        private bool _printBand;
        private Alignment _bandPosition;
        private float _bandSize;
        private int _columnsForPage;

        #region Constructors - Destructor

        /// <summary>
        /// Defaults are: the band prints, on the left, with size 36, and there is one column per
        /// page.
        /// </summary>
        public UserPagePageInfo()
            : base()
        {
            _printBand = true;
            _bandPosition = Alignment.Left;
            _bandSize = 36.0f;
            _columnsForPage = 1;
        }

        /// <summary>
        /// The text goes through base.Text, and the other defaults match the parameterless
        /// constructor.
        /// </summary>
        public UserPagePageInfo(decimal idFascicle, decimal version, decimal graphicVersion, string text)
            : base(idFascicle, version, graphicVersion)
        {
            base.Text = text;
            _printBand = true;
            _bandPosition = Alignment.Left;
            _bandSize = 36.0f;
            _columnsForPage = 1;
        }

        [MappingProperty("IDUSERPAGE")]
        public override decimal Id
        {
            get
            {
                return _idUserPage;
            }
            set
            {
                _idUserPage = value;
            }
        }

        [MappingProperty("TITLE")]
        public override string Title
        {
            get
            {
                return base.Title;
            }
            set
            {
                base.Title = value;
            }
        }

        [BlobMappingProperty("TEXT", MappingLevel.Table)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        [MappingProperty("NAME")]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        [BoolMappingProperty("PrintBand", MappingLevel.Parameter)]
        [GraphicParameter]
        public bool PrintBand
        {
            get
            {
                return _printBand;
            }
            set
            {
                _printBand = value;
            }
        }

        [EnumMappingProperty("BandPosition", typeof(Alignment), MappingLevel.Parameter)]
        [GraphicParameter]
        public Alignment BandPosition
        {
            get
            {
                return _bandPosition;
            }
            set
            {
                _bandPosition = value;
            }
        }

        [MappingParameterProperty("BandSize")]
        [GraphicParameter]
        public float BandSize
        {
            get
            {
                return _bandSize;
            }
            set
            {
                _bandSize = value;
            }
        }

        [MappingParameterProperty("ColumnsForPage")]
        [GraphicParameter]
        public int ColumnsForPage
        {
            get
            {
                return _columnsForPage;
            }
            set
            {
                _columnsForPage = value;
            }
        }

        #endregion

        #region Methods

        public override void Refresh(ParameterBaseGateway gateway, decimal graphicVersion)
        {
            // Looks the row up by this page's Id, so Id must already be set. The result and
            // graphicVersion are passed on to RefreshObjectInternal.
            var result = gateway.GetById(this.Id);
            this.RefreshObjectInternal(gateway, result, graphicVersion);
        }

        public override void Insert(ParameterBaseGateway gateway)
        {
            // PrepareGatewayForInsert runs first, and its result is cast to
            // UserPagePageInfoGateway, which throws InvalidCastException for another type. Only
            // after that are Id and Name set.
            Velberel.TrainTable.Data.UserPagePageInfoGateway gw =
                (Velberel.TrainTable.Data.UserPagePageInfoGateway)PrepareGatewayForInsert(gateway);

            gw.Id = Id;
            gw.Name = Name;
            gw.Insert();
        }

        public override int Update(ParameterBaseGateway gateway, decimal graphVersion)
        {
            Velberel.TrainTable.Data.UserPagePageInfoGateway gw =
                (Velberel.TrainTable.Data.UserPagePageInfoGateway)PrepareGatewayForUpdate(gateway);

            gw.Id = Id;
            gw.Name = Name;

            // Parameters are gathered after the gateway fields are set. They are then passed with
            // this object and graphVersion to gw.Update, whose int result is returned.
            List<Velberel.TrainTable.Data.Parameter> parameters = EntityHelper.GetParameters(this);

            return gw.Update(this, parameters, graphVersion);
        }

        #endregion
    }
}
