/*
 * Holds one train-information row for a report. It has OD text, number and name, symbol and font
 * class for the train and for its reservation, path, an incremental number, services and
 * description, each tagged with the key it is mapped from. The static Sort returns the rows
 * ordered by train number, then by Incremental. The constructor fixes the kind as
 * RPType.InfoTrain, and InitializePageInfo leaves the RPPageInfo it is given untouched.
 */
using System;
using System.Collections.Generic;
using Velberel.TrainTable.Model.Attributes;
using Velberel.TrainTable.Model.Entities.CommercialServices;
using ReportFramework.Utils;
using System.Linq;

namespace Velberel.TrainTable.Model
{
    [Serializable]
    public class RPInfoTrain : RPEntity
    {
        #region Constructor

        public RPInfoTrain()
            : base(RPType.InfoTrain)
        { }

        #endregion

        #region Properties
        
        [MappingProperty("OD")]
        public string OD
        {
            get { return _od; }
            set { _od = value; }
        }

        [MappingProperty("TRAINNUMBER")]
        public string TrainNumber
        {
            get { return _trainNumber; }
            set { _trainNumber = value; }
        }

        [MappingProperty("TRAINNAME")]
        public string TrainName
        {
            get { return _trainName; }
            set { _trainName = value; }
        }

        [MappingProperty("SYMBOL")]
        public string Symbol
        {
            get { return _symbol; }
            set { _symbol = value; }
        }
        [MappingProperty("FONTCLASS")]
        public string FontClass
        {
            get { return _fontclass; }
            set { _fontclass = value; }
        }

        [MappingProperty("SYMBOL_RESERVATION")]
        public string SymbolReservation
        {
            get { return _symbolReservation; }
            set { _symbolReservation = value; }
        }
        [MappingProperty("FONTCLASS_RESERVATION")]
        public string FontClassReservation
        {
            get { return _fontclassReservation; }
            set { _fontclassReservation = value; }
        }

        [MappingProperty("PATH")]
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        /// <summary>
        /// Incremental is the second sort key in Sort, so it only decides the order among rows
        /// whose TrainNumber compares equal.
        /// </summary>
        [MappingProperty("INCREMENTAL")]
        public decimal Incremental
        {
            get { return _incremental; }
            set { _incremental = value; }
        }

        [MappingProperty("SERVICES")]
        public string Services
        {
            get { return _services; }
            set { _services = value; }
        }

        [MappingProperty("DESCRIPTION")]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        #endregion
        #region Static Methods

        /// <summary>
        /// Sorted elements asc
        /// </summary>
        public static List<RPInfoTrain> Sort(List<RPInfoTrain> list)
        {
            // Train numbers are compared with NaturalSortComparer rather than plain string order.
            // Rows with equal numbers go by Incremental ascending: two rows for one train with
            // Incremental 2 and 1 come out 1, then 2. OrderBy is stable, so rows equal on both
            // keys keep their input order. A new list is returned and the input is left as it was.
            // An empty list gives an empty list, and a null list throws ArgumentNullException.
            var result = list.OrderBy(r => r.TrainNumber, new NaturalSortComparer<string>()).ThenBy(r => r.Incremental).ToList();

            return result;
        }

        #endregion

        #region Private Variables      

        private string _od;
        private string _trainNumber;
        private string _trainName;
        private string _symbol;
        private string _fontclass;
        private string _symbolReservation;
        private string _fontclassReservation;
        private string _path;
        private decimal _incremental;
        private string _services;
        private string _description;

        #endregion

        public override void InitializePageInfo(RPPageInfo rpPageInfo)
        {
            
        }        
    }
}
