using briribex.api.core;
using ExcelDna.IntelliSense;
using ExcelDna.Integration;
using ExcelDna.Logging;
using ExcelDna.Registration;
using System;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;


namespace briribex.excel
{
    // to disconnect underlying context
    [ComVisible(true)]
    public class ContextTeardown : ExcelComAddIn
    {
        ServiceContext _context;
        public ContextTeardown(ServiceContext context)
        {
            _context = context;
        }
        /// <summary>
        /// Runs before Excel's Application object is torn down. _context is then cleared, so this
        /// instance must not be used after shutdown begins.
        /// </summary>
        public override void OnBeginShutdown(ref System.Array custom)
        {
            // Be sure the Service Context gets released on
            // OnBeginShutdown, before the Application object
            // is destroyed.
            _context.Dispose();
            _context = null;
        }
    }


    [ComVisible(true)]
    public class ExcelAddin : IExcelAddIn
    {
        public void AutoClose()
        {
            IntelliSenseServer.Uninstall();
        }

        public void AutoOpen()
        {
            // create a trace listener, just for fun!
            // need to listen to exceptions + warnings, just
            // in case the registration did not work.
            Trace.Listeners.Add(new LogDisplayTraceListener("spark"));

            IntelliSenseServer.Install();

            // Unhandled exceptions in functions show up in the cell as the exception text instead
            // of a bare error value.
            ExcelIntegration.RegisterUnhandledExceptionHandler(ex => ex.ToString());


            // extra "functions" loaded here
            load_assemblies();

            var config = parameter_conversion_config();

            // The map-array step must come before parameter conversions, and params handling comes
            // last, because each step rewrites the registrations the next one sees.
            ExcelRegistration
                .GetExcelFunctions()
                .ProcessMapArrayFunctions(config)
                .ProcessParameterConversions(config)
                .ProcessAsyncRegistrations(false)                    // processing asynchronous functions
                .ProcessParamsRegistrations()
                .RegisterFunctions();

            ExcelRegistration.RegisterCommands(
                ExcelRegistration.GetExcelCommands());

            // Load the Service Context and hook up clean-up
            // Ideally this should be done before the Ribbon is loaded and
            // any functions are called.
            // Otherwise any UDFs that depend on the Service Context will
            // cause a CreateInstance call on a different thread.
            // That's a bad thing, COM-wise.
            try
            {
                ExcelComAddInHelper.LoadComAddIn(
                           new ContextTeardown(
                               APIDispatch.service_context.Value));
            }
            catch (ApplicationException )
            {

            }

        }


        /// <summary>
        /// These conversions let functions take and return MBOPacketRecordWrapper values (one row
        /// per record, or a 2D range for arrays), enums as strings, nullable and optional
        /// arguments, and ML result types flattened into object arrays by Reflector.
        /// </summary>
        static ParameterConversionConfiguration parameter_conversion_config()
        {
            var base_config = new ParameterConversionConfiguration()
                .AddNullableConversion()
                    .AddParameterConversion(ParameterConversions.GetOptionalConversion())
                    .AddReturnConversion((Enum value) => value.ToString())
                .AddParameterConversion(ParameterConversions.GetEnumStringConversion())
                .AddReturnConversion((string[] inputs) => inputs.Select(x => (object)x).ToArray())

                .AddParameterConversion((object[] value) => value)                  // to make things explicit
                .AddParameterConversion((object[,] value) => value)                 // to make things explicit
                .AddParameterConversion((MBOPacketRecordWrapper value) => value.to_object_array())
                .AddParameterConversion((object[] value) => new MBOPacketRecordWrapper(value))
                .AddParameterConversion((MBOPacketRecordWrapper[] value) => Utilities.make_2d_array(value.Select(x => x.to_object_array())))
                .AddParameterConversion((object[,] value) => value.twoD_array_to_list()
                                                    .Select(x => new MBOPacketRecordWrapper(x)).ToArray())
                .AddReturnConversion((MBOPacketRecordWrapper value) => value.to_object_array())
                .AddReturnConversion((briribex.ml.MLTickAnalysis value) => Reflector<briribex.ml.MLTickAnalysis>.convert(value))
                .AddReturnConversion((briribex.ml.MLStatsSummary value) => Reflector<briribex.ml.MLStatsSummary>.convert(value))
                .AddReturnConversion((briribex.ml.MLAccuracy value) => Reflector<briribex.ml.MLAccuracy>.convert(value))
                .AddReturnConversion((briribex.ml.MLWinLoss value) => Reflector<briribex.ml.MLWinLoss>.convert(value))
                .AddReturnConversion((MBOPacketRecordWrapper[] value) => Utilities.make_2d_array(value.Select(x => x.to_object_array())));

  
            return base_config;
        }

        

        #region dynamically load assemblies for other reg functions.

        // NOTE: to excel, assemblies are cached and injected in to there internal cache.
        // So as soon as it is loaded, it becomes "available" in the private load context.

        void load_assemblies()
        {
            // If the load_assemblies key is absent this is null and nothing is loaded.
            var extra_dlls = System.Configuration.ConfigurationManager.AppSettings["load_assemblies"];

            if(extra_dlls != null)
            {
                // Names may be separated by semicolons, commas or spaces, so a path that contains
                // a space is split into separate entries. Empty entries are dropped.
                var assemblies = extra_dlls.Split(new char[] { ';', ',', ' ' },
                    StringSplitOptions.RemoveEmptyEntries);

                foreach (var a in assemblies)
                    Utilities.spark_load_assembly(a);
            }

            
        }
        #endregion


        // invoke CalculateFullRebuild on the application, if available
        public static void calculate_full_rebuild()
        {
            var dna_app = ExcelDnaUtil.Application;

            var tp = dna_app?.GetType();

            var method = tp?.GetMethod("CalculateFullRebuild",
                  BindingFlags.Instance | BindingFlags.Public);

            if (method != null)
                method.Invoke(dna_app, null);
        }


        /// <summary>
        /// Same late-bound pattern as calculate_full_rebuild, for CalculateFull.
        /// </summary>
        public static void calculate_full()
        {
            var dna_app = ExcelDnaUtil.Application;

            var tp =  dna_app?.GetType();

            var method = tp?.GetMethod("CalculateFull",
                  BindingFlags.Instance | BindingFlags.Public);

            if (method != null)
                method.Invoke(dna_app, null);
        }

    }
}
