/*
 * Exposes a native model library to Excel as worksheet functions in the "ml" category. Each
 * model-based function gets a handle from load_model, which caches one IntPtr per key in a static
 * dictionary. It then passes that handle, plus unwrapped packet records or plain arrays, to
 * MLInterop. Setup functions build a model in stages on the same handle: booster, then
 * accumulator, then featurizer, which reads the accumulator back from the model. Each stage
 * returns current UTC ticks on success and 0 on failure. Field-name functions and
 * ml_open_parquet_view let a sheet list record layouts and load filtered packet rows to feed the
 * accumulate, featurize, infer and train calls.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq.Dynamic;
using ExcelDna.Integration;
using briribex.ml;

namespace briribex.excel
{
    public class MLWrapper
    {
        /// <summary>
        /// Class count handed to each booster created by ml_create_and_attach_booster.
        /// </summary>
        private const int _num_classes = 3;
        /// <summary>
        /// Shared for the whole process and keyed either by model file path or by the generated
        /// name from ml_create_custom_mbo_model; entries are overwritten but never removed.
        /// </summary>
        private static readonly Dictionary<string, IntPtr> _models =
            new Dictionary<string, IntPtr>();
        /// <summary>
        /// Capacity of the feature buffer in ml_featurize_with_lags, read from MLInterop when this
        /// class is initialized.
        /// </summary>
        public static int max_num_features = MLInterop.max_num_features;

        [ExcelFunction(Category = "ml")]
        public static double ml_test(double i)
        {
            return MLInterop.test_ml(i);
        }

        // ReSharper disable once InconsistentNaming
        [ExcelFunction(Category = "ml")]
        public static bool ml_is_error(object i)
        {
            // Excel-DNA passes worksheet error values such as #N/A as ExcelError, so numbers, text
            // and every other argument give false.
            if (i is ExcelError) return true;
            return false;
        }

        // ReSharper disable once InconsistentNaming
        [ExcelFunction(Category = "ml")]
        public static bool ml_is_nan(double i)
        {
            return MLInterop.ml_is_nan(i);
        }

        /// <summary>
        /// Each field-name function lists the public fields of a record type in Reflector's field
        /// order, so column labels on the sheet line up with the positions Reflector.convert uses.
        /// </summary>
        [ExcelFunction(Category = "ml")]
        public static string[] ml_mbo_packet_fields()
        {
            return Reflector<MBOPacketRecord>.get_field_names();
        }

        [ExcelFunction(Category = "ml")]
        public static string[] ml_tick_analysis_fields()
        {
            return Reflector<MLTickAnalysis>.get_field_names();
        }

        [ExcelFunction(Category = "ml")]
        public static string[] ml_tick_accuracy_fields()
        {
            return Reflector<MLAccuracy>.get_field_names();
        }

        [ExcelFunction(Category = "ml")]
        public static string[] ml_tick_winloss_fields()
        {
            return Reflector<MLWinLoss>.get_field_names();
        }

        [ExcelFunction(Category = "ml")]
        public static string[] ml_mbo_feature_fields()
        {
            return Reflector<MBOFeatureRecord>.get_field_names();
        }

        [ExcelFunction(Category = "ml")]
        public static MBOPacketRecordWrapper[] ml_open_parquet_view(string filepath, int nrows = 0, string where_expression = null, bool validate = true)
        {
           // Rows are read from the parquet file, optionally filtered and truncated, and wrapped
           // so the sheet receives MBOPacketRecordWrapper values.
           var  wm = ParquetReader<MBOPacketRecordParquet>.read_values(filepath);
           
           // The text is parsed as a Dynamic LINQ predicate over MBOPacketRecordParquet members
           // and compiled once, then called per row; a malformed expression throws here, before
           // any row is filtered.
           if (!string.IsNullOrEmpty(where_expression))
           {
               var lambda = DynamicExpression.ParseLambda(typeof(MBOPacketRecordParquet), typeof(bool), where_expression);

               var wdel = (Func<MBOPacketRecordParquet, bool>)lambda.Compile();

               wm = wm.Where(x => wdel(x));
           }

           // Take runs after the filter, so nrows counts matching rows, and before validation, so
           // rows whose condition_and_validate returns false are dropped afterwards. For example,
           // nrows 10 with 3 failing rows among the first 10 matches returns 7 rows. An nrows of 0
           // or less keeps every row.
           if (nrows > 0)
                wm = wm.Take(nrows);

            var res = wm
                .Select(x => new MBOPacketRecordWrapper(x));

            if (validate)
                res = res.Where(x => x.condition_and_validate());

            return res.ToArray();
        }

        /// <summary>
        /// Returns the cached handle for model_pb_file, calling create_mbo_model_from_file only
        /// when the key is absent, its cached handle is zero, or reload is true. The new handle,
        /// even a zero one, overwrites the cache entry. A null password is sent as an empty string.
        /// Every other function here gets its handle through this method, so a path not yet cached
        /// is created without a password on first use.
        /// </summary>
        private static IntPtr load_model(string model_pb_file, string password = null, bool reload = false)
        {
            if (!_models.TryGetValue(model_pb_file, out var result) || result == IntPtr.Zero || reload) 
                result = _models[model_pb_file] = 
                    MLInterop.create_mbo_model_from_file(model_pb_file, password ?? string.Empty);

            return result;
        }

        // ReSharper disable once InconsistentNaming
        [ExcelFunction(Category = "ml")]
        public static long ml_create_and_attach_accumulator(string model_pb_file_key, double compression, int price_target_enum, int num_lags)
        {
            // order of callback in excel:
            // 1. create_and_attach_booster
            // 2. create_and_attach_accumulator
            // 3. create_and_attach_featurizer
            var model = load_model(model_pb_file_key);

            // A zero handle means no model is available for this key; 0 is returned instead of
            // ticks so the sheet can tell failure from success.
            if (model == IntPtr.Zero) return 0;

            var accum = MLInterop.create_accumulator(compression, price_target_enum, num_lags);

            if (accum == IntPtr.Zero) return 0;
            
            // After this call the accumulator is reachable through get_accumulator(model), which
            // ml_create_and_attach_quarevia_featurizer relies on.
            MLInterop.set_accumulator(model, accum);

            // Ticks are nonzero and differ between calls, so each successful setup gives a
            // distinct result.
            return DateTime.UtcNow.Ticks;
        }

        // ReSharper disable once InconsistentNaming
        [ExcelFunction(Category = "ml")]
        public static long ml_create_and_attach_quarevia_featurizer(string model_pb_file_key, string password, bool include_mbo = false, bool include_price=false)
        {
            // order of callback in excel:
            // 1. create_and_attach_booster
            // 2. create_and_attach_accumulator
            // 3. create_and_attach_featurizer
            var model = load_model(model_pb_file_key);

            if (model == IntPtr.Zero) return 0;

            // The featurizer is built on the accumulator already attached to this model, so
            // ml_create_and_attach_accumulator must have succeeded for the same key first;
            // otherwise this returns 0.
            var accum = MLInterop.get_accumulator(model);

            if (accum == IntPtr.Zero) return 0;

            // The password goes only to the featurizer; the model itself was fetched or loaded
            // above without one.
            var feat = MLInterop.create_quarevia_featurizer(accum, password, include_mbo, include_price);

            if (feat == IntPtr.Zero) return 0;

            MLInterop.set_featurizer(model, feat);

            return DateTime.UtcNow.Ticks;
        }

        // ReSharper disable once InconsistentNaming
        [ExcelFunction(Category = "ml")]
        public static long ml_create_and_attach_booster(string model_pb_file_key)
        {
            // order of callback in excel:
            // 1. create_and_attach_booster
            // 2. create_and_attach_accumulator
            // 3. create_and_attach_featurizer
            var model = load_model(model_pb_file_key);

            if (model == IntPtr.Zero) return 0;

            var booster = MLInterop.create_booster(_num_classes);

            if (booster == IntPtr.Zero) return 0;

            MLInterop.set_booster(model, booster);

            return DateTime.UtcNow.Ticks;
        }

        // ReSharper disable once InconsistentNaming
        [ExcelFunction(Category = "ml")]
        public static string ml_create_custom_mbo_model(string security_desc, int model_type_enum, string model_name, string json_model_parameters, bool reload=false)
        {
            // The key joins the arguments and the current UTC ticks with underscores. For example,
            // "SEC", 2 and "m1" give "SEC_2_m1_<ticks>", so each call produces a new key, and the
            // returned key is what later functions take as model_pb_file_key.
            var file = security_desc + "_" + model_type_enum + "_" + model_name + "_" + DateTime.UtcNow.Ticks;

            // Because the key contains the current ticks it is normally not yet cached, so the
            // create call runs. Its handle is stored under the key, so load_model later finds it
            // without reading any file.
            if (!_models.TryGetValue(file, out var model) || model == IntPtr.Zero || reload)
                model = _models[file] = MLInterop.create_custom_mbo_model(security_desc, model_type_enum, model_name, json_model_parameters ?? string.Empty);

            return file;
        }

        // ReSharper disable once InconsistentNaming
        [ExcelFunction(Category = "ml")]
        public static long ml_load_custom_accumulator_no_params(string model_pb_file_key, string path_to_library, string factory_function_name)
        {
            // Passes null as state to the full overload, so the factory receives no state values.
            return ml_load_custom_accumulator(model_pb_file_key, path_to_library, factory_function_name, null);
        }
        
        // ReSharper disable once InconsistentNaming
        [ExcelFunction(Category = "ml")]
        public static long ml_load_custom_featurizer_no_params(string model_pb_file_key, string path_to_library, string factory_function_name)
        {
            return ml_load_custom_featurizer(model_pb_file_key, path_to_library, factory_function_name, null);
        }
        /// <summary>
        /// state is: max_num_mbo, rolling_num, divisor, round, do_top, range, range200, intrapacket_rolling,
        /// intrapacket_div, include_normalized_price, price, last_short_prediction, last_intermediate_prediction,
        /// last_long_prediction
        /// </summary>
        [ExcelFunction(Category = "ml")]
        // ReSharper disable once InconsistentNaming
        public static long ml_load_custom_accumulator(string model_pb_file_key, string path_to_library, string factory_function_name, double[] state)
        {
            // The handle from load_model is passed on without the zero check used by the
            // create_and_attach functions; the boolean from MLInterop becomes ticks on success or
            // 0 otherwise.
            if (MLInterop.load_custom_accumulator(load_model(model_pb_file_key), path_to_library, factory_function_name, state))
                return DateTime.UtcNow.Ticks;

            return 0;
        }

        /// <summary>
        /// state is: max_num_mbo, rolling_num, divisor, round, do_top, range, range200, intrapacket_rolling,
        /// intrapacket_div, include_normalized_price
        /// </summary>
        [ExcelFunction(Category = "ml")]
        // ReSharper disable once InconsistentNaming
        public static long ml_load_custom_featurizer(string model_pb_file_key, string path_to_library, string factory_function_name, double[] state)
        {
            if (MLInterop.load_custom_featurizer(load_model(model_pb_file_key), path_to_library, factory_function_name,
                state))
                return DateTime.UtcNow.Ticks;

            return 0;
        }

        [ExcelFunction(Category = "ml")]
        // ReSharper disable once InconsistentNaming
        public static long ml_load_custom_predictor(string model_pb_file_key, string path_to_library, string factory_function_name)
        {
            if (MLInterop.load_custom_predictor(load_model(model_pb_file_key), path_to_library, factory_function_name))
                return DateTime.UtcNow.Ticks;

            return 0;
        }

        [ExcelFunction(Category = "ml")]
        // ReSharper disable once InconsistentNaming
        public static long ml_load_custom_booster(string model_pb_file_key, string path_to_library, string factory_function_name)
        {
            if (MLInterop.load_custom_booster(load_model(model_pb_file_key), path_to_library, factory_function_name))
                return DateTime.UtcNow.Ticks;

            return 0;
        }

        // ReSharper disable once InconsistentNaming
        [ExcelFunction(Category = "ml")]
        public static void ml_set_hyper_params(string model_pb_file_key, string hparams)
        {
            MLInterop.set_hyper_params(load_model(model_pb_file_key), hparams);
            
        }

        [ExcelFunction(Category = "ml")]
        public static string ml_load_mbo_model_from_file(string model_pb_file, string password, bool reload = true)
        {
            // reload defaults to true here, so by default this function recreates the model from
            // file and replaces the cached handle, whereas other functions reuse what is cached.
            load_model(model_pb_file, password, reload);

            return model_pb_file;
        }

        [ExcelFunction(Category = "ml")]
        public static int ml_accumulate_in_order(string model_pb_file_key, [ExcelArgument] MBOPacketRecordWrapper[] mbo_packet_record)
        {
            var model = load_model(model_pb_file_key);
            // Each wrapper is unwrapped to its raw record so MLInterop receives plain records
            // together with their count.
            var recs = mbo_packet_record
                .Select(x => x.record)
                .ToArray();

            return MLInterop.accumulate_in_order(model, recs, recs.Length);
        }

        [ExcelFunction(Category = "ml")]
        public static MLStatsSummary ml_get_stats(string model_pb_file_key)
        {
            return MLInterop.get_stats_summary(load_model(model_pb_file_key));
        }

        // ReSharper disable once InconsistentNaming
        [ExcelFunction(Category = "ml")]
        public static object[,] ml_featurize_with_lags(string model_pb_file_key, [ExcelArgument] MBOPacketRecordWrapper[] mbo_packet_record)
        {
            var save = load_model(model_pb_file_key);

            var recs = mbo_packet_record
                .Select(x => x.record)
                .ToArray();

            var results = new List<object[]>();
            // The output buffer is sized to the library's maximum feature count, since the number
            // actually produced is only known from the return value.
            var n = MLWrapper.max_num_features;
            var feat = new double[n];

            var resn = MLInterop.featurize_with_lags(save, recs, recs.Length, feat, n);

            // A positive resn is the number of features written, and the buffer is trimmed to it:
            // 40 features written into 128 slots gives a 40-cell row. Otherwise the row is n cells
            // of #VALUE!, so the sheet shows an error row at full width.
            if (resn > 0)
            {
                Array.Resize(ref feat, resn);
                results.Add(feat.Cast<object>().ToArray());
            }
            else
                results.Add(feat.Select(x => ExcelError.ExcelErrorValue).Cast<object>().ToArray());
            // results holds exactly one row, which make_2d_array turns into the 2D range returned
            // to the sheet.
            return Utilities.make_2d_array(results);
        }

        [ExcelFunction(Category = "ml")]
        public static double ml_infer_from_features(string model_pb_file_key, [ExcelArgument] double[] features)
        {
            return MLInterop.infer_from_features(load_model(model_pb_file_key), features, features.Length);
        }

        [ExcelFunction(Category = "ml")]
        public static double ml_infer_from_packets(string model_pb_file_key, [ExcelArgument] MBOPacketRecordWrapper[] mbo_packet_record)
        {
            var model = load_model(model_pb_file_key);

            var recs = mbo_packet_record
                .Select(x => x.record)
                .ToArray();

            return
                MLInterop.infer_from_packets(model,
                    recs,
                    recs.Length);
        }

        // ReSharper disable once InconsistentNaming
        [ExcelFunction(Category = "ml")]
        public static MLTickAnalysis ml_analyze_packet_with_lags(string model_pb_file_key, [ExcelArgument] MBOPacketRecordWrapper[] mbo_packet_record)
        {
            var model = load_model(model_pb_file_key);
            var recs = mbo_packet_record
                .Select(x => x.record)
                .ToArray();

            // result starts as a default value and is filled through the ref parameter by the
            // native call.
            var result = new MLTickAnalysis();
            MLInterop.analyze_packet_with_lags(model, recs, recs.Length, ref result);
            return result;
        }

        [ExcelFunction(Category = "ml")]
        public static int ml_train_model(string model_pb_file_key, [ExcelArgument] MBOPacketRecordWrapper[] mbo_packet_record,
            [ExcelArgument]double[] targets, int repeaters = 0)
        {
            // Packets and targets are paired by index, so unequal lengths throw before any model
            // is loaded.
            if (mbo_packet_record.Length != targets.Length)
                throw new ArgumentException("targets and packets must be of the same len");

            var model = load_model(model_pb_file_key);
            var recs = mbo_packet_record
                .Select(x => x.record)
                .ToArray();

            // Both arrays are repeated as whole blocks, keeping the pairs aligned: 3 records with
            // repeaters 2 become r0 r1 r2 r0 r1 r2, and the targets become t0 t1 t2 t0 t1 t2. A
            // repeaters value of 0 or less trains on the data once.
            if (repeaters > 0)
            {
                recs =
                    Enumerable.Repeat(recs, repeaters)
                        .SelectMany(x => x)
                        .ToArray();
                targets = 
                    Enumerable.Repeat(targets, repeaters)
                        .SelectMany(x => x)
                        .ToArray();
            }
            return MLInterop.train_model(model, recs, targets, recs.Length);
        }

        [ExcelFunction(Category = "ml")]
        public static int ml_fine_tune_model(string model_pb_file_key, [ExcelArgument] MBOPacketRecordWrapper[] mbo_packet_record,
            [ExcelArgument]double[] targets)
        {
            // Uses the same index pairing as ml_train_model, without repetition.
            if (mbo_packet_record.Length != targets.Length)
                throw new ArgumentException("targets and packets must be of the same len");

            var model = load_model(model_pb_file_key);

            var recs = mbo_packet_record
                .Select(x => x.record)
                .ToArray();

            return MLInterop.fine_tune_model(model, recs, targets, recs.Length);
        }

        [ExcelFunction(Category = "ml")]
        public static int ml_get_num_features(string model_pb_file_key)
        {
            return MLInterop.get_num_features(load_model(model_pb_file_key));
        }

        [ExcelFunction(Category = "ml")]
        public static double[] ml_get_feature_importance(string model_pb_file_key, bool use_gain=true)
        {
            var ptr = load_model(model_pb_file_key);
            // The importance buffer is sized from the model's own feature count, so
            // get_feature_importance fills one slot per feature; use_gain is passed through
            // unchanged.
            var n = MLInterop.get_num_features(ptr);

            var imp = new double[n];
            MLInterop.get_feature_importance(ptr, use_gain, imp, n);

            return imp;
        }

        [ExcelFunction(Category = "ml")]
        public static MLAccuracy ml_compute_accuracy(double[] preds, double[] actual, double center, double thresh, int window)
        {
            // preds and actual are paired by index; center, thresh and window go unchanged to
            // compute_accuracy together with the shared length.
            if (preds.Length != actual.Length)
                throw new ArgumentException("preds and actual must be of the same len");

            return MLInterop.compute_accuracy(preds, actual, center, thresh, window, preds.Length);
        }

        [ExcelFunction(Category = "ml")]
        public static MLWinLoss ml_compute_win_loss(double[] preds, double[] actual, double center, double thresh, int window)
        {
            // Applies the same length rule as ml_compute_accuracy before calling
            // compute_prediction_win_loss.
            if (preds.Length != actual.Length)
                throw new ArgumentException("preds and actual must be of the same len");

            return MLInterop.compute_prediction_win_loss(preds, actual, center, thresh, window, preds.Length);
        }
    }
}
