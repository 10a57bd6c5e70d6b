namespace Velberel.TrainTable.Model.Activators
{
	/// <summary>
    /// Classe che dichiara le attivazioni dell'entita' Renderer
	/// </summary>
    public interface IRendererActivator
	{
        Velberel.TrainTable.Model.IEntityLoader GetEntityLoader();
    }
}
