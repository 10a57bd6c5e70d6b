namespace FascicleRenderer
{
    /// <summary>
    /// Tipi di pagina editoriale: il nome in minuscolo è la sezione del template della pagina.
    /// </summary>
    public enum EditorialType
    {
        CommercialService
    }
}
