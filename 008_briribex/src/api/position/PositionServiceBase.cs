/*
 * `PositionServiceBase` is an adapter for services that ignore authentication. Each token-taking
 * handler override drops the token and forwards to a token-free abstract overload, which
 * subclasses implement. The stream-access checks keep the base defaults, which authorize everyone.
 */
using System.Threading.Tasks;
using briribex.api.core;

#pragma warning disable 1591

namespace briribex.api.position {
	internal abstract class PositionServiceBase : AuthenticatedPositionServiceBase {
		public abstract Task<PositionServiceResponse> create_manual_fill (ManualFillBatch request);
		public abstract Task<PositionServiceResponse> update_manual_fill (ManualFillBatch request);
		public abstract Task<PositionServiceResponse> remove_manual_fill (ManualFillBatch request);
		public abstract Task<SecurityParametersBatchOpResponse> update_security_parameters (SecurityParametersBatchOp request);
		
		public PositionServiceBase(ServiceContext context, string qualifier = "") : base (context, qualifier) {
		}

		/// <summary>
		/// The token is discarded here. Any per-caller decision has to be made in an override of
		/// this method instead.
		/// </summary>
		public override Task<PositionServiceResponse> create_manual_fill(AuthTokenImmutable? token, ManualFillBatch request) {
			return create_manual_fill(request);
		}

		public override Task<PositionServiceResponse> update_manual_fill(AuthTokenImmutable? token, ManualFillBatch request) {
			return update_manual_fill(request);
		}

		public override Task<PositionServiceResponse> remove_manual_fill(AuthTokenImmutable? token, ManualFillBatch request) {
			return remove_manual_fill(request);
		}

		public override Task<SecurityParametersBatchOpResponse> update_security_parameters(AuthTokenImmutable? token, SecurityParametersBatchOp request) {
			return update_security_parameters(request);
		}
	}
}
#pragma warning restore 1591
