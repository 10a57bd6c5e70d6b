using Velberel.TrainTable.Model;

namespace RendererLib.Renderers.Interfaces
{
    public interface ITrainHeaderRenderer : IGroupableRenderer
    {
        void Render(float width, float height);

        /// <summary>
        ///  calcola la larghezza dell'elemento
        /// </summary>
        /// <param name="trainTable"></param>
        /// <param name="timeWidth">Larghezza colonna dedicata all'orario</param>
        float CalculateWidth(Quadro table, TrenoQuadro trainTable, float timeWidth);
    }
}
