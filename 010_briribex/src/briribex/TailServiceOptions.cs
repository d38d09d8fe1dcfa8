/*
 * Holds the options of the tail verb, filled from the command line by the CommandLine parser
 * through the Verb and Option attributes; only method is required, and any other option left out
 * stays null or false.
 */
using System.Data.SqlTypes;
using System.Dynamic;
using CommandLine;
using Newtonsoft.Json;
using briribex.api.core;
using briribex.api.admin;
using briribex.test;

namespace briribex
{
    [Verb("tail", HelpText = "'console dsqa'")]
    class TailServiceOptions
    {
        /// <summary>
        /// Expected as ServiceName.Method, with the service and method qualifiers passed as
        /// separate options.
        /// </summary>
        [Option('m', "method", Required = true, HelpText = "'[ServiceName].[Method]' to call")]
        public string method { get; set; }
        [Option('q', "qualifier", Required = false, HelpText = "Service Qualifier")]
        public string qualifier { get; set; }
        [Option('w', "method_qualifier", Required = false, HelpText = "Method Qualifier")]
        public string method_qualifier { get; set; }
        [Option('t', "time", HelpText = "Include timestamp")]
        public bool time { get; set; }
        [Option("path", HelpText = "Path inside the row to use for display. Ex: 'Id' or 'Name' ")]
        public string path { get; set; }
        [Option('a', "all", HelpText = "Include 'all' rows on every print")]
        public bool all { get; set; }
        [Option('j', "json", HelpText = "Format rows as json")]
        public bool json { get; set; }
        [Option('u', "user", HelpText = "user for entitled streams")]
        public string user { get; set; }
        [Option('p', "pass", HelpText = "password for entitled streams")]
        public string pass { get; set; }
    }
}
