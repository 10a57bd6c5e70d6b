namespace Velberel.TrainTable.Model
{
    /// <summary>
    /// Definisce il comportamento di una classe atta a caricare i dati di un'entita'
    /// di dominio.
    /// </summary>
    /// <remarks>
    /// Per ogni entita' astratta che può contenere un attributo ereditario occorre definire l'interfaccia
    /// che ne definisca il caricamento e l'implementazione associata.
    /// </remarks>
    public interface IEntityLoader
    {
        /// <summary>
        /// Attiva la collezione righe del fascicolo e lo rende l'attuale fascicolo attivo.
        /// </summary>
        void ActivateFascicle(Fascicolo fascicle);
        /// <summary>
        /// Attiva la collezione di linee del quadro condiviso e lo rende
        /// il quadro condiviso attivo.
        /// </summary>
        void ActivateTable(Fascicolo fascicle, Quadro table);
        /// <summary>
        /// Attiva le informazioni della nota quadro condiviso
        /// </summary>
        /// <param name="note">Nota di riferimento</param>
        /// <param name="fascicle">Fascicolo di riferimento</param>
        void ActivateNote(Fascicolo fascicle, Note note);
        /// <summary>
        /// Attiva la collezione relativamente alle tratte a cui appartiene la tabella di marcia.
        /// </summary>
        void ActivateTableLocality(Fascicolo fascicle, TrenoLocalita locality);
        /// <summary>
        /// Attiva la collezione delle linee di marcia del treno.
        /// </summary>
        void ActivateTrainTable(Fascicolo fascicle, TrenoQuadro train);
        /// <summary>
        /// Attiva la collezione delle orae del treno.
        /// </summary>
        void ActivateTrainTime(Fascicolo fascicle, Orario time);
        /// <summary>
        /// Attiva la collezione dei simboli relativi alla linea di marcia.
        /// </summary>
        void ActivateSymbol(Fascicolo fascicle, Simbolo symbol);
    }
}
