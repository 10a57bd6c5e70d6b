using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

using Velberel.Data;

namespace Velberel.TrainTable.Data
{
    /// <summary>
    /// Class to group shared fucntionalities of all gateways
    /// </summary>
    public abstract class BaseGateway
    {
        /// <summary>
        /// Gets the database access manager.
        /// </summary>
        /// <value>The manager.</value>
        public DataAccessManager Manager
        {
            get { return _dam; }
        }

        /// <summary>
        /// Database access manager of gateway
        /// </summary>
        protected DataAccessManager _dam;


        public BaseGateway(DataAccessManager dam)
        {
            _dam = dam;
        }

        /// <summary>
        /// Changes the manager.
        /// </summary>
        /// <param name="newDam">The new dam.</param>
        public void ChangeManager(DataAccessManager newDam)
        {
            _dam = newDam;
        }

        #region String/Date Common Methods format

        /// <summary>
        /// Formats the date.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="format">Format string</param>
        /// <returns>
        /// Formatted date
        /// </returns>
        protected string FormatDate(DateTime? date, string format)
        {
            if (date.HasValue)
            {
                return String.Format(format, date);
            }
            return null;
        }

        #endregion

        #region Procedure Parameters

        /// <summary>
        /// Adds the stored parameter.
        /// </summary>
        /// <param name="proc">IStoreProcedure</param>
        /// <param name="pname">The pname.</param>
        /// <param name="ptype">The ptype.</param>
        /// <param name="psize">The psize.</param>
        /// <param name="pvalue">The pvalue.</param>
        protected void AddStoredParameter(IStoredProcedure proc, string pname, OracleType ptype, int psize, object pvalue)
        {
            OracleParameter p;

            p = new OracleParameter(pname, ptype, psize);

            p.Value = GetDbValue(pvalue);
            proc.AddParameter(p);
        }


        /// <summary>
        /// Adds the stored parameter.
        /// </summary>
        /// <param name="proc">The proc.</param>
        /// <param name="pname">The pname.</param>
        /// <param name="pvalue">The pvalue.</param>
        protected void AddStoredParameter(IStoredProcedure proc, string pname, OracleType ptype, object pvalue)
        {
            OracleParameter p;

            p = new OracleParameter(pname, ptype);

            p.Value = GetDbValue(pvalue);
            proc.AddParameter(p);
        }

        /// <summary>
        /// Adds the stored parameter.
        /// </summary>
        /// <param name="proc">The proc.</param>
        /// <param name="pname">The pname.</param>
        /// <param name="pvalue">The pvalue.</param>
        protected void AddStoredParameter(IStoredProcedure proc, string pname, object pvalue)
        {
            OracleParameter p;

            p = new OracleParameter(pname, GetDbValue(pvalue));

            proc.AddParameter(p);
        }

        /// <summary>
        /// Adds paramter for a nullable boolean values on the stored procedure
        /// </summary>
        /// <param name="pname">Parameter name</param>
        /// <param name="pvalue">Parameter value</param>
        protected void AddStoredParameterBool(IStoredProcedure proc, string pname, bool? pvalue)
        {
            string val = null;
            if (pvalue != null)
            {
                val = pvalue.GetValueOrDefault() && pvalue != null ? "1" : "0";
            }


            OracleParameter p;
            p = new OracleParameter(pname, GetDbValue(val));
            proc.AddParameter(p);
        }

        /// <summary>
        /// Adds the stored parameter date.
        /// </summary>
        /// <param name="proc">The proc.</param>
        /// <param name="pname">The pname.</param>
        /// <param name="pvalue">The pvalue.</param>
        protected void AddStoredParameterDate(IStoredProcedure proc, string pname, DateTime? pvalue)
        {
            AddStoredParameter(proc, pname, OracleType.VarChar, GetDbValue(FormatDate(pvalue, "{0:yyyyMMdd}")));
        }

        /// <summary>
        /// Formats the date in the provided format.
        /// </summary>
        /// <param name="proc">The stored procedure.</param>
        /// <param name="pname">The pname.</param>
        /// <param name="pvalue">The pvalue.</param>
        /// <param name="format">The format.</param>
        protected void AddStoredParameterDate(IStoredProcedure proc, string pname, DateTime? pvalue, string format)
        {
            AddStoredParameter(proc, pname, OracleType.VarChar, GetDbValue(FormatDate(pvalue, format)));
        }

        /// <summary>
        /// Adds the stored parameter GUID.
        /// </summary>
        protected void AddStoredParameterGUUID(IStoredProcedure proc, string pname)
        {
            Guid uuid = Guid.NewGuid();
            AddStoredParameter(proc, pname, OracleType.Raw, 16, uuid.ToByteArray());
        }

        /// <summary>
        /// Adds the stored parameter blob.
        /// </summary>
        /// <param name="proc">The proc.</param>
        /// <param name="pname">The pname.</param>
        /// <param name="pvalue">The pvalue.</param>
        protected void AddStoredParameterBlob(IStoredProcedure proc, string pname, string pvalue)
        {
            byte[] bytes = null;
            UnicodeEncoding encoding;
            if (!string.IsNullOrEmpty(pvalue))
            {
                encoding = new UnicodeEncoding();
                bytes = encoding.GetBytes(pvalue);
            }
            OracleParameter p;
            p = new OracleParameter(pname, GetDbValue(bytes));
            p.OracleType = OracleType.Blob;
            proc.AddParameter(p);
        }

        /// <summary>
        /// Adds the stored parameter image.
        /// </summary>
        /// <param name="proc">The proc.</param>
        /// <param name="pname">The pname.</param>
        /// <param name="pvalue">The pvalue.</param>
        protected void AddStoredParameterImage(IStoredProcedure proc, string pname, Image pvalue)
        {
            byte[] bytes = null;
            MemoryStream stream;
            if (pvalue != null)
            {
                stream = new MemoryStream();
                if (pvalue.RawFormat.Equals(ImageFormat.Jpeg))
                {
                    pvalue.Save(stream, ImageFormat.Jpeg);
                }
                if (pvalue.RawFormat.Equals(ImageFormat.Bmp))
                {
                    pvalue.Save(stream, ImageFormat.Bmp);
                }
                if (pvalue.RawFormat.Equals(ImageFormat.Png))
                {
                    pvalue.Save(stream, ImageFormat.Png);
                }
                if (pvalue.RawFormat.Equals(ImageFormat.Emf))
                {
                    pvalue.Save(stream, ImageFormat.Emf);
                }
                if (pvalue.RawFormat.Equals(ImageFormat.Exif))
                {
                    pvalue.Save(stream, ImageFormat.Exif);
                }
                if (pvalue.RawFormat.Equals(ImageFormat.Gif))
                {
                    pvalue.Save(stream, ImageFormat.Gif);
                }
                if (pvalue.RawFormat.Equals(ImageFormat.Icon))
                {
                    pvalue.Save(stream, ImageFormat.Icon);
                }
                if (pvalue.RawFormat.Equals(ImageFormat.MemoryBmp))
                {
                    pvalue.Save(stream, ImageFormat.MemoryBmp);
                }
                if (pvalue.RawFormat.Equals(ImageFormat.Tiff))
                {
                    pvalue.Save(stream, ImageFormat.Tiff);
                }
                bytes = stream.ToArray();
            }
            OracleParameter p;
            p = new OracleParameter(pname, GetDbValue(bytes));
            p.OracleType = OracleType.Blob;
            proc.AddParameter(p);
        }

        /// <summary>
        /// Gets the value of the object input to be comptaible with DB formats and transactions.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        protected object GetDbValue(object value)
        {
            return value ?? DBNull.Value;
        }



        #endregion

        #region Procedure Executions

        /// <summary>
        /// Executes the stored procedure and return the value of a cursor.
        /// </summary>
        /// <param name="store">The store.</param>
        /// <returns></returns>
        protected GatewayResult ExecuteCursor(IStoredProcedure store, string cursorName)
        {
            GatewayResult all = new GatewayResult(store.Execute(cursorName));            
            return all;
        }

        

        /// <summary>
        /// Executes the stored procedure and return the value of a cursor.
        /// </summary>
        /// <param name="store">The store.</param>
        /// <returns></returns>
        protected GatewayResult ExecuteCursor(IStoredProcedure store)
        {
            
            GatewayResult all = new GatewayResult(store.Execute("tcursor"));            
            return all;
        }
        #endregion

        /// <summary>
        /// From an image type get the encoder used to save it to binary code.
        /// </summary>
        /// <param name="mimeType"></param>
        /// <returns></returns>
        private static ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            int j;
            ImageCodecInfo[] encoders;
            encoders = ImageCodecInfo.GetImageEncoders();
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }

    }
}
