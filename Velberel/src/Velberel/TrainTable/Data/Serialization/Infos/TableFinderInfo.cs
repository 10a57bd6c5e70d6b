using System;

namespace Velberel.TrainTable.Data.Serialization.Infos
{
    [Serializable]
    public class TableFinderInfo
    {
        public const string GOING_DIRECTION = "A";
        public const string RETURN_DIRECTION = "R";

        /// <summary>
        /// Is the number of table
        /// </summary>
        public string TableNumber { get; set; }
        /// <summary>
        /// Is the direction of the table and can be ANDATA (A) or RITORNO (R)
        /// </summary>
        public string TableDirection { get; set; }
        /// <summary>
        /// The name of the table
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// The export date of the table
        /// </summary>
        public DateTime ExportDate { get; set; }
        /// <summary>
        /// Is the localities of the table
        /// </summary>
        public string[] Localities { get; set; }

        public string TableNumberAndDirection
        {
            get
            {
                return string.Format("{0}_{1}", TableNumber, TableDirection);
            }
        }
    }
}
