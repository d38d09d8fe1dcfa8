/*
 * Loads a file of length-delimited ProcessedBook records and gives each book a time range. Each
 * range runs from that book's SendingTime to the next book's SendingTime, and the last one stays
 * open up to Timerange.max_timestamp. Entries keep file order. The range query stops scanning at
 * the first book that lies wholly after the query, so it depends on that order being ascending in
 * time. The align methods walk this state's books and, for each one, report the overlapping books
 * of one or two other BookState instances.
 */
using briribex.api.core;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace briribex.history
{
    class BookState
    {
        readonly List<BookEntry> _books = new List<BookEntry>();

        public BookState(string file_path)
        {
            var books = new List<ProcessedBook>();

            using (var fileStream = new FileStream(file_path, FileMode.Open))
            {
                while(fileStream.Position < fileStream.Length)
                {
                    var b2 = new ProcessedBook();
                    b2.MergeDelimitedFrom(fileStream);
                    books.Add(b2);
                }
            }

            for (int n = 0; n < books.Count(); ++n)
            {
                var current = books.ElementAt(n);
                // Adjacent entries share an endpoint: books sent at 10 s, 12 s and 15 s get the
                // ranges [10,12], [12,15] and [15,max].
                var next = n + 1 >= books.Count() ? null : books.ElementAt(n + 1);
                var timerange = new Timerange(timestamp(current), timestamp(next));
                _books.Add(new BookEntry(current, timerange));
            }
        }

        public int count() { return _books.Count;  }

        public IEnumerable<BookEntry> find_books_in_time_range(Timerange t)
        {
            var output_books = new List<BookEntry>();

            foreach(var book in _books) {

                var bookTR = book.time_range;
                // Touching endpoints count as overlap because is_before is strict. For example, a
                // query of [11,12] matches both [10,12] and [12,15]; then [15,max] gives
                // RIGHT_NOINTERSECTION and the scan returns early.
                switch (t.intersection(bookTR))
                {
                    case TimerangeIntersection.LEFT_NOINTERSECTION:
                        continue;
                    case TimerangeIntersection.RIGHT_NOINTERSECTION:
                        return output_books;
                    case TimerangeIntersection.INTERSECTION:
                        output_books.Add(book);
                        break;
                }
            }

            return output_books;
        }

        public IEnumerable<BookEntry> find_coexisting_books(BookEntry book, BookState b2_s)
        {
            return b2_s.find_books_in_time_range(book.time_range);
        }

        public IEnumerable<Tuple<BookEntry, BookEntry>> find_coexisting_books(BookEntry book, BookState b2_s, BookState b3_s)
        {
            var books2 = b2_s.find_books_in_time_range(book.time_range);
            var output_books = new List<Tuple<BookEntry, BookEntry>>();
            foreach (var b2 in books2)
            {
                // Narrows the search to the span where the reference book and b2 both hold, so
                // each b3 returned overlaps both of them.
                var tr_2_3 = Timerange.intersection(book.time_range, b2.time_range);
                var books3 = b3_s.find_books_in_time_range(tr_2_3);
                foreach (var b3 in books3)
                {
                    output_books.Add(Tuple.Create(b2, b3));
                }
            }

            return output_books;
        }

        public void align_books_2(BookState bs_2, Action<BookEntry, BookEntry> on_book)
        {
            foreach (var book in _books) {
                var books2 = find_coexisting_books(book, bs_2);
                foreach (var b2 in books2)
                {
                    on_book(book, b2);
                }
            }
        }

        public void align_books_3(BookState bs_2, BookState bs_3, Action<BookEntry, BookEntry, BookEntry> on_book)
        {
            foreach(var book in _books)
            {
                var books = find_coexisting_books(book, bs_2, bs_3);
                foreach(var b in books)
                {
                    on_book(book, b.Item1, b.Item2);
                }
            }
        }

        public static Timestamp timestamp(ProcessedBook b)
        {
            // A null book, meaning there is no record after the last one, maps to the far-future
            // timestamp and leaves the final entry's range open-ended.
            return b == null ? Timerange.max_timestamp() : b.SendingTime;
        }
    }
}
