/*
 * Holds how the spark menu is shown, as an immutable value that protobuf can serialize and that
 * compares equal only when both the display state and the dock side match.
 */
using briribex.api.orderman;
using briribex.spark;
using briribex.view;
using pelvario.spark;
using pelvario.ui;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace briribex.shell
{
    [ProtoBuf.ProtoContract]
    struct SparkMenuDisplaySettings : IEquatable<SparkMenuDisplaySettings>
    {
        /// <summary>
        /// The ProtoMember numbers identify each field in serialized data, so they must stay fixed
        /// for stored settings to read back.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public readonly SparkMenuDisplayState display_state;
        [ProtoBuf.ProtoMember(2)]
        public readonly Dock dock;

        public SparkMenuDisplaySettings(SparkMenuDisplayState display_state, Dock dock)
        {
            this.display_state = display_state;
            this.dock = dock;
        }

        /// <summary>
        /// A new value is built on each read: the menu is collapsed and docked left.
        /// </summary>
        public static SparkMenuDisplaySettings Default => new SparkMenuDisplaySettings(SparkMenuDisplayState.Collapsed, Dock.Left);

        public bool Equals(SparkMenuDisplaySettings other)
        {
            return this.display_state == other.display_state && this.dock == other.dock;
        }
    }
}
