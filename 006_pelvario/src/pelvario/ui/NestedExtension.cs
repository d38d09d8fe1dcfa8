/*
 * Resolves a nested type from a dotted XAML path such as "local:Outer.Inner". The XAML type
 * resolver handles the first segment, and each later segment is looked up as a public or
 * non-public nested type.
 */
using System;
using System.Windows.Markup;
using System.Reflection;

namespace pelvario.ui {
	[MarkupExtensionReturnType(typeof(Type))]
	public class NestedExtension : MarkupExtension {
		public NestedExtension () { }
		public NestedExtension (string Type) { this.Type = Type; }

		public string Type { get; set; }

		public override object ProvideValue (IServiceProvider serviceProvider) {
			var resolver = serviceProvider.GetService(typeof(IXamlTypeResolver)) as IXamlTypeResolver;
			// Without an IXamlTypeResolver service, the extension object itself is returned
			// instead of a Type.
			if (resolver == null) return this;

			var parts = Type.Split('.');
			var res = resolver.Resolve(parts[0]);
			for (int i = 1 ; i < parts.Length ; ++i) res = res.GetNestedType(parts[i], BindingFlags.Public | BindingFlags.NonPublic);
			return res;
		}
	}

}
