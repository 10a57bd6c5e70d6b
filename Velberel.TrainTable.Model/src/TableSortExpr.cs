namespace Velberel.TrainTable.Model
{
    #region
    /*************************************
    * TableSortExpr
    * enum
    * Descrizione: Ordinamento tavoli
    **************************************/
    #endregion
    /// <summary>
    /// Enumeratore dell'ordine dei tavoli
    /// </summary>
    public enum TableSortExpr
    {
        /// <summary>
        /// Per quadro
        /// </summary>
        Number,
        /// <summary>
        /// tra il codice treno e il codice numerico
        ///  e tra la numero creato e il numero treno
        /// </summary>
        TableUserCode
    }
}
