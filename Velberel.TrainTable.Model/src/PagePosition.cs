namespace Velberel.TrainTable.Model
{
    #region
    /*************************************
    * PagePosition
    * enum
    * Descrizione: Posizione da stampare
    *                 _______
    *                |   |   |
    *                | L | R |  
    *                |   |   |
    *                |___|___|
    **************************************/
    #endregion
    /// <summary>
    /// Enumeratore delle posizioni di stampa
    /// </summary>
    public enum PagePosition
    {
        Left, 
        Right
    }
}
