namespace Velberel.TrainTable.Model
{
    /// <summary>
    /// Specifica il tipo di allineamento del testo
    /// </summary>
    public enum TextAlign
    {
        Left,
        Right,
        Center,
        Justify,
        Auto,
        Distribute,
        MySpaces
    }
}
