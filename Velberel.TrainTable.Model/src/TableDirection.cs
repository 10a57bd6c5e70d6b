namespace Velberel.TrainTable.Model
{
    #region
    /*************************************
    * TableDirection
    * enum
    * Descrizione: Indica la direzione da selezionare come riferimento nell'impaginazione dei grafici
    **************************************/
    #endregion
    /// <summary>
    /// Enumeratore delle direzione della tratta
    /// </summary>
    public enum TableDirection
    {
        /// <summary>
        /// Andata
        /// </summary>
        Going,
        /// <summary>
        /// Ritorno
        /// </summary>
        Return,
        Down = Going,
        Up = Return
    }
}
