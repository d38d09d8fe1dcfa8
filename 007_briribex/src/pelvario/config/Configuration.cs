/*
 * Supplies typed configuration objects from the native libspark library, each stored as a protobuf
 * blob keyed by the type's full name. The first get call initializes the native side under
 * config_lock. A failed initialization leaves the state at Error, and get then returns freshly
 * constructed default objects instead of retrying. try_initialize and initialize_for_test run
 * initialization again explicitly.
 */
using ProtoBuf;
using briribex;
using briribex.config;
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace pelvario.config {
public static class Configuration
{
    [DllImport("libspark", EntryPoint="get_buffer")]
    private static extern IntPtr raw_get_buffer(string key_name, ref int length);

    [DllImport("libspark", EntryPoint="initialize_nothrow")]
    private static extern bool initialize_nothrow(StringBuilder buffer, int length);

    [DllImport("libspark", EntryPoint="initialize_for_test")]
    private static extern void raw_initialize_for_test(string buffer);
    
    [DllImport("libspark", EntryPoint="reset")]
    private static extern void reset();
    
    [DllImport("libspark", EntryPoint="configcheck")]
    internal static extern void configcheck(int count, string[] args);

    private static object config_lock = new object();

    enum State { Uninitialized, Error, OK };
    private static State _state = State.Uninitialized;
    private static Dictionary<string, object> _cache = new Dictionary<string, object>();

    /// <summary>
    /// A missing key, a zero length or the Error state all yield new T(), so callers receive
    /// default settings rather than an exception.
    /// </summary>
    public static T get<T>() where T: new()
    {
        byte[] buffer = get_buffer(typeof(T).FullName);
        if (buffer == null)
            return new T();
        return Serializer.Deserialize<T>(new MemoryStream(buffer));
    }

    // Exception: ApplicationException
    public static void initialize()
    {
        // Calls after a success do nothing; an ApplicationException from init sets the state to
        // Error and is rethrown to the caller.
        if (_state == State.OK)
            return;
        try
        {
            BRIRIBEX.init();
        } catch (ApplicationException)
        {
            _state = State.Error;
            throw;
        }
        _state = State.OK;
    }
    
    // ❗️ Not thread safe❗️
    public static void initialize_for_test(string config = "")
    {
        raw_initialize_for_test(config);
        BRIRIBEX.init();
        _state = State.OK;
    }

    /// <summary>
    /// On failure the message comes back through error and _state keeps the value it had before.
    /// </summary>
    public static bool try_initialize(out string error)
    {
        // This resets the native side. _state is set to OK only when init succeeds.
        reset();
        try
        {
            BRIRIBEX.init();
        } catch (ApplicationException e)
        {
            error = e.Message;
            return false;
        }
        error = string.Empty;
        _state = State.OK;
        return true;
    }

    private static byte[] get_buffer(string key_name)
    {
        lock(config_lock)
        {
            if (_state == State.Uninitialized)
                initialize();
            
            if (_state == State.Error)
                return null;
            
            // The native call reports the blob size through length; a positive size is copied into
            // a new managed array, and any other size returns null.
            int length = 0;
            IntPtr result_buffer = raw_get_buffer(key_name, ref length);
            if (length > 0)
            {
                byte[] result = new byte[length];
                Marshal.Copy(result_buffer, result, 0, length);
                return result;
            }
            return null;
        }
    }
}
}
