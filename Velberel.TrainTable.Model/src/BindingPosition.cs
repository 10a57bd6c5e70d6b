namespace Velberel.TrainTable.Model
{
    public enum BindingPosition
    {
        /// <summary>
        /// Posizione a sinistra
        /// </summary>
        Left,
        /// <summary>
        /// Posizione in alto
        /// </summary>
        Top
    }
}
