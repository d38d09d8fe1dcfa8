/*
 * Holds either a value or an ApiError code; success means the code is Success. Reading value on a
 * failure throws ApiException with the code's message when T is a value type, and returns null for
 * reference types, so callers should test success first.
 */
namespace briribex.api.core
{
    public struct Result<T>
    {
        private readonly T _result;
        private readonly ApiError _code;

        public Result(T v)
        {
            _result = v;
            _code = ApiError.Success;
        }

        public Result(ApiError code)
        {
            _code = code;
            _result = default(T);
        }

        /// <summary>
        /// Codes without a case here map to "Unknown error".
        /// </summary>
        private string error_string(ApiError code)
        {
            switch(code)
            {
                case ApiError.Success          : return "Success";
                case ApiError.NoServer         : return "No server found.";
                case ApiError.ServerDisconnect : return "Server disconnected.";
                case ApiError.MissingMethod    : return "Method not found.";
                case ApiError.ServerFault      : return "Server error.";
                case ApiError.AccessDenied     : return "Access denied";
                default                        : return "Unknown error";
            }
        }

        /// <summary>
        /// For example, a failed Result&lt;int&gt; throws on value, while a failed
        /// Result&lt;StreamAccessResponse&gt; gives null.
        /// </summary>
        public T value
        {
            get
            {
                if (success)
                {
                    return _result;
                }
                else if (typeof(T).IsValueType)
                {
                    throw new ApiException(error_message);
                }
                else
                {
                    return default(T);
                }
            }
        }

        public bool success
        {
            get { return _code == ApiError.Success; }
        }

        public ApiError code { get { return _code; } }

        public string error_message { get { return error_string(_code); } }
    }
}
