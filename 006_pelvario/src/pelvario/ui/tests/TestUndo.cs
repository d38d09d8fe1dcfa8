/*
 * Undo actions for tests: push ignores its arguments and returns a disposable that does nothing.
 */
using System;

namespace pelvario.ui.tests
{
	class TestUndo : IUndoActions
	{
		public IDisposable push(string title, Action undo)
		{
			return Disposable.Create(() => { });
		}
	}
}
