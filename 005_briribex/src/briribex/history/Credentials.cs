/*
 * Fills username and password from the first of three sources that applies. The first is a
 * credentials file in the configured data directory. The second is a copy under the working
 * directory's data_files folder, which is copied into the data directory first, but only in a dev
 * deployment. Otherwise the values come from two environment variables. The two file paths load
 * the values through read_from_file and return early.
 */
using briribex;
using briribex.api.core;
using briribex.config;
using pelvario.config;
using System;
using System.IO;

namespace briribex.history
{
    public partial class Credentials
    {
        private readonly LoggerContext _log;

        public string username { get; private set; } = "";
        public string password { get; private set; } = "";

        public Credentials()
        {
            _log = new LoggerContext(Log.ADBridge, "Credentials", null);
            var fileName = "WebAPI_credentials.txt";
            var currentDirectory = Environment.CurrentDirectory;
            _log.info($" Working directory: {currentDirectory}");
            var sourceFile = currentDirectory + "/data_files/" + fileName;
            _log.info($" Source file path: {sourceFile}");
            var dataDirectory = Configuration.get<briribex.config.System>().data_path;
            _log.info($" Data directory: {dataDirectory}");
            // data_path is joined by plain string concatenation, so it needs a trailing separator
            // for the file to land inside that directory.
            var dataFile = dataDirectory + "quarevia_logon/" + fileName;
            _log.info($" Data directory file path: {dataFile}");

            if (File.Exists(dataFile))
            {
                _log.info(" Data file exist, reading it");
                read_from_file(dataFile);
                return;
            }
            if (File.Exists(sourceFile) && Configuration.get<DeploymentType>().type == "dev")
            {
                _log.info(" Data file does not exist. Creating directory, if not exist");
                Directory.CreateDirectory(dataDirectory + "quarevia_logon/");
                _log.info(" Copying file to data dir");
                File.Copy(sourceFile, dataFile);
                _log.info(" Reading file from data dir");
                read_from_file(dataFile);
                return;
            }

            // An unset variable makes the property null rather than its empty-string default.
            username = Environment.GetEnvironmentVariable("SPARK_WebApiUserName");
            password = Environment.GetEnvironmentVariable("SPARK_WebApiPassword");
        }
    }
}
