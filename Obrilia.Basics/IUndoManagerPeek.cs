namespace Obrilia.Basics
{
	/// <summary>
	/// The view of an UndoManager that does not depend on its generic type, for showing the undo and
	///		redo lists
	/// </summary>
	public interface IUndoManagerPeek
	{
		int UndoAvailable { get; }
		int RedoAvailable { get; }
		object PeekUndo(int steps);
		object PeekRedo(int steps);
	}
}
