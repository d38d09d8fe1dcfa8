/*
 * Defines a serializable ARGB color and a XAML markup extension that hands out named colors.
 * BRIRIBEXColor holds four bytes. It converts implicitly to and from WPF and System.Drawing
 * colors, brushes, a packed uint, a single gray byte and SettingsColor. It lightens or darkens by
 * round-tripping through HSL. BRIRIBEXColorExtension builds a static name-to-color table once, by
 * reflection over BRIRIBEXColors. For each XAML use it looks up Name, applies Lighten, Darken and
 * Alpha in that order, and returns a Color or a frozen Brush depending on the target property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

namespace pelvario.ui
{
	[ProtoBuf.ProtoContract(Name = "SerializableColorWrapper")]
	[Serializable]
	public class BRIRIBEXColor
	{
		/// <summary>
		/// The DefaultValue attributes match the values the parameterless constructor assigns, so A
		/// defaults to 255 and each channel to 128.
		/// </summary>
		[ProtoBuf.ProtoMember(2), DefaultValue((byte)255)]
		public byte A { get; private set; }

		[ProtoBuf.ProtoMember(4), DefaultValue((byte)128)]
		public byte B { get; private set; }

		[ProtoBuf.ProtoMember(6), DefaultValue((byte)128)]
		public byte R { get; private set; }

		[ProtoBuf.ProtoMember(8), DefaultValue((byte)128)]
		public byte G { get; private set; }

		public BRIRIBEXColor()
		{
			A = 255;

			B = 128;
			R = 128;
			G = 128;
		}
		public BRIRIBEXColor(byte gray)
		{
			A = 255;

			B = gray;
			R = gray;
			G = gray;
		}
		public BRIRIBEXColor(byte r, byte g, byte b)
		{
			A = 255;

			R = r;
			G = g;
			B = b;
		}
		public BRIRIBEXColor(byte a, byte r, byte g, byte b)
		{
			A = a;

			R = r;
			G = g;
			B = b;
		}
		public BRIRIBEXColor(System.Windows.Media.Color color)
		{
			A = color.A;

			R = color.R;
			G = color.G;
			B = color.B;
		}
		public BRIRIBEXColor(System.Drawing.Color color)
		{
			A = color.A;

			R = color.R;
			G = color.G;
			B = color.B;
		}
		public BRIRIBEXColor(byte alpha, BRIRIBEXColor color)
		{
			A = alpha;

			R = color.R;
			G = color.G;
			B = color.B;
		}
		/// <summary>
		/// BitConverter follows machine byte order; on a little-endian machine bytes[0] is the
		/// lowest byte. For example, 0x00FF8000 gives R=255, G=128, B=0. A zero alpha byte is read
		/// as 255, so a plain 0xRRGGBB value comes out opaque and a fully transparent color cannot
		/// be built this way.
		/// </summary>
		public BRIRIBEXColor(uint source)
		{
			byte[] bytes = BitConverter.GetBytes(source);

			A = bytes[3] == 0 ? (byte)255 : bytes[3];

			R = bytes[2];
			G = bytes[1];
			B = bytes[0];
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (obj is BRIRIBEXColor color)
				return color.A == A && color.B == B && color.R == R && color.G == G;
			else if (obj is System.Windows.Media.Color wc)
				return wc.A == A && wc.B == B && wc.R == R && wc.G == G;
			else if (obj is System.Drawing.Color dc)
				return dc.A == A && dc.B == B && dc.R == R && dc.G == G;

			return false;
		}
		/// <summary>
		/// Uses the packed ARGB value, so two BRIRIBEXColor instances that compare equal also hash
		/// equal.
		/// </summary>
		public override int GetHashCode() => (int)ToUint();

		public uint ToUint()
		{
			// Packs A, R, G and B from the high byte down. For example, A=255, R=16, G=32, B=48
			// gives 0xFF102030.
			return (uint)A << 24 | (uint)R << 16 | (uint)G << 8 | B;
		}

		public enum LightenMethod
		{
			Absolute,
			Relative
		}

		/// <summary>
		/// Lightness from to_hsl is in percent. Relative scales it by value percent, so L=40 with
		/// value 25 becomes 50; Absolute adds value points. to_rgb clamps the new lightness to
		/// 0..100. The result uses the three-byte constructor, so its alpha is always 255.
		/// </summary>
		public BRIRIBEXColor lighten(int value, LightenMethod method = LightenMethod.Relative)
		{
			var hsl = to_hsl();

			double l = hsl.Item3;

			if (method == LightenMethod.Relative)
				l += l * value / 100;
			else
				l += value;

			var rgb = to_rgb(hsl.Item1, hsl.Item2, l);
			byte r = (byte)rgb.Item1;
			byte g = (byte)rgb.Item2;
			byte b = (byte)rgb.Item3;

			return new BRIRIBEXColor(r, g, b);
		}
		public BRIRIBEXColor darken(int value, LightenMethod method = LightenMethod.Relative)
		{
			// Negates the amount, so a relative darken of 25 on L=40 gives 30.
			return lighten(value * -1, method);
		}
		/// <summary>
		/// Scales each channel directly without HSL; the byte cast truncates, e.g. 201 * 0.75 =
		/// 150.75 becomes 150.
		/// </summary>
		public static (byte, byte, byte) darken2(byte r, byte g, byte b, double darker = 0.75)
		{
			return ((byte)(r * darker), (byte)(g * darker), (byte)(b * darker));
		}

		#region C# buildin color conversion
		public static implicit operator System.Drawing.Color(BRIRIBEXColor x)
		{
			// A null color converts to Gray instead of throwing; the WPF Color conversion below
			// does the same.
			return x == null ? System.Drawing.Color.Gray :
				System.Drawing.Color.FromArgb(x.A, x.R, x.G, x.B);
		}
		public static implicit operator BRIRIBEXColor(System.Drawing.Color x)
		{
			return new BRIRIBEXColor(x);
		}
		public static implicit operator System.Windows.Media.Color(BRIRIBEXColor x)
		{
			return x == null ? System.Windows.Media.Colors.Gray :
				System.Windows.Media.Color.FromArgb(x.A, x.R, x.G, x.B);
		}
		public static implicit operator BRIRIBEXColor(System.Windows.Media.Color x)
		{
			return new BRIRIBEXColor(x);
		}
		public static implicit operator System.Windows.Media.Brush(BRIRIBEXColor x)
		{
			System.Windows.Media.SolidColorBrush scb = new System.Windows.Media.SolidColorBrush(
				System.Windows.Media.Color.FromArgb(x.A, x.R, x.G, x.B));
			// Freezing makes the brush read-only, so WPF can share it across threads.
			scb.Freeze();
			return scb;
		}
		public static implicit operator BRIRIBEXColor(System.Windows.Media.SolidColorBrush x)
		{
			return new BRIRIBEXColor(x.Color);
		}
		#endregion

		#region BRIRIBEX build-in color conversion
		public static implicit operator BRIRIBEXColor(byte x)
		{
			return new BRIRIBEXColor(x);
		}
		public static implicit operator uint(BRIRIBEXColor x)
		{
			return x.ToUint();
		}
		public static implicit operator BRIRIBEXColor(uint x)
		{
			return new BRIRIBEXColor(x);
		}
		public static implicit operator BRIRIBEXColor(SettingsColor x)
		{
			return new BRIRIBEXColor((byte)x.A, (byte)x.R, (byte)x.G, (byte)x.B);
		}
		public static implicit operator SettingsColor(BRIRIBEXColor x)
		{
			return new SettingsColor { A = x.A, R = x.R, G = x.G, B = x.B };
		}
		#endregion

		/// <summary>
		/// Returns hue in degrees (0..360) and saturation and lightness in percent. For a gray, min
		/// equals max, so hue and saturation stay 0. Pure red (255,0,0) gives l=0.5, d=1,
		/// s=1/(1+0), h=0: that is (0°, 100, 50).
		/// </summary>
		private Tuple<double, double, double> to_hsl()
		{
			double r = R / 255d, g = G / 255d, b = B / 255d;
			double max = Math.Max(Math.Max(r, g), b), min = Math.Min(Math.Min(r, g), b);

			double h = 0, s = 0, l = (max + min) / 2d;
			double d = max - min;

			if (min != max)
			{
				s = l > 0.5 ? (d / (2d - max - min)) : (d / (max + min));

				// These checks are not chained with else, so when channels tie for the maximum the
				// later branch wins. For yellow (255,255,0) the green branch gives (0-1)/1+2=1,
				// which is 60°.
				if (max == r)
					h = (g - b) / d + (g < b ? 6 : 0);
				if (max == g)
					h = (b - r) / d + 2;
				if (max == b)
					h = (r - g) / d + 4;

				h /= 6d;


				h *= 360;
				s *= 100;
			}
			l *= 100;

			return Tuple.Create(h, s, l);
		}
		private Tuple<double, double, double> to_rgb(double h, double s, double l)
		{
			// Turns degrees into a 0..1 fraction of a turn and clamps the percentages to 0..1,
			// matching the units to_hsl produced.
			h = (h % 360) / 360d;
			s = Math.Min(1d, Math.Max(0d, s / 100d));
			l = Math.Min(1d, Math.Max(0d, l / 100d));

			double r, g, b;
			// Red and blue sample the hue a third of a turn ahead and behind green; hue() wraps
			// those offsets back into 0..1.
			r = hue(h + 1 / 3d, s, l) * 255;
			g = hue(h, s, l) * 255;
			b = hue(h - 1 / 3d, s, l) * 255;

			return Tuple.Create(r, g, b);
		}
		private double hue(double h, double s, double l)
		{
			// m1 and m2 are the lower and upper channel levels for this lightness and saturation;
			// for l=0.5 and s=1 they are 0 and 1. The hue position then picks a ramp between them
			// or a flat level.
			double m2 = l <= 0.5 ? l * (s + 1) : l + s - (l * s),
				m1 = l * 2 - m2;

			h = (h < 0) ? h + 1 : (h > 1) ? h - 1 : h;
			if (h * 6 < 1)
				return m1 + (m2 - m1) * h * 6;
			if (h * 2 < 1)
				return m2;
			if (h * 3 < 2)
				return m1 + (m2 - m1) * (2 / 3d - h) * 6;

			return m1;
		}
	}

	[MarkupExtensionReturnType(typeof(System.Object))]
	public class BRIRIBEXColorExtension : MarkupExtension
	{
		[ConstructorArgument("name")]
		public string Name { get; set; }

		public int Lighten { get; set; }
		public int Darken { get; set; }
		public int Alpha { get; set; }

		/// <summary>
		/// Keys are "Type.Property", "Type.Inner.Property" or a bare property name. Dictionary.Add
		/// throws on a duplicate key, which would make this static constructor fail.
		/// </summary>
		public static readonly Dictionary<string, BRIRIBEXColor> color_dictionary = new Dictionary<string, BRIRIBEXColor>();
		static BRIRIBEXColorExtension()
		{
			//load custom colors from BRIRIBEXColors class
			foreach (var type in typeof(BRIRIBEXColors).GetNestedTypes(BindingFlags.Static | BindingFlags.Public))
			{
				foreach (var p in type.GetProperties(BindingFlags.Static | BindingFlags.Public))
				{
					if (p.PropertyType == typeof(BRIRIBEXColor))
						BRIRIBEXColorExtension.color_dictionary.Add(APIExtensions.fmt("{0}.{1}", type.Name, p.Name), p.GetValue(null) as BRIRIBEXColor);
					else if (p.PropertyType == typeof(System.Windows.Media.Color))
						BRIRIBEXColorExtension.color_dictionary.Add(APIExtensions.fmt("{0}.{1}", type.Name, p.Name), (BRIRIBEXColor)(System.Windows.Media.Color)p.GetValue(null));
				}

				// At this second nesting level only properties typed BRIRIBEXColor are taken; WPF
				// Color properties are not converted here.
				foreach (var color_type in type.GetNestedTypes(BindingFlags.Static | BindingFlags.Public))
				{
					foreach (var p in color_type.GetProperties(BindingFlags.Static | BindingFlags.Public))
					{
						if (p.PropertyType == typeof(BRIRIBEXColor))
							BRIRIBEXColorExtension.color_dictionary.Add(APIExtensions.fmt("{0}.{1}.{2}", type.Name, color_type.Name, p.Name), p.GetValue(null) as BRIRIBEXColor);
					}
				}
			}
			//load standard C# colors from BRIRIBEXColors class
			foreach (var p in typeof(BRIRIBEXColors).GetProperties(BindingFlags.Static | BindingFlags.Public))
			{
				if (p.PropertyType == typeof(BRIRIBEXColor))
					BRIRIBEXColorExtension.color_dictionary.Add(p.Name, p.GetValue(null) as BRIRIBEXColor);
				else if (p.PropertyType == typeof(System.Windows.Media.Color))
					BRIRIBEXColorExtension.color_dictionary.Add(p.Name, (BRIRIBEXColor)(System.Windows.Media.Color)p.GetValue(null));
			}
		}

		public BRIRIBEXColorExtension() : this(null)
		{

		}
		public BRIRIBEXColorExtension(string name) : base()
		{
			Name = name;
		}

		/// <summary>
		/// Returns null without a service provider.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			if (serviceProvider == null)
				return null;

			var provideValueTarget = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));

			Type needType = null;
			// With no target property, a Color is returned. A DependencyProperty supplies its own
			// type. Otherwise needType stays null and a Brush is returned.
			if (provideValueTarget.TargetProperty == null)
				needType = typeof(System.Windows.Media.Color);
			else if (provideValueTarget.TargetProperty is System.Windows.DependencyProperty dp)
			{
				String name = dp.Name;
				needType = dp.PropertyType;
			}
			else
			{
				String name = (provideValueTarget.TargetProperty as PropertyInfo).Name;
			}

			BRIRIBEXColor value = null;
			if (color_dictionary.TryGetValue(this.Name, out value))
			{
				// Alpha is applied last because lighten and darken always return an opaque color.
				// A value of 0 means unset, so this path cannot request full transparency.
				if (Lighten != 0)
					value = value.lighten(Lighten);
				if (Darken != 0)
					value = value.darken(Darken);
				if (Alpha != 0)
					value = new BRIRIBEXColor((byte)Alpha, value.R, value.G, value.B);

				// Only a target typed exactly as Color gets a Color; every other target type,
				// including object, gets a frozen brush.
				if (needType != null && needType == typeof(System.Windows.Media.Color))
					return (System.Windows.Media.Color)value;

				return (System.Windows.Media.Brush)value;
			}

			// Reached when Name is not a key in color_dictionary.
			throw new ColorNotFoundException();
		}
	}
}
