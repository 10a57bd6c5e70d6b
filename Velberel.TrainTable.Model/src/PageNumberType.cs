namespace Velberel.TrainTable.Model
{
    #region
    /*************************************
    * PageNumberType
    * enum
    * Descrizione: typo di impaginazione
    *                      ____
    *                     |    |
    *                     |  XX|
    *                     |____|
    **************************************/
    #endregion

    /// <summary>
    /// Enumeratore delle selezioni di impaginazione
    /// </summary>
    public enum PageNumberType
    {
        Roman,   //Romana esempio "XII,XVIII,II"
        Arabic,  //Araba "12,18,2"
        Number = Arabic
    }
}
