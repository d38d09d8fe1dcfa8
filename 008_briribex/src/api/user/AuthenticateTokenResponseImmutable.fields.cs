/*
 * Exposes read-only properties that read straight from the wrapped response message; User throws
 * when the field is unset, so callers check HasUser first.
 */
namespace briribex.api.user {
    public readonly partial struct AuthenticateTokenResponseImmutable {
        /// <summary>presence field accessors.</summary>
        public bool IsValid {
            get { return _impl.IsValid; }
        }
        

        /// <summary>presence field accessors.</summary>
        public string Reason {
            get { return _impl.Reason; }
        }

        /// <summary>presence field accessors.</summary>
        public global::briribex.api.user.UserImmutable User {
            // Throws when unset; otherwise converts the stored User to a nullable UserImmutable
            // and unwraps it.
            get { if (_impl.User == null) throw new System.NullReferenceException("User"); return ((System.Nullable<global::briribex.api.user.UserImmutable>)_impl.User).Value; }
        }

        /// <summary>presence field accessors.</summary>
        public bool HasUser {
            get { return _impl.User != null; }
        }
    }
}
