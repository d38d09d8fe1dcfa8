/*
 * Turns objects into readable text by reflection: the type name, then each public property as
 * "name: value". An optional group list keeps properties that share a prefix on one line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace briribex
{
    public static class Stringizer
    {
        /// <summary>
        /// Joins the text of every item with no separator between them; null items add nothing.
        /// </summary>
        public static string all_to_string(IEnumerable<object> thi, string[] group = null)
        {
            var text = string.Empty;

            foreach (var item in thi)
            {
                text += to_string(item, group);
            }

            return text;
        }

        public static string to_string(object thi, string[] group = null)
        {
            if (thi == null) return string.Empty;

            var text = thi.GetType().Name + System.Environment.NewLine;

            int last_index = -1;

            foreach (var p in thi.GetType().GetProperties())
            {
                // The prefix is the text before the first '_', or "" when there is none, because
                // IndexOf gives -1 and Math.Max lifts it to 0.
                var group_member = p.Name.Substring(0, Math.Max(p.Name.IndexOf('_'), 0));

                if (group == null)
                {
                    text += p.Name + ": " + p.GetValue(thi) + "  " + System.Environment.NewLine;
                }
                else
                {
                    int index = Array.IndexOf(group, group_member);

                    // A property joins the current line only when its prefix is in group and
                    // matches the previous property's; with group {"bid"}, bid_px and bid_sz share
                    // a line, while last starts a new one.
                    if (index >= 0 && index == last_index)
                    {
                        text += p.Name + ": " + p.GetValue(thi) + "  ";
                    }
                    else
                    {
                        text += System.Environment.NewLine + p.Name + ": " + p.GetValue(thi) + "  ";
                    }

                    last_index = index;
                }
            }

            return text;
        }
    }
}
