using System;
using System.Collections.Generic;
using Velberel.Data;

namespace Velberel.TrainTable.Data {
    /// <summary>
    /// Ritorna l'elenco dei record trovati dal Gateway
    /// </summary>
    public class GatewayResult : IEnumerator<DataRecord> {
        protected List<DataRecord> _recordList;
        protected List<string> _columnNameList;
        protected int _curIndex;
        /// <summary>
        /// Numero di elementi trovati
        /// </summary>
        public int Length { get { return _recordList.Count; } }
        /// <summary>
        /// Indice dell'elemento corrente
        /// </summary>
        public int CurrentIndex { get { return _curIndex; } }
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="records">Elenco elementi</param>
        public GatewayResult(List<DataRecord> records) {
            _recordList = records;
            _curIndex = -1;
            LoadColumns(_recordList);
        }

        private void LoadColumns(List<DataRecord> records) {
            _columnNameList = new List<string>();
            if (records.Count > 0 ) {
                foreach(string s in records[0].Keys) {
                    _columnNameList.Add(s);
                }
            }
        }
        /// <summary>
        /// Accede al valore di una colonna utilizzando il nome della colonna.
        /// Per effettuare la cast utilizzare l'operatore "as".
        /// </summary>
        /// <param name="columnName">nome della colonna</param>
        /// <returns>Valore della colonna</returns>
        public object GetData(string columnName) {
            if (Current != null && ExistColumn(columnName))
                return Current[columnName];
            return null;
        }
        /// <summary>
        /// Restituisce la lista dei risultati
        /// </summary>
        /// <returns>Lista risultati</returns>
        public List<DataRecord> GetRecords() {
            return _recordList;
        }
        /// <summary>
        /// Controlla che esista una determina colonna dato il nome
        /// </summary>
        /// <param name="columnName">Nome della colonna</param>
        /// <returns>true se la colonna esiste altrimenti false.
        /// </returns>
        public bool ExistColumn(string columnName) {
            return _columnNameList.Contains(columnName);
        }
        #region IEnumerator<DataRecord> Members

        public DataRecord Current {
            get { 
                if(_curIndex == -1) return null;
                if (_recordList.Count > _curIndex) return _recordList[_curIndex];
                return null;
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose() {
            _recordList.Clear();
            _columnNameList.Clear();
            _curIndex = -1;
        }

        #endregion

        #region IEnumerator Members

        object System.Collections.IEnumerator.Current {
            get { return this.Current; }
        }

        public bool MoveNext() {
            _curIndex++;
            return _curIndex < _recordList.Count;
        }

        public void Reset() {
            _curIndex = -1;
     }

        #endregion
    }
}
