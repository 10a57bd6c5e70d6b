/*
 * Represents a page template read and written through TemplateGateway, with a name, a description,
 * left and right page values, a size, three spacing values, an orientation and two logo images.
 * Each property carries the key it is mapped under, and orientation and the logos are marked at
 * table level. Update sends every value to TemplateGateway.Update in one call and returns that
 * call's int result. Dispose releases both logos and blanks the page strings.
 */
using Velberel.TrainTable.Model.Attributes;
using System.Drawing;
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Data.Templates;

namespace Velberel.TrainTable.Model.Entities.Templates
{
    [System.Serializable]
    public class Template : Entity
    {
        #region Constructor

        /// <summary>
        /// The strings start empty rather than null, so ToString and Update see an empty name. The
        /// numeric fields stay 0, and the type option and logos stay null until assigned.
        /// </summary>
        public Template()
        {
            this._name = string.Empty;
            this._description = string.Empty;
            this._leftPage = string.Empty;
            this._rightPage = string.Empty;
            this._orientation = Orientation.Horizontal;
        }
        #endregion

        #region Properties

        [MappingProperty("IDTEMPLATE")]
        public override decimal Id
        {
            get { return base.Id; }
            set { base.Id = value; }
        }

        [MappingProperty("NAME")]
        public string TemplateName
        {
            get { return this._name; }
            set { this._name = value; }
        }

        [MappingProperty("DESCRIPTION")]
        public string TemplateDescription
        {
            get { return this._description; }
            set { this._description = value; }
        }

        [MappingProperty("LEFTPAGE")]
        public string LeftPage
        {
            get { return this._leftPage; }
            set { this._leftPage = value; }
        }

        [MappingProperty("RIGHTPAGE")]
        public string RightPage
        {
            get { return this._rightPage; }
            set { this._rightPage = value; }
        }

        [MappingProperty("HEIGHT")]
        public decimal Height
        {
            get { return this._height; }
            set { this._height = value; }
        }

        [MappingProperty("WIDTH")]
        public decimal Width
        {
            get { return this._width; }
            set { this._width = value; }
        }

        [MappingProperty("TYPEOPTION")]
        public string SpazioTipo
        {
            get { return this._spazioTipo; }
            set { this._spazioTipo = value; }
        }

        [MappingProperty("GRIDSPACE")]
        public decimal SpazioGriglie
        {
            get { return this._spazioGriglie; }
            set { this._spazioGriglie = value; }
        }

        [MappingProperty("TBLSPACE")]
        public decimal SpazioQuadri
        {
            get { return this._spazioQuadri; }
            set { this._spazioQuadri = value; }
        }

        /// <summary>
        /// Orientation is mapped by enum type under the key Orientation at table level, and Update
        /// stores it by its name, such as Horizontal.
        /// </summary>
        [EnumMappingProperty("Orientation", typeof(Orientation), MappingLevel.Table)]
        public Orientation Orientation
        {
            get { return this._orientation; }
            set { this._orientation = value; }
        }

        /// <summary>
        /// The template keeps a reference to the Image it is given, and Dispose disposes it. An
        /// Image shared with code that outlives the template is disposed along with it.
        /// </summary>
        [ImageMappingProperty("LEFTLOGO", MappingLevel.Table)]
        public Image LeftLogo
        {
            get { return this._leftLogo; }
            set { this._leftLogo = value; }
        }

        [ImageMappingProperty("RIGHTLOGO", MappingLevel.Table)]
        public Image RightLogo
        {
            get { return this._rightLogo; }
            set { this._rightLogo = value; }
        }

        #endregion

        #region Private Variables

        private string _name;
        private string _description;
        private string _leftPage;
        private string _rightPage;
        private decimal _height;
        private decimal _width;
        private string _spazioTipo;
        private decimal _spazioGriglie;
        private decimal _spazioQuadri;
        private Orientation _orientation;
        private System.Drawing.Image _leftLogo;
        private System.Drawing.Image _rightLogo;

        #endregion

        /// <summary>
        /// The gateway must be a TemplateGateway; any other type makes the cast throw
        /// InvalidCastException before anything is sent. The arguments below must stay in the order
        /// of TemplateGateway.Update's parameters, because several are decimals or strings and a
        /// swap would still compile.
        /// </summary>
        public override int Update(ParameterBaseGateway gateway, decimal graphVersion)
        {
            TemplateGateway gw = (TemplateGateway)gateway;

            return gw.Update(this.Id, this.TemplateName, this.TemplateDescription,
                            this.Height, this.Width, this.LeftPage, this.RightPage,
                            this.Orientation.ToString(), this.LeftLogo,
                            this.RightLogo, this.SpazioTipo, this.SpazioGriglie, this.SpazioQuadri);

        }

        public override string ToString()
        {
            return this.TemplateName;
        }
        #region Implementation of IDisposable

        /// <summary>
        /// Disposes each logo that is set and replaces non-null page strings with empty ones.
        /// SuppressFinalize then tells the runtime that no finalizer needs to run for this object.
        /// </summary>
        public void Dispose()
        {            
            if (_rightLogo != null) _rightLogo.Dispose();
            if (_leftLogo != null) _leftLogo.Dispose(); ;
            if (LeftPage != null) LeftPage = string.Empty;
            if (RightPage != null) RightPage = string.Empty;

            System.GC.SuppressFinalize(this);
        }

        #endregion
    }
}
