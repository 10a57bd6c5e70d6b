/*
 * One row of a ticket-purchase page: an RTF description plus a list of image entries, keyed by
 * fascicle, version, graphic version and incremental. Images are handed out as plain Image lists
 * ordered by each entry's Incremental; setting or adding images numbers entries from 0 and links
 * each back to this row. Fill loads the row's image entries through a gateway using the same four
 * keys and then re-links them to this row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Velberel.Data;
using Velberel.TrainTable.Model.Attributes;
using Velberel.TrainTable.Model.Mapper;
using Velberel.TrainTable.Data;
using System.Collections;

namespace Velberel.TrainTable.Model
{
    [Serializable]
    public class WhereBuyTicketRow : Entity
    {
        /// <summary>
        /// Has no mapping attribute; populated by Fill or the image setters.
        /// </summary>
        private  List<WhereBuyTicketRowImage> _images;
        public List<WhereBuyTicketRowImage> Images
        {
            get { return _images; }
            set { _images = value; }
        }

        private decimal _idFascicle;
        private decimal _version;
        private decimal _graphicVersion;
        private decimal _incremental;
        private string _rtfDescription;

        public WhereBuyTicketRow()
        {
            _images = new List<WhereBuyTicketRowImage>();
        }

        public WhereBuyTicketRow(decimal idFascicle, decimal version, decimal graphicVersion, decimal incremental)
            : this()
        {
            _idFascicle = idFascicle;
            _version = version;
            _graphicVersion = graphicVersion;
            _incremental = incremental;
        }

        /// <summary>
        /// First of the four keys Fill passes to the gateway.
        /// </summary>
        [MappingProperty("IDFASCICLE")]
        public decimal IdFascile
        {
            get { return _idFascicle; }
            set { _idFascicle = value; }
        }

        [MappingProperty("VERSION")]
        public decimal Version
        {
            get { return _version; }
            set { _version = value; }
        }

        [MappingProperty("GRAPHIC_VERSION")]
        public decimal GraphicVersion
        {
            get { return _graphicVersion; }
            set { _graphicVersion = value; }
        }

        [MappingProperty("INCREMENTAL")]
        public decimal Incremental
        {
            get { return _incremental; }
            set { _incremental = value; }
        }

        [BlobMappingProperty("RTFDESCRIPTION", MappingLevel.Table)]
        public string RTFDescription
        {
            get { return _rtfDescription; }
            set { _rtfDescription = value; }
        }

        public List<Image> GetRowImages()
        {
            List<Image> imgs = new List<Image>();
            if (_images != null)
            {
                // Ordered by Incremental, so entries numbered 2, 0, 1 come out as 0, 1, 2; a null
                // list gives an empty list.
                imgs = _images.OrderBy(x => x.Incremental).Select(x => x.Image).ToList();
            }
            return imgs;
        }

        public void SetRowImages(List<Image> images)
        {
            // Replaces every entry; positions are the list indexes, so images [a, b] get 0 and 1.
            _images.Clear();
            for (int k = 0; k < images.Count; ++k )
            {
                _images.Add(new WhereBuyTicketRowImage(this, images[k], k));
            }
        }

        public void AddRowImage(Image image)
        {
            // The position is the current count, e.g. 2 after two images, which is the next one
            // only when existing entries are numbered 0 to count-1.
            _images.Add(new WhereBuyTicketRowImage(this, image, _images.Count));
        }

        public void Fill(DataAccessManager dam)
        {
            GatewayResult res = null;

            WhereBuyTicketPageInfoGateway gtw = new WhereBuyTicketPageInfoGateway(dam);

            res = gtw.GetImagesForRow(this.IdFascile, this.Version, this.GraphicVersion,
                this.Incremental);

            // Entries are built from the gateway result by EntityHelper through the non-generic
            // IList.
            EntityHelper.FillList<WhereBuyTicketRowImage>((IList)this.Images, res);

            // Each loaded entry points back to this row, as entries made by SetRowImages and
            // AddRowImage already do.
            foreach (WhereBuyTicketRowImage img in this._images)
            {
                img.Row = this;
            }
        }
    }
}
