/*
 * Checks UndoManager limits: capacity drops the oldest entries, a new object after an undo ends
 * redo, and steps beyond what is held are refused without moving Current.
 */
using System;
using Obrilia.Basics;
using Xunit;

namespace Obrilia.Tests
{
    public class UndoManagerTests
    {
        [Fact]
        public void NewObjectEndsRedoAndCapacityDropsOldest()
        {
            var undo = new UndoManager<string>(2);
            foreach (var s in new[] { "a", "b", "c", "d" }) undo.AddNewObject(s);
            Assert.Equal(2, undo.UndoAvailable);
            // With capacity 2 after four adds, d is current and c and b are behind it; PeekUndo(1)
            // reaches b.
            Assert.Equal("b", undo.PeekUndo(1));
            undo.Undo(1);
            undo.AddNewObject("e");
            Assert.Equal(0, undo.RedoAvailable);
            // Undoing to c and adding e leaves c as the nearest undo step.
            Assert.Equal("c", undo.PeekUndo(0));
        }

        [Fact]
        public void StepsBeyondWhatIsHeldAreRefusedWhole()
        {
            var undo = new UndoManager<string>();
            undo.AddNewObject("a");
            undo.AddNewObject("b");
            // Only one step is held behind b, so two are refused and Current stays b.
            Assert.Throws<ArgumentOutOfRangeException>(() => undo.Undo(2));
            Assert.Equal("b", undo.Current);
            Assert.Throws<ArgumentOutOfRangeException>(() => undo.Redo(1));
            Assert.Throws<ArgumentOutOfRangeException>(() => new UndoManager<string>(0));
        }
    }
}
