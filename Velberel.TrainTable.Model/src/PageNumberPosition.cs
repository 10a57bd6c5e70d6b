namespace Velberel.TrainTable.Model
{
    #region
    /*************************************
    * PageNumberPosition
    * enum
    * Descrizione:   L: Left, R: Right, C: Center, 
    *                  ____
    *                 |    |
    *              L  |    |  R  C
    *                 |____|
    **************************************/
    #endregion
    /// <summary>
    /// Enumeratore del paria
    /// </summary>
    public enum PageNumberPosition
    {
        Left,
        Right,
        Center
    }
}
