namespace Velberel.TrainTable.Model
{
    #region
    /*************************************
    * TablePosition
    * enum
    * Descrizione: specifica posizione quadri
    *                   _____
    *                  |     |
    *                  |  O  |
    *                  |     |
    *                  |_____|
    *                   _ _ _ 
    *                  |_|_|_|
    **************************************/
    #endregion
    /// <summary>
    /// Enumeratore delle posizioni delle tabelle
    /// </summary>
    public enum TablePosition
    {
        Overlap, //in sovrapposizione
        SideBySide //affiancate
    }
}
