using System.Drawing;

namespace Obrilia.Basics
{
	/// <summary>
	/// An entry held by an UndoManager that can describe itself in an undo or redo list
	/// </summary>
	public interface UndoEntryDescriptor
	{
		string TextDescription { get; }
		Image IconDescription { get; }
	}
}
