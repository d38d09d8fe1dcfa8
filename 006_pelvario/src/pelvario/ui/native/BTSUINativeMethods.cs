/*
 * Declares P/Invoke bindings to three functions exported by the native libspark library so managed
 * code can call them.
 */
using System;
using System.Runtime.InteropServices;

namespace pelvario.ui.native
{
    public static class BTSUINativeMethods
    {
        [DllImport("libspark")]
        public static extern void enable_limits();
        [DllImport("libspark")]
        public static extern uint setup_process_job_object();

        /// <summary>
        /// CharSet.Unicode makes stack_id marshal as a UTF-16 string.
        /// </summary>
        [DllImport("libspark", CharSet = CharSet.Unicode)]
        public static extern void set_window_app_id(IntPtr hwnd, string stack_id);
    }
}
