namespace Velberel.TrainTable.Model
{
    /// <summary>
    /// Specifica la modalita' di ampiezza delle colonne della tratta
    /// quando visualizzata durante la composizione pagina.
    /// </summary>
    public enum LocalityColumnSizeMode
    {
        /// <summary>
        /// Le colonne della tratta a cui appartiene una tabella di marcia
        /// sono allargate o ristrette in modo equi-ampie per occupare lo spazio disponibile.
        /// </summary>
        Auto,
        /// <summary>
        /// Le colonne della tratta a cui appartiene una tabella di marcia
        /// hanno la larghezza indicata dal parametro <see cref="Colonna.Ampiezza"/>
        /// se non viene specificato usano un'ampiezza di default.
        /// </summary>
        Manual,
        FIXED = Manual
    }
}
