/*
 * Keeps a newest-first list of undo actions, exported to MEF as IUndoActions. push wraps an action
 * in an UndoItem whose Execute command runs it and whose disposal removes it, so a caller can
 * withdraw an entry by disposing what push returned.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using briribex;


namespace pelvario.ui
{
    [Export(typeof(IUndoActions))]
    public class UndoModel : IUndoActions
    {
        public ObservableCollection<UndoItem> Items { get { return _undo; } }

        private ObservableCollection<UndoItem> _undo = new ObservableCollection<UndoItem>();

        public IDisposable push(string title, Action undo)
        {
            // A null action records nothing and yields a do-nothing handle.
            if (undo == null)
                return Disposable.Create(() => { });

            var item = new UndoItem(this, title, undo);
            // Inserting at 0 keeps newest first; once the count passes 10 the oldest is dropped,
            // so at most 10 remain, and later disposing a dropped item does nothing because
            // Dispose checks membership.
            _undo.Insert(0, item);

            // Trim
            if (_undo.Count > 10)
                _undo.Remove(_undo.Last());

            return item;
        }

        public class UndoItem : IDisposable
        {
            private UndoModel _owner;
            private Action _undo;

            internal UndoItem(UndoModel owner, string name, Action undo)
            {
                _owner = owner;
                _undo = undo;
                Name = name;
            }

            public ICommand Execute
            {
                get
                {
                    // Each read builds a new command; running it removes the item even when the
                    // action throws, and the error is logged and rethrown.
                    return new DelegateCommand(arg =>
                    {
                        try
                        {
                            _undo();
                        }
                        catch (Exception e)
                        {
                            Log.Ui.Error("Failed to undo : {0} - {1}".fmt(Name, e.ToString()));
                            throw;
                        }
                        finally
                        {
                            // Always pull it off the undo list
                            Dispose();
                        }
                    });
                }
            }

            public string Name { get; private set; }

            public void Dispose()
            {
                if (_owner._undo.Contains(this))
                    _owner._undo.Remove(this);
            }
        }
    }
}
