/*
 * Restyles each table after the base loader activates it: a grey title bar, alternating light grey
 * and white rows, and white title and number text.
 */
using Velberel.TrainTable.Model;
using FascicleRenderer;
using FascicleRenderer.Activators;
using Velberel.Utils;
using Velberel.TrainTable.Model.Activators;
using System.Drawing;

namespace TalteVio.Activators
{
	/// <summary>
	/// EntityLoader
	/// </summary>
	public class JalteTixEntityLoader : EntityLoader
	{
        public override void ActivateTable(Fascicolo fascicle, Quadro table)
        {
            // Runs first so the colours assigned below take precedence over any the base sets.
            base.ActivateTable(fascicle, table);
            table.TitleBgColor = Color.FromArgb(unchecked((int)0xff808080));
            table.OddRowColor = Color.FromArgb(unchecked((int)0xffdbdbdb));
            table.EvenRowColor = Color.FromArgb(unchecked((int)0xffffffff));
            table.NumberColor = Color.White;
            table.TitleColor= Color.White;
        }
	}
}
