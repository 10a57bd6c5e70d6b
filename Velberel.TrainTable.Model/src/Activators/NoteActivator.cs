/*
 * Activates a note by handing it, with the session's current fascicle, to the entity loader of the
 * resolved renderer activator.
 */
using System;

namespace Velberel.TrainTable.Model.Activators
{
	public class NoteActivator : BaseActivator
	{
		public NoteActivator(object note): base(note)
		{
		}

		public override void Activate()
		{
			Note noteObj = _entityObj as Note;
			Activator.GetEntityLoader().ActivateNote(Velberel.TrainTable.Model.Context.Session.Instance.CurrentFascicle, noteObj);
		}
	}
}
