namespace Velberel.TrainTable.Model
{
    /// <summary>
    /// Definisce il tipo di linea di un tratto di tratta
    /// </summary>
    public enum LocalityType
    {
        Stop,
        Intersection,
        Deviate,
        Traffic,
        Reference
    }
}
