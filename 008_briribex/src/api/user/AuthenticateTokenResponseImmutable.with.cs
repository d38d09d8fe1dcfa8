namespace briribex.api.user {
    public readonly partial struct AuthenticateTokenResponseImmutable {
      /// <summary>
      /// Constructs a deep immutable copy of the mutable instance, replacing any specified fields.
      /// </summary>
      public global::briribex.api.user.AuthenticateTokenResponseImmutable with(bool? is_valid = null /* protobuf: 1 */, string reason = null /* protobuf: 2 */, global::briribex.api.user.User user = null /* protobuf: 3 */) {
        AuthenticateTokenResponse __mutable = new AuthenticateTokenResponse();
        // A null argument keeps the current value, so this cannot clear a field.
        __mutable.IsValid = is_valid ?? _impl.IsValid;
        __mutable.Reason = reason ?? _impl.Reason;
        __mutable.User = user ?? _impl.User;
        // No copy is needed because this message is new and nothing else holds it.
        return new global::briribex.api.user.AuthenticateTokenResponseImmutable(__mutable, clone: false);
      }
    }
}
