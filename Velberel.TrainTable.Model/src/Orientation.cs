namespace Velberel.TrainTable.Model
{
    /// <summary>
    /// Specifica l'orientamento di una tabella di marcia.
    /// Ogni tabella di marcia o ogni raggruppamento binario possiede un proprio orientamento.
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// Orientazione verticale del testo, per le tabelle di marcia identifica l'andamento
        /// delle colonne dall'alto verso il basso; per linee e punti di intersezione detrmina
        /// uno sviluppo della tratta da sinistra verso destra.
        /// Quando selezionata tutte le tabelle di marcia hanno uno sviluppo dall'alto verso il basso,
        /// le linee delle tratte sono sviluppate da sinistra verso destra
        /// mentre i testi sono giustificati verticalmente.
        /// </summary>
        Vertical,
        /// <summary>
        /// Orientazione orizzontale del testo, per le tabelle di marcia identifica l'andamento
        /// delle colonne da sinistra verso destra; per linee e punti di intersezione detrmina
        /// uno sviluppo della tratta dall'alto verso il basso.
        /// Quando selezionata tutte le tabelle di marcia hanno uno sviluppo da sinistra verso destra,
        /// le linee delle tratte sono sviluppate dall'alto verso il basso
        /// mentre i testi sono giustificati orizzontalmente.
        /// </summary>
        Horizontal
    }
}
