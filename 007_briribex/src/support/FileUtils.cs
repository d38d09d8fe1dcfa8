/*
 * File helpers for deletion, gzip reading, in-place gzip and pruning; the last two delete through
 * try_delete.
 */
using System.Linq;

namespace briribex.support;

static class FileUtils
{
  /// <summary>
  /// Also returns true when nothing exists at path; directories are removed with their contents.
  /// </summary>
  public static bool try_delete(string path)
  {
    try
    {
      if (System.IO.File.Exists(path))
      {
        System.IO.File.Delete(path);
      }
      else if (System.IO.Directory.Exists(path))
      {
        System.IO.Directory.Delete(path, true);
      }
    }
    catch
    {
      return false;
    }

    return true;
  }

  public static Google.Protobuf.ByteString read_and_gzip(string path)
  {
    if (System.IO.File.Exists(path))
    {
      try
      {
        using var fsin = System.IO.File.Open(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
        using var bytes = new System.IO.MemoryStream();
        // leaveOpen keeps the MemoryStream alive after Close flushes the gzip trailer; only Length
        // bytes are copied because GetBuffer can be longer.
        using (var gz = new System.IO.Compression.GZipStream(bytes, System.IO.Compression.CompressionMode.Compress, true))
        {
          fsin.CopyTo(gz);
          gz.Close();

          return Google.Protobuf.ByteString.CopyFrom(bytes.GetBuffer(), 0, (int)bytes.Length);
        }
      }
      catch (System.Exception err)
      {
        Log.Gen.error($"Failed to read file '{path}' -- {err.Message}");
        return Google.Protobuf.ByteString.Empty;
      }
    }

    return Google.Protobuf.ByteString.Empty;
  }

  public static string gzip_file_in_place(string file)
  {
    if (System.IO.File.Exists(file))
    {
      var zipPath = file + ".gz";
      // File.Create truncates any existing .gz; the original is deleted only after the streams
      // close, and a failed delete is not reported.
      using (var from_file = System.IO.File.OpenRead(file))
      using (var to_stream = System.IO.File.Create(zipPath))
      using (var gZipStream = new System.IO.Compression.GZipStream(to_stream, System.IO.Compression.CompressionMode.Compress))
      {
        from_file.CopyTo(gZipStream);
      }

      FileUtils.try_delete(file);
      return zipPath;
    }
    return null;
  }

  public static void keep_n_matching_files(string directory, string pattern, int count)
  {
    if (System.IO.Directory.Exists(directory))
    {
      // Newest first, so Skip(count) keeps the count most recent matches; count 0 deletes every
      // match.
      foreach (var name in System.IO.Directory.GetFiles(directory, pattern)
          .Select(f => new { name = f, modified = System.IO.File.GetLastWriteTimeUtc(f) })
          .OrderBy(f => f.modified)
          .Reverse()
          .Skip(count)
      )
      {
        FileUtils.try_delete(name.name);
      }
    }
  }

}
