namespace Velberel.TrainTable.CD.UI.Help
{
    /// <summary>
    /// The help window of the Extra menu: the support documentation of frmHelp (the manual, how to
    /// read a board, the symbols).
    /// </summary>
    public class frmHelpExtra : frmHelp
    {
    }
}
