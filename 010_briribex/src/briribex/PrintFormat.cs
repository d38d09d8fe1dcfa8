/*
 * Declares two print format choices: ToString and Json.
 */
using Google.Protobuf;
using CommandLine;

namespace briribex {
  enum PrintFormat {
    ToString,
    Json
  };
}
