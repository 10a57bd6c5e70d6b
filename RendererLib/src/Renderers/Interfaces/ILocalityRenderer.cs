using Velberel.TrainTable.Model;

namespace RendererLib.Renderers.Interfaces
{
    public interface ILocalityRenderer : IGroupableRenderer
    {

        /// <summary>
        /// Renderizza la colonna delle località
        /// </summary>
        /// <param name="table">La tavola corrente.</param>
        /// <param name="kmWidth">Larghezza della colonna km.</param>
        /// <param name="localityWidth">Larghezza della colonna località.</param>
        /// <param name="reversedLocality">La tavola inversa, se presente. Utilizzata per la renderizzazione dell'indice di riga.</param>
        /// <param name="rKmWidth">Larghezza della colonna del km nella tavola inversa.</param>
        void Render(Quadro table, float kmWidth, float localityWidth, TrenoLocalita reversedLocality, float rKmWidth);
    }
}
