namespace Velberel.TrainTable.Model
{
    #region
    /*************************************
    * PageNumberAlignment
    * enum
    * Descrizione: L: Left, R: Right, C: Center, T: Top, B: Bottom
    *                      ____
    *                     | TL |
    *                     |    |   TC ...
    *                     |____|
    *                      ____
    *                     | BL |
    *                     |    |   BC ...
    *                     |____|
    **************************************/
    #endregion
    /// <summary>
    /// Enumaratore dei posizionamenti dell'impaginazione
    /// </summary>
    public enum PageNumberAlignment
    {
        TopRight,       //testa dx
        TopCenter,      //testa centro
        TopLeft,        //testa sx
        BottomRight,    //coda dx
        BottomCenter,   //coda centro
        BottomLeft      //coda sx
    }
}
