namespace Velberel.TrainTable.Model
{
    /// <summary>
    /// Specifica l'allineamento del contenuto di una cella rispetto
    /// ai bordi della cella stessa.
    /// </summary>
    /// <remarks>
    /// Per orientation==<see cref="Orientation.Vertical"/>:
    ///     <br><see cref="Left"/>: destra della cella => sinistra del testo
    ///     <br><see cref="Right"/>: sinistra della cella => destra del testo
    /// Per orientation==<see cref="Orientation.Horizontal"/>:
    ///     <br><see cref="Left"/>: basso della cella => base del testo
    ///     <br><see cref="Right"/>: alto della cella => alto del testo
    /// </remarks>
    public enum Alignment
    {
        /// <summary>
        /// Allineamento a sinistra, destra quando testo verticale
        /// </summary>
        Left,
        /// <summary>
        /// Allineamento a destra, sinistra quando testo verticale
        /// </summary>
        Right,
        /// <summary>
        /// Allineamento in alto
        /// </summary>
        Top,
        /// <summary>
        /// Allineamento in basso
        /// </summary>
        Bottom,
        /// <summary>
        /// Allineamento al centro
        /// </summary>
        Center,
        CENTER = Center,
        LEFT = Left,
        AlignLeft = Left,
        AlignRight = Right,
        AlignTop = Top,
        AlignBottom = Bottom
    }
}
