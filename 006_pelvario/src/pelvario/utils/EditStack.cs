/*
 * Undo and redo history kept as a list with a cursor: entries before pos are history, the entry at
 * pos - 1 is the current state, and entries from pos onward can be redone. push writes at the
 * cursor and drops the redo tail. Undo scans backward for the first entry unlike the given current
 * one, so a run of equal entries is stepped over in one move. The peek and get_can methods run the
 * same scans without moving pos.
 */
using System;
using System.Collections.Generic;

namespace pelvario.utils
{
    internal class EditStack<T> {
        private readonly List<T> _log = new List<T>();
        private readonly IEqualityComparer<T> _comparer;

        public EditStack(): this(EqualityComparer<T>.Default) {

        }

        public EditStack(IEqualityComparer<T> comparer) {
            _comparer = comparer;
        }

        public int size => _log.Count;

        public int pos { get; private set; }

        public bool can_undo => pos > 0;

        public bool can_redo => pos < _log.Count;

        public void push(T value) {
            // Example: size 3 and pos 1 give remaining 1, so _log[1] is overwritten and index 2 is
            // removed, leaving size 2 and pos 2. After any push, pos equals size.
            var remaining = _log.Count - pos - 1;
            if (remaining < 0) {
                _log.Add(value);
            } else {
                _log[pos] = value;
                if (remaining > 0) {
                    _log.RemoveRange(pos + 1, remaining);
                }
            }
            pos++;
        }

        public bool push_distinct(T value) {
            if (pos == 0 || !_comparer.Equals(value, _log[pos - 1])) {
                push(value);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Can be false while can_redo is true, when every remaining entry equals current.
        /// </summary>
        public bool get_can_redo(T current) {
            return try_peek_redo(current, out var _);
        }

        public T redo() {
            if (!can_redo) {
                throw new InvalidOperationException("Already at end of stack.");
            }
            return _log[pos++];
        }

        public bool try_redo(out T result) {
            if (can_redo) {
                result = redo();
                return true;
            }
            result = default(T);
            return false;
        }

        public bool try_peek_redo(T current, out T result) {
            for (var i = pos; i < _log.Count; i++) {
                if (!_comparer.Equals(current, _log[i])) {
                    result = _log[i];
                    return true;
                }
            }
            result = default(T);
            return false;
        }

        public bool try_peek_redo(out T result) {
            if (can_redo) {
                result = _log[pos];
                return true;
            }
            result = default(T);
            return false;
        }

        public bool get_can_undo(T current) {
            return try_peek_undo(current, out var _);
        }

        /// <summary>
        /// Requires pos &gt; 0, or the list indexer throws. Returns default when no earlier entry
        /// differs from the top.
        /// </summary>
        public T undo() {
            return try_undo(_log[pos - 1], out var result)
                ? result
                : default(T);
        }

        public bool try_undo(T current, out T result) {
            for (var i = pos - 1; i >= 0; i--) {
                if (!_comparer.Equals(current, _log[i])) {
                    result = _log[i];
                    // Example: log [A, B, B], pos 3 and current B make the scan stop at A at index
                    // 0, so pos becomes 1 and redo would return B next.
                    pos = i + 1;
                    return true;
                }
            }
            result = current;
            return false;
        }

        public bool try_undo(out T result) {
            if (can_undo) {
                return try_undo(_log[pos - 1], out result);
            }
            result = default(T);
            return false;
        }

        public bool try_peek_undo(T current, out T result) {
            for (var i = pos - 1; i >= 0; i--) {
                if (!_comparer.Equals(current, _log[i])) {
                    result = _log[i];
                    return true;
                }
            }
            result = default(T);
            return false;
        }

        public void clear() {
            _log.Clear();
            pos = 0;
        }

    }
}
