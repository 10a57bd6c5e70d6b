using System;
using System.Collections.Generic;
using Velberel.Data;
using System.Data.OracleClient;
using System.Drawing;
using System.Drawing.Imaging;

namespace Velberel.TrainTable.Data {
    /// <summary>
    /// Gateway per l'inserimenti e la gestione dei parametri di Configurazione.
    /// </summary>
    public class ParametersGateway : RowGateway {
        private byte[] _puuid;
        /// <summary>
        /// Chiave di identificazione della entità
        /// </summary>
        public byte[] PUUID {
            get { return _puuid; }
            set { _puuid = value; }
        }
        private decimal _graphicVersion;
        /// <summary>
        /// Id della Grafica a cui la parametro appartiene.
        /// Se la grafica e uno Snapshot, è la versione passata se è una matrice allora è -1;
        /// </summary>
        public decimal GraphicVersion {
            get { return _graphicVersion; }
            set { _graphicVersion = value; }
        }
        private List<Parameter> _params;
        /// <summary>
        /// Restituisce i parametri nuovi da inserire su Base Dati. 
        /// </summary>
        /// <description>
        /// Per leggere i parametri dalla basi dati utilizzare la funzione GetParameters 
        /// passando come argomento la chiave univoca dell'entità e la versione grafica.
        /// </description>
        public List<Parameter> Parameters {
            get { return _params; }
        }
        private string _user;
        /// <summary>
        /// Utente che ha eseguito l'operazione.
        /// Se non specificato prendi quello della connessione.
        /// </summary>
        public string ChangedUser {
            get { return _user; }
            set { _user = value; }
        }
        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="dam"></param>
        public ParametersGateway(DataAccessManager dam): base (dam) {
            _puuid = null;
            _user = null;
            _params = new List<Parameter>();
        }
        /// <summary>
        /// Inserisce i parametri relativi ad un entità.
        /// </summary>
        /// <returns>Numero di parametri inseriti</returns>
        public override int Insert() {
            int nInsert = 0;
            foreach(Parameter p in _params) {
                IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_PARAMETERS_INSERT");
                AddStoredParameter(sp, "p_UUID", _puuid);
                AddStoredParameter(sp, "p_GRAPHICVERSION", _graphicVersion);
                AddStoredParameter(sp, "p_PARAM", p.Key);
                AddStoredParameter(sp, "p_LASTCHANGEDUSER", _user);
                AddStoredParameterDate(sp, "p_LASTCHANGEDDATE", DateTime.Now);
				
                switch (p.GetParameterFamily()) {
                    case Parameter.ParameterFamily.Blob :                         
                        AddStoredParameter(sp, "p_PARAMVALUE", null);
                        AddStoredParameterBlob(sp, "p_PARAMBLOB", (string)p.Value);
                        break;
                    case Parameter.ParameterFamily.Image:
                        AddStoredParameter(sp, "p_PARAMVALUE", null);
                        AddStoredParameterImage(sp, "p_PARAMBLOB", (Image)p.Value);
                        break;
                    default:
                        AddStoredParameter(sp, "p_PARAMVALUE", Convert.ToString(p.Value));
                        AddStoredParameterBlob(sp, "p_PARAMBLOB", null);
                        break;
                }
                sp.ExecuteNonQuery();
                nInsert++;
            }

            return nInsert;
        }
        /// <summary>
        /// Cancella i parametri di una specifica entità.
        /// </summary>
        /// <returns>Numerdo di parametri cancellati.</returns>
        public override int Delete() {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_PARAMETERS_DELETE");
            AddStoredParameter(sp, "p_UUID", OracleType.Raw, 16, _puuid);
            AddStoredParameter(sp, "p_GRAPHICVERSION", _graphicVersion);
            return sp.ExecuteNonQuery();
        }
		/// <summary>
		/// Cancella singolarmente i parametri di una specifica entità.
		/// </summary>
		/// <returns>Numerdo di parametri cancellati.</returns>
		public int DeleteParameters(List<Parameter> parameters, byte[] _puuid, decimal _graphicVersion) {
			int nDelete = 0;
			foreach (Parameter p in parameters) {
				IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_PARAMETER_ONE_DELETE");
				AddStoredParameter(sp, "p_UUID", OracleType.Raw, 16, _puuid);
				AddStoredParameter(sp, "p_GRAPHICVERSION", _graphicVersion);
				AddStoredParameter(sp, "p_PARAM", p.Key);
				sp.ExecuteNonQuery();
				nDelete++;
			}
			return nDelete;
		}
        /// <summary>
        /// Restituista i parametri di una specifica Versione grafica
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="graphicVersion"></param>
        /// <returns></returns>
        public GatewayResult GetParameters(object uuid, decimal graphicVersion) {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_PARAMETERS");
            AddStoredParameter(sp, "p_UUID", (byte[])uuid);
            AddStoredParameter(sp, "p_GRAPHICVERSION", graphicVersion);
            return ExecuteCursor(sp);
        }

        /// <summary>
        /// Restituisce i parametri di un specifico treno per quella versione grafica data.
        /// </summary>
        /// <param name="idTrain"></param>
        /// <param name="graphicVersion"></param>
        /// <returns></returns>
        public GatewayResult GetTrainTimeParameters(decimal idTrain, decimal graphicVersion) {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_TRAINTIME_PARAMS");
            AddStoredParameter(sp, "p_IDTRAINTABLE", idTrain);
            AddStoredParameter(sp, "p_GRAPHICVERSION", graphicVersion);
            return ExecuteCursor(sp);
        }
        /// <summary>
        /// Restituisce i parametri di una specifica per quella specifica versione grafica data.
        /// </summary>
        /// <param name="idTable"></param>
        /// <param name="graphicVersion"></param>
        /// <returns></returns>
        public GatewayResult GetTableParameters(decimal idTable, decimal graphicVersion) {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_TABLE_PARAMS");
            AddStoredParameter(sp, "p_IDTABLE", idTable);
            AddStoredParameter(sp, "p_GRAPHICVERSION", graphicVersion);
            return ExecuteCursor(sp);
        }
        /// <summary>
        /// Si occupa di Aggiornare i parametri che gli sono stati passati dal layer superiore
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="parameters"></param>
        /// <param name="graphVersion"></param>
        /// <returns></returns>
        public int UpdateParameters(IGraphicEntity entity, List<Parameter> parameters, decimal graphVersion) {
            _puuid = null;
            _graphicVersion = -1;
            Parameters.Clear();
            try {
                _puuid = entity.PUUID;
                _graphicVersion = graphVersion;
                if (_puuid != null && parameters != null && _graphicVersion != -1) {
                    this.Delete();
                    _params = new List<Parameter>(parameters);
                    return this.Insert();
                }
            } catch (Exception) {
                throw;
            }
            return -1;
        }
		/// <summary>
		/// Si occupa di cancellare i parametri relativi ad una specifica entità
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="graphVersion"></param>
		/// <returns></returns>
		public int DeleteParameters(IGraphicEntity entity, decimal graphVersion) {
			_puuid = null;
			_graphicVersion = -1;
			try {
				_puuid = entity.PUUID;
				_graphicVersion = graphVersion;
				if (_puuid != null && _graphicVersion != -1) {
					this.Delete();
				}
			} catch (Exception) {
				throw;
			}
			return -1;
		}
    }
    /// <summary>
    /// Struttura dati per i parametri
    /// </summary>
    public class Parameter {
        public enum ParameterFamily {
            Default,
            Blob,
            Image
        }
		/// <summary>
		/// Costruttore
		/// </summary>
        public Parameter() {
            _key = string.Empty;
            _value = null;
			_family = string.Empty;
        }
		/// <summary>
		/// Costruttore
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		/// <param name="family"></param>
        public Parameter(string key, object value, string family) {
            _key = key;
            _value = value;
			_family = family;
        }
        /// <summary>
        /// Chiave del parametro.
        /// </summary>
        private string _key;
        public string Key {
            get { return _key; }
            set { _key = value; }
        }
        /// <summary>
        /// Valore del parametro
        /// </summary>
        private object _value;
        public object Value {
            get { return _value; }
            set { _value = value; }
        }
        private string _family;
        public string Family {
            get { return _family; }
            set { _family = value; }
        }
        /// <summary>
        /// In base ad un determinato parametro di output ritorna la famiglia di appartenenza.
        /// </summary>
        /// <returns></returns>
        public ParameterFamily GetParameterFamily() {
            switch (_family) {
                case "BLOB" : return ParameterFamily.Blob;
                case "IMAGE" : return ParameterFamily.Image;
            }
            return ParameterFamily.Default;
        }
    }
}
