/*
 * Protobuf-net message describing the running process and its host: names, directory, platform,
 * build and version strings, config host, address and port, display DPI, core count, a few flags,
 * and the command-line arguments. Many string fields and unittest_environment are marked required,
 * so protobuf-net writes them even when they hold the type default. The other fields follow the
 * nullable-backing pattern, where an unset value reads as its default and is not written. Because
 * this class is named System inside briribex.config, code in that namespace that writes
 * System.something resolves to this class first and needs global::System to reach the framework.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace briribex.config
{
    [ProtoContract()]
    public class System : IExtensible
    {
        private IExtension __pbn__extensionData;
        private string __pbn__version;
        private bool? __pbn__is_remote_app;
        private int? __pbn__dpi;
        private double? __pbn__dpi_ratio;
        private int? __pbn__num_cores;
        private int? __pbn__config_port;
        private bool? __pbn__enable_sigterm_handler;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true)]
        public string host_name { get; set; }

        [ProtoMember(3, IsRequired = true)]
        public string process_name { get; set; }

        [ProtoMember(4, IsRequired = true)]
        public string directory { get; set; }

        [ProtoMember(5, IsRequired = true)]
        public string platform { get; set; }

        [ProtoMember(6, IsRequired = true)]
        public string qualifier { get; set; }

        /// <summary>
        /// A required bool, so false is written explicitly rather than omitted.
        /// </summary>
        [ProtoMember(7, IsRequired = true)]
        public bool unittest_environment { get; set; }

        /// <summary>
        /// Getter-only list that starts empty. Repeated field 10 appends each argument in order,
        /// and an empty list writes nothing.
        /// </summary>
        [ProtoMember(10)]
        public List<string> cmd_args { get; } = new List<string>();

        [ProtoMember(8, IsRequired = true)]
        public string data_path { get; set; }

        [ProtoMember(9)]
        [DefaultValue("private")]
        public string version
        {
            // An unset version reads as "private" and is omitted when written.
            get => __pbn__version ?? "private";
            set => __pbn__version = value;
        }
        public bool ShouldSerializeversion() => __pbn__version != null;
        public void Resetversion() => __pbn__version = null;

        [ProtoMember(14, IsRequired = true)]
        public string build_type { get; set; }

        [ProtoMember(15, IsRequired = true)]
        public string config_host { get; set; }

        [ProtoMember(16, IsRequired = true)]
        public string config_ip { get; set; }


        [ProtoMember(17)]
        [DefaultValue(typeof(bool), "false")]
        public bool is_remote_app
        {
            get => __pbn__is_remote_app ?? default(bool);
            set => __pbn__is_remote_app = value;
        }
        public bool ShouldSerializeis_remote_app() => __pbn__is_remote_app != null;
        public void Resetis_remote_app() => __pbn__is_remote_app = null;

        [ProtoMember(18, IsRequired = true)]
        public string os_user { get; set; }

        [ProtoMember(19)]
        [DefaultValue(typeof(int), "96")]
        public int dpi
        {
            // Unset, dpi reads as 96 and dpi_ratio as 1.0; the two are stored and serialized
            // independently.
            get => __pbn__dpi ?? 96;
            set => __pbn__dpi = value;
        }
        public bool ShouldSerializedpi() => __pbn__dpi != null;
        public void Resetdpi() => __pbn__dpi = null;

        [ProtoMember(20)]
        [DefaultValue(typeof(double), "1.0")]
        public double dpi_ratio
        {
            get => __pbn__dpi_ratio ?? 1.0;
            set => __pbn__dpi_ratio = value;
        }
        public bool ShouldSerializedpi_ratio() => __pbn__dpi_ratio != null;
        public void Resetdpi_ratio() => __pbn__dpi_ratio = null;

        [ProtoMember(21)]
        public int num_cores
        {
            // There is no DefaultValue attribute. Unset reads as 0, which can be told from an
            // explicit 0 only through ShouldSerializenum_cores.
            get => __pbn__num_cores ?? default(int);
            set => __pbn__num_cores = value;
        }
        public bool ShouldSerializenum_cores() => __pbn__num_cores != null;
        public void Resetnum_cores() => __pbn__num_cores = null;

        [ProtoMember(22)]
        [DefaultValue(80)]
        public int config_port
        {
            // Unset reads as 80. config_port is a signed int, so the setter accepts negative
            // values.
            get => __pbn__config_port ?? 80;
            set => __pbn__config_port = value;
        }
        public bool ShouldSerializeconfig_port() => __pbn__config_port != null;
        public void Resetconfig_port() => __pbn__config_port = null;

        [ProtoMember(23)]
        [DefaultValue(typeof(bool), "false")]
        public bool enable_sigterm_handler
        {
            get => __pbn__enable_sigterm_handler ?? default(bool);
            set => __pbn__enable_sigterm_handler = value;
        }
        public bool ShouldSerializeenable_sigterm_handler() => __pbn__enable_sigterm_handler != null;
        public void Resetenable_sigterm_handler() => __pbn__enable_sigterm_handler = null;
    }
}
