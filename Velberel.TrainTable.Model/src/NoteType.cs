namespace Velberel.TrainTable.Model
{
    /// <summary>
    /// Enumera i possibili tipi di note applicabili
    /// </summary>
    public enum NoteType
    {
        NoteTable,
        NoteTrain,
        NoteTime,
        None,
        Markup,
        Inizio_Colonna,
        Table = NoteTable,
        Train = NoteTrain,
        TrainTime = NoteTime
    }
}
