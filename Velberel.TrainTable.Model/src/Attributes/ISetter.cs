using System.Collections.Generic;
using System.Reflection;
using Velberel.Data;

namespace Velberel.TrainTable.Model.Attributes
{
    public interface ISetter
    {
        /// <summary>
        /// Assegna il valore db all'entita' nel caso l'assegnazione sia fatta
        /// per un campo con valori non binding o non xml.
        /// </summary>
        /// <param name="entity">
        /// L'oggetto a cui assegnare il valore.
        /// </param>
        /// <param name="propertyInfo">
        /// Il direttore che descrive la property interessata dall'operazione.
        /// </param>
        /// <param name="dbValue">
        /// Il valore ricevuto dal database.
        /// </param>
        /// <remarks>
        /// Questo override funziona per i parametri non xml e non binding.
        /// Se l'assegnazione e' interessata ad un parametro xml o binding usare
        /// l'altro override. In ogni caso non andra' buono.
        /// </remarks>
        void SetValue(object entity, PropertyInfo propertyInfo, object dbValue);

        /// <summary>
        /// Assegna il valore db all'entita' nel caso l'assegnazione sia fatta
        /// per un campo xml o binding
        /// </summary>
        /// <param name="entity">
        /// L'oggetto a cui assegnare il valore
        /// </param>
        /// <param name="propertyInfo">
        /// Il direttore che descrive la property interessata dell'operazione.
        /// </param>
        /// <param name="records">
        /// La lista dei record dai quali reperire il valore da assegnare
        /// </param>
        void SetValue(object entity, PropertyInfo propertyInfo, List<DataRecord> records);
    }
}
