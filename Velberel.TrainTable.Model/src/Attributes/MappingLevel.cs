namespace Velberel.TrainTable.Model.Attributes
{
    /// <summary>
    /// Specifica il livello.
    /// </summary>
    public enum MappingLevel
    {
        /// <summary>
        /// Specifica il livello di una tabella, se non diversamente specificato,
        /// il default non e' necessario specificarlo.
        /// </summary>
        Table,
        /// <summary>
        /// Specifica il livello di un parametro nel caso di campo binding
        /// </summary>
        Parameter,
    }
}
