using System;
using System.Collections.Generic;
using System.Linq;

namespace Obrilia.Basics
{
	/// <summary>
	/// This class can be used to store an unlimited or limited number of unlimited or limited object
	///		undo operations.  To use this class, create an object (with or without an integer of how
	///		many undo operations to store), then create any class to hold the states any way you like,
	///		and make that class the generic argument to this undo manager, along with any functionality
	///		needed to initialize a new element in the undo or redo lists, then simply call the AddNewObject
	///		class each time a new object is created.  The instantiated UndoManager object stores 
	///		all the information in the Current, Undo and Redo properties, so the user can check those
	///		lists (and the Peek functions return anything desired from those lists).
	/// This class as currently configured automatically drops undo operations one at a time.  It
	///		presumes (perhaps unwisely) that the user wants the most recent operations available in the
	///		undo list.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class UndoManager<T> : IUndoManagerPeek
	{

		/// <summary>
		/// Fires when the content of a relevant undo or redo action may have changed
		/// </summary>
		public event EventHandler UndoManagerChanged;

		protected void OnUndoManagerChanged(EventArgs args)
		{
			if (UndoManagerChanged != null)
			{
				UndoManagerChanged(this, args);
			}
		}



		#region Internal Data Structure

		/// <summary>
		/// Both lists keep the most recent entry at index 0; the current object is held apart from
		/// them.
		/// </summary>
		private List<T> undoList;
		private List<T> redoList;
		private int maxCapacity;
		private T currentObject = default(T);

		#endregion

		#region Constructors (Max versus no max)

		public UndoManager(int max)
		{
			if (max < 1) throw new ArgumentOutOfRangeException("You must allow at least one level of undo; " + 
				max + " is not a valid entry");
			undoList = new List<T>();
			redoList = new List<T>();
			this.maxCapacity = max;
		}

		public UndoManager()
		{
			undoList = new List<T>();
			redoList = new List<T>();
			// A capacity of 0 means there is no limit on either list.
			this.maxCapacity = 0;
		}

		#endregion

		#region Basic Counting Methods

		/// <summary>
		/// Return the number of undo operations available
		/// </summary>
		public int UndoAvailable
		{
			get
			{
				return undoList.Count;
			}
		}

		/// <summary>
		/// Return the number of redo operations available (this only changes if the user
		///		is using undo/redo)
		/// </summary>
		public int RedoAvailable
		{
			get
			{
				return redoList.Count;
			}
		}


		#endregion

		#region Retrieval and Undo/Redo Methods

		/// <summary>
		/// Return the current object
		/// </summary>
		public T Current
		{
			get
			{
				return currentObject;
			}
		}

		/// <summary>
		/// Roll back a certain number of undo operations
		/// </summary>
		/// <param name="steps"></param>
		public void Undo(int steps)
		{
				// The count is checked up front so a partial undo never happens.
				if (steps > this.UndoAvailable) throw new ArgumentOutOfRangeException("Only " + this.UndoAvailable + " undo steps available.");
				for (int i=0; i < steps; i++)
				{
					Undo();
				}
				// Raises the event once more, after each single step has raised its own.
				OnUndoManagerChanged(new EventArgs());
		}

		private void Undo()
		{
			if (UndoAvailable == 0) throw new ArgumentOutOfRangeException("No undo steps available.");
			// The current object moves onto the redo list before the newest undo entry becomes
			// current.
			addToStack(redoList, currentObject);
			currentObject = undoList[0];
			undoList.RemoveAt(0);
			OnUndoManagerChanged(new EventArgs());
		}

		/// <summary>
		/// Look at the undo operation for the desired number of steps
		/// </summary>
		/// <param name="steps"></param>
		/// <returns></returns>
		public object PeekUndo(int steps)
		{
			// steps is a zero-based index: 0 is the state one undo away.
			if (steps >= this.UndoAvailable) throw new ArgumentOutOfRangeException("Only " + this.UndoAvailable + " undo steps available.");
			return undoList[steps];
		}
		
		/// <summary>
		/// Commit the changes of a previous undo operation; this becomes undoable
		/// </summary>
		/// <param name="steps"></param>
		public void Redo(int steps)
		{
			if (steps > this.RedoAvailable) throw new ArgumentOutOfRangeException("Only " + this.RedoAvailable + " redo steps available.");
			for (int i=0; i < steps; i++)
			{
				Redo();
			}
			OnUndoManagerChanged(new EventArgs());
		}

		/// <summary>
		/// Look at the redo operation for the desired number of steps
		/// </summary>
		/// <param name="steps"></param>
		/// <returns></returns>
		public object PeekRedo(int steps)
		{
			if (steps >= this.RedoAvailable) throw new ArgumentOutOfRangeException("Only " + this.RedoAvailable + " redo steps available.");
			return redoList[steps];
		}

		private void Redo()
		{
			if (RedoAvailable == 0) throw new ArgumentOutOfRangeException("No redo steps available.");
			addToStack(undoList, currentObject);
			currentObject = redoList[0];
			redoList.RemoveAt(0);
			OnUndoManagerChanged(new EventArgs());
		}


		/// <summary>
		/// Generate a new object
		/// </summary>
		/// <param name="o"></param>
		public void AddNewObject(T o)
		{
			// A null current object, as at start or after ClearAll, is not pushed, so the first
			// object added has nothing to undo to.
			if (currentObject != null) addToStack(undoList, currentObject);
			currentObject = o;
			// Adding a new object ends any redo branch.
			redoList.Clear();
			OnUndoManagerChanged(new EventArgs());
		}

		/// <summary>
		/// Clear out all entries
		/// </summary>
		public void ClearAll()
		{
			redoList.Clear();
			undoList.Clear();
			currentObject = default(T);
			OnUndoManagerChanged(new EventArgs());
		}

		/// <summary>
		/// Utility function to add an item to the front of a list and trim the tail
		///		if need be
		/// </summary>
		/// <param name="al"></param>
		/// <param name="o"></param>
		private void addToStack(List<T> al, T o)
		{
			// Inserting at the front and trimming the tail drops the oldest entry once capacity is
			// exceeded.
			al.Insert(0, o);
			while (maxCapacity>0 && al.Count > maxCapacity) al.RemoveAt(al.Count-1);
		}

		#endregion

		public override string ToString()
		{
			string returnValue = "Undo:\r\n";
			for (int i=0; i < undoList.Count; i++)
			{
				returnValue += i + ": " + undoList[i].ToString() + "\r\n";
			}
			returnValue += "\r\n\r\nRedo:\r\n";
			for (int i=0; i < redoList.Count; i++)
			{
				returnValue += i + ": " + redoList[i].ToString() + "\r\n";
			}
			returnValue += "\r\n\r\nCurrent: " + Convert.ToString(currentObject);
			return returnValue;
		}
	}
}
