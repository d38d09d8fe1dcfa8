namespace pelvario.ui.utilities
{
	using System;
	using System.Collections.Generic;
	

	/// <summary>
	/// Simple value holder that on assignment will pass Value to the given assign action together with Target
	/// The caveat here is that the assign will not execute until the Target instance is assigned
	/// </summary>
	/// <typeparam name="Value">value being propagated to Target upon assignment</typeparam>
	/// <typeparam name="Target">target object that the value will get propagated to (a non null target)</typeparam>
	class LazyPropagator<Value, Target>
	{
		private readonly Action<Target,Value> _assign;
		private readonly IEqualityComparer<Value> _comparer;
		private readonly IEqualityComparer<Target> _target_comparer;
		
		private Value? _value;
		private Target _target;


		public LazyPropagator(Action<Target,Value> assign) : this(assign, default!) {}
		public LazyPropagator(Action<Target,Value> assign, Value? init) : this(assign, init, EqualityComparer<Value>.Default, EqualityComparer<Target>.Default) {}
		

		public LazyPropagator(Action<Target,Value> assign, Value? init, IEqualityComparer<Value> comparer, IEqualityComparer<Target> target_comparer) {
			_assign = assign;
			_value = init;
			_comparer = comparer;
			_target_comparer = target_comparer;
		}


		/// <summary>
		/// A new non-null target receives the current value at once, even the initial one. A target
		/// equal to the current one is not re-applied, and a null target only stops propagation.
		/// </summary>
		public Target target {
			get=>_target;
			set {
				if( _target_comparer.Equals(_target, value) )
					return;

				_target = value;
				if( null!=value ) {
					_assign(value, _value!);
				}
			}
		}


		public Value? value {
			get=>_value;
			// Equal values are ignored. A value set without a target is kept and applied when a
			// target arrives.
			set {
				if( _comparer.Equals(value, _value) )
					return;

				_value = value;
				if( null!=_target ) {
					_assign(_target, value!);
				}
			}
		}
	}
}
