namespace Velberel.TrainTable.Model
{
    /// <summary>
    /// Enumerazione indicante i tipi di report professionali
    /// </summary>
    public enum RPType
    {
        Standard,
        Couchette,
        BringOnCars,
        GuaranteedTrains,
        InfoTrain,
        Links,
        RegionalTrains,
        TrainTimeChange
    }
}
