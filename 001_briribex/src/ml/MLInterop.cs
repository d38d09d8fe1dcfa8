using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;

namespace briribex.ml
{
    /// <summary>
    /// The MBO model engine behind the ML worksheet functions, reached through handles. A model holds an accumulator
    /// (the packets seen so far, packets closer than `compression` seconds merged, and how many lags a feature row
    /// spans), a featurizer (per lag, the MBOFeatureRecord features of a packet: its values, first and second
    /// differences) and a booster (a multinomial logistic model of the classes down/flat/up of a target's sign,
    /// trained by gradient descent on standardized features). Hyper parameters (JSON): learning_rate, epochs,
    /// fine_tune_epochs, l2. A model file holds them as JSON.
    /// </summary>
    public static class MLInterop
    {
        static readonly FieldInfo[] feature_fields = typeof(MBOFeatureRecord).GetFields(BindingFlags.Public | BindingFlags.Instance);
        static readonly FieldInfo[] packet_fields = typeof(MBOPacketRecord).GetFields().Where(f => f.FieldType == typeof(double)).ToArray();
        public const int max_num_features = 49 * 10;

        class Accumulator { public double compression; public int price_target, num_lags; public List<MBOPacketRecord> packets = new List<MBOPacketRecord>(); public long count; }
        class Featurizer { public Accumulator accumulator; public bool include_mbo, include_price; }
        class Booster { public int classes; public double[,] w; public double[] mean, scale, usage; public double loss, accuracy; public long samples; }
        class Model
        {
            public Dictionary<string, double> hyper = new Dictionary<string, double>();
            public IntPtr accumulator, featurizer, booster;
            public Dictionary<string, IntPtr> custom = new Dictionary<string, IntPtr>();
            public double get(string name, double default_value) => hyper.TryGetValue(name, out var v) ? v : default_value;
        }

        static IntPtr handle(object o) => GCHandle.ToIntPtr(GCHandle.Alloc(o));
        static T get<T>(IntPtr h) where T : class => h == IntPtr.Zero ? null : GCHandle.FromIntPtr(h).Target as T;

        public static double test_ml(double i) => i;
        public static bool ml_is_nan(double i) => double.IsNaN(i);

        #region building a model

        public static IntPtr create_mbo_model_from_file(string file, string password) =>
            File.Exists(file) ? create_custom_mbo_model(file, 0, file, File.ReadAllText(file)) : IntPtr.Zero;

        public static IntPtr create_custom_mbo_model(string security_desc, int model_type_enum, string model_name, string json_model_parameters)
        {
            var model = new Model();
            model.hyper["model_type"] = model_type_enum;
            var ptr = handle(model);
            set_hyper_params(ptr, json_model_parameters);
            return ptr;
        }

        public static void set_hyper_params(IntPtr model, string hparams)
        {
            var m = get<Model>(model);
            if (m == null || string.IsNullOrWhiteSpace(hparams)) return;
            foreach (var p in JObject.Parse(hparams).Properties())
                m.hyper[p.Name] = (double)p.Value;
        }

        public static IntPtr create_accumulator(double compression, int price_target_enum, int num_lags) =>
            handle(new Accumulator { compression = compression, price_target = price_target_enum, num_lags = Math.Max(1, Math.Min(num_lags, max_num_features / 49)) });

        public static IntPtr create_quarevia_featurizer(IntPtr accumulator, string password, bool include_mbo, bool include_price) =>
            get<Accumulator>(accumulator) is Accumulator a ? handle(new Featurizer { accumulator = a, include_mbo = include_mbo, include_price = include_price }) : IntPtr.Zero;

        public static IntPtr create_booster(int num_classes) => num_classes > 1 ? handle(new Booster { classes = num_classes }) : IntPtr.Zero;

        public static void set_accumulator(IntPtr model, IntPtr accumulator) { if (get<Model>(model) is Model m) m.accumulator = accumulator; }
        public static IntPtr get_accumulator(IntPtr model) => get<Model>(model)?.accumulator ?? IntPtr.Zero;
        public static void set_featurizer(IntPtr model, IntPtr featurizer) { if (get<Model>(model) is Model m) m.featurizer = featurizer; }
        public static void set_booster(IntPtr model, IntPtr booster) { if (get<Model>(model) is Model m) m.booster = booster; }

        /// <summary>A component from a native library: the library loads and exports the factory; the model keeps the factory.</summary>
        static bool load_custom(IntPtr model, string kind, string path_to_library, string factory_function_name)
        {
            if (!(get<Model>(model) is Model m) || !NativeLibrary.TryLoad(path_to_library, out var library)
                || !NativeLibrary.TryGetExport(library, factory_function_name, out var factory)) return false;
            m.custom[kind] = factory;
            return true;
        }

        public static bool load_custom_accumulator(IntPtr model, string path_to_library, string factory_function_name, double[] state) =>
            load_custom(model, "accumulator", path_to_library, factory_function_name);
        public static bool load_custom_featurizer(IntPtr model, string path_to_library, string factory_function_name, double[] state) =>
            load_custom(model, "featurizer", path_to_library, factory_function_name);
        public static bool load_custom_predictor(IntPtr model, string path_to_library, string factory_function_name) =>
            load_custom(model, "predictor", path_to_library, factory_function_name);
        public static bool load_custom_booster(IntPtr model, string path_to_library, string factory_function_name) =>
            load_custom(model, "booster", path_to_library, factory_function_name);

        #endregion

        #region packets and features

        public static bool validate_packet(ref MBOPacketRecord p)
        {
            object boxed = p;
            return p.transact_time > 0 && packet_fields.All(f => double.IsFinite((double)f.GetValue(boxed)))
                && p.bs0q >= 0 && p.as0q >= 0 && (p.bid_price <= 0 || p.ask_price <= 0 || p.bid_price < p.ask_price);
        }

        /// <summary>Sizes and counts that are not a number or negative become 0, the aggressor side its sign; then validate.</summary>
        public static bool condition_and_validate_packet(ref MBOPacketRecord p)
        {
            object boxed = p;
            foreach (var f in packet_fields.Where(f => f.Name != "bid_price" && f.Name != "ask_price" && f.Name != "ltpx" && f.Name != "ltas"))
                if (!((double)f.GetValue(boxed) >= 0)) f.SetValue(boxed, 0.0);
            p = (MBOPacketRecord)boxed;
            p.ltas = double.IsNaN(p.ltas) ? 0 : Math.Sign(p.ltas);
            return validate_packet(ref p);
        }

        public static int accumulate_in_order(IntPtr model, MBOPacketRecord[] packets, int n)
        {
            if (!(get<Accumulator>(get<Model>(model)?.accumulator ?? IntPtr.Zero) is Accumulator a)) return 0;
            foreach (var p in packets.Take(n))
            {
                var last = a.packets.Count - 1;
                if (last >= 0 && a.compression > 0 && p.transact_time - a.packets[last].transact_time < a.compression * 1e9)
                {
                    var merged = p;
                    merged.ltsq += a.packets[last].ltsq;
                    merged.ltnoq += a.packets[last].ltnoq;
                    merged.nbr += a.packets[last].nbr;
                    a.packets[last] = merged;
                }
                else a.packets.Add(p);
                a.count++;
                if (a.packets.Count > a.num_lags + 2) a.packets.RemoveAt(0);
            }
            return (int)a.count;
        }

        static Dictionary<string, double> base_values(MBOPacketRecord p, Featurizer f, long origin)
        {
            var v = packet_fields.ToDictionary(x => x.Name, x => (double)x.GetValue(p));
            var size = p.bs0q + p.as0q;
            v["td"] = (p.transact_time - origin) / 1e9;
            v["vw"] = f?.include_price == false ? 0 : size > 0 ? (p.bid_price * p.as0q + p.ask_price * p.bs0q) / size : (p.bid_price + p.ask_price) / 2;
            v["ltbr"] = p.bs0q > 0 ? p.ltsq / p.bs0q : 0;
            v["ltar"] = p.as0q > 0 ? p.ltsq / p.as0q : 0;
            if (f?.include_mbo == false)
                foreach (var k in new[] { "mbc0", "mac0", "mbm0", "mam0", "mba0", "maa0" }) v[k] = 0;
            return v;
        }

        /// <summary>The accumulated packets followed by the given ones, with the base values of each.</summary>
        static (Dictionary<string, double>[] values, int first) sequence(Model m, MBOPacketRecord[] packets, int n)
        {
            var held = get<Accumulator>(m.accumulator)?.packets ?? new List<MBOPacketRecord>();
            var f = get<Featurizer>(m.featurizer);
            var all = held.Concat(packets.Take(n)).ToList();
            return (all.Select(p => base_values(p, f, all[0].transact_time)).ToArray(), held.Count);
        }

        static int lags(Model m) => get<Accumulator>(m.accumulator)?.num_lags ?? 1;

        /// <summary>Features of packet i: per lag, MBOFeatureRecord's fields (a name d_x is x's first difference, dd_x its second).</summary>
        static double[] features(Dictionary<string, double>[] values, int i, int lags)
        {
            var row = new List<double>();
            for (int lag = 0; lag < lags; lag++)
            {
                Dictionary<string, double> at(int j) => values[Math.Max(j, 0)];
                var (x0, x1, x2) = (at(i - lag), at(i - lag - 1), at(i - lag - 2));
                foreach (var name in feature_fields.Select(x => x.Name))
                    row.Add(name.StartsWith("dd_") ? x0[name.Substring(3)] - 2 * x1[name.Substring(3)] + x2[name.Substring(3)]
                        : name.StartsWith("d_") ? x0[name.Substring(2)] - x1[name.Substring(2)] : x0[name]);
            }
            return row.ToArray();
        }

        public static int featurize_with_lags(IntPtr model, MBOPacketRecord[] packets, int n, double[] features_out, int max_features)
        {
            if (!(get<Model>(model) is Model m) || n <= 0) return 0;
            var (values, _) = sequence(m, packets, n);
            var row = features(values, values.Length - 1, lags(m));
            var count = Math.Min(row.Length, Math.Min(max_features, features_out.Length));
            Array.Copy(row, features_out, count);
            return count;
        }

        #endregion

        #region the booster

        static double[] probabilities(Booster b, double[] x)
        {
            var z = new double[b.classes];
            for (int c = 0; c < b.classes; c++)
            {
                z[c] = b.w[c, x.Length];
                for (int j = 0; j < x.Length; j++) z[c] += b.w[c, j] * (x[j] - b.mean[j]) / b.scale[j];
            }
            var max = z.Max();
            var e = z.Select(v => Math.Exp(v - max)).ToArray();
            return e.Select(v => v / e.Sum()).ToArray();
        }

        /// <summary>The expected class value, the classes spread evenly from -1 (down) to 1 (up).</summary>
        static double expectation(double[] p) => p.Select((v, c) => v * (2.0 * c / (p.Length - 1) - 1)).Sum();

        static bool trained(Booster b, int width) => b?.w != null && b.w.GetLength(1) == width + 1;

        static int fit(IntPtr model, MBOPacketRecord[] packets, double[] targets, int n, string epochs_name, double default_epochs)
        {
            if (!(get<Model>(model) is Model m) || !(get<Booster>(m.booster) is Booster b) || n <= 0) return 0;
            var (values, first) = sequence(m, packets, n);
            var x = Enumerable.Range(first, n).Select(i => features(values, i, lags(m))).ToArray();
            var y = targets.Take(n).Select(t => t < 0 ? 0 : t > 0 ? b.classes - 1 : b.classes / 2).ToArray();
            int width = x[0].Length;
            if (!trained(b, width))
            {
                b.w = new double[b.classes, width + 1];
                b.mean = Enumerable.Range(0, width).Select(j => x.Average(r => r[j])).ToArray();
                b.scale = Enumerable.Range(0, width).Select(j => Math.Sqrt(x.Average(r => (r[j] - b.mean[j]) * (r[j] - b.mean[j]))) is double s && s > 0 ? s : 1).ToArray();
                b.usage = new double[width];
            }
            double rate = m.get("learning_rate", 0.05), l2 = m.get("l2", 1e-4);
            for (int epoch = 0; epoch < (int)m.get(epochs_name, default_epochs); epoch++)
                for (int i = 0; i < n; i++)
                {
                    var p = probabilities(b, x[i]);
                    for (int c = 0; c < b.classes; c++)
                    {
                        var g = p[c] - (y[i] == c ? 1 : 0);
                        for (int j = 0; j < width; j++) b.w[c, j] -= rate * (g * (x[i][j] - b.mean[j]) / b.scale[j] + l2 * b.w[c, j]);
                        b.w[c, width] -= rate * g;
                    }
                }
            var probs = x.Select(r => probabilities(b, r)).ToArray();
            b.loss = -Enumerable.Range(0, n).Average(i => Math.Log(Math.Max(probs[i][y[i]], 1e-300)));
            b.accuracy = Enumerable.Range(0, n).Average(i => Array.IndexOf(probs[i], probs[i].Max()) == y[i] ? 1.0 : 0.0);
            for (int j = 0; j < width; j++) b.usage[j] += x.Count(r => r[j] != 0);
            b.samples += n;
            return n;
        }

        public static int train_model(IntPtr model, MBOPacketRecord[] packets, double[] targets, int n) => fit(model, packets, targets, n, "epochs", 20);

        /// <summary>More passes over new packets from the weights the model has (a model not yet trained starts from zero).</summary>
        public static int fine_tune_model(IntPtr model, MBOPacketRecord[] packets, double[] targets, int n) => fit(model, packets, targets, n, "fine_tune_epochs", 5);

        public static int get_num_features(IntPtr model)
        {
            var m = get<Model>(model);
            var b = get<Booster>(m?.booster ?? IntPtr.Zero);
            return b?.w != null ? b.w.GetLength(1) - 1 : m == null ? 0 : feature_fields.Length * lags(m);
        }

        /// <summary>Gain: the weights' sizes over the classes (features standardized); otherwise the share of training samples where the feature was not 0.</summary>
        public static void get_feature_importance(IntPtr model, bool use_gain, double[] importance, int n)
        {
            var b = get<Booster>(get<Model>(model)?.booster ?? IntPtr.Zero);
            if (b?.w == null) return;
            for (int j = 0; j < Math.Min(n, b.w.GetLength(1) - 1); j++)
                importance[j] = use_gain ? Enumerable.Range(0, b.classes).Sum(c => Math.Abs(b.w[c, j])) : b.usage[j] / b.samples;
        }

        public static double infer_from_features(IntPtr model, double[] features, int n)
        {
            var b = get<Booster>(get<Model>(model)?.booster ?? IntPtr.Zero);
            return trained(b, n) ? expectation(probabilities(b, features.Take(n).ToArray())) : double.NaN;
        }

        public static double infer_from_packets(IntPtr model, MBOPacketRecord[] packets, int n)
        {
            var row = new double[max_num_features];
            var count = featurize_with_lags(model, packets, n, row, row.Length);
            return infer_from_features(model, row, count);
        }

        public static void analyze_packet_with_lags(IntPtr model, MBOPacketRecord[] packets, int n, ref MLTickAnalysis result)
        {
            if (n <= 0) return;
            var p = packets[n - 1];
            result.mid = (p.bid_price + p.ask_price) / 2;
            result.spread = p.ask_price - p.bid_price;
            result.imbalance = p.bs0q + p.as0q > 0 ? (p.bs0q - p.as0q) / (p.bs0q + p.as0q) : 0;
            var row = new double[max_num_features];
            var count = featurize_with_lags(model, packets, n, row, row.Length);
            var b = get<Booster>(get<Model>(model)?.booster ?? IntPtr.Zero);
            var probs = trained(b, count) ? probabilities(b, row.Take(count).ToArray()) : null;
            result.p_down = probs?[0] ?? double.NaN;
            result.p_up = probs?[probs.Length - 1] ?? double.NaN;
            result.p_flat = probs == null ? double.NaN : 1 - result.p_down - result.p_up;
            result.prediction = probs == null ? double.NaN : expectation(probs);
        }

        public static MLStatsSummary get_stats_summary(IntPtr model)
        {
            var m = get<Model>(model);
            var b = get<Booster>(m?.booster ?? IntPtr.Zero);
            return new MLStatsSummary
            {
                packets_accumulated = get<Accumulator>(m?.accumulator ?? IntPtr.Zero)?.count ?? 0,
                samples_trained = b?.samples ?? 0,
                num_features = get_num_features(model),
                num_classes = b?.classes ?? 0,
                training_loss = b?.w != null ? b.loss : double.NaN,
                training_accuracy = b?.w != null ? b.accuracy : double.NaN,
            };
        }

        #endregion

        #region scoring predictions

        static IEnumerable<(int predicted, int actual, double move)> calls(double[] preds, double[] actual, double center, double thresh, int window, int n)
        {
            int direction(double v) => v - center > thresh ? 1 : v - center < -thresh ? -1 : 0;
            return Enumerable.Range(window > 0 ? Math.Max(0, n - window) : 0, window > 0 ? Math.Min(n, window) : n)
                .Select(i => (direction(preds[i]), direction(actual[i]), actual[i] - center));
        }

        /// <summary>Over the last `window` pairs (all when window is 0 or less).</summary>
        public static MLAccuracy compute_accuracy(double[] preds, double[] actual, double center, double thresh, int window, int n)
        {
            var all = calls(preds, actual, center, thresh, window, n).ToList();
            var r = new MLAccuracy { samples = all.Count, calls = all.Count(c => c.predicted != 0), hits = all.Count(c => c.predicted != 0 && c.predicted == c.actual) };
            r.flat_hits = all.Count(c => c.predicted == 0 && c.actual == 0);
            r.accuracy = r.calls > 0 ? (double)r.hits / r.calls : double.NaN;
            return r;
        }

        public static MLWinLoss compute_prediction_win_loss(double[] preds, double[] actual, double center, double thresh, int window, int n)
        {
            var made = calls(preds, actual, center, thresh, window, n).Where(c => c.predicted != 0).ToList();
            var r = new MLWinLoss { calls = made.Count, wins = made.Count(c => c.predicted * c.move > 0), losses = made.Count(c => c.predicted * c.move < 0) };
            r.gain = made.Sum(c => c.predicted * c.move);
            r.win_rate = r.wins + r.losses > 0 ? (double)r.wins / (r.wins + r.losses) : double.NaN;
            return r;
        }

        #endregion
    }
}
