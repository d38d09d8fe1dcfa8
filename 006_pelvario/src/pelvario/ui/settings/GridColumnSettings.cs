/*
 * Holds the saved display settings of one grid column as an immutable value that protobuf-net can
 * store: identity, name, visibility, collapse state, font and background overrides, width,
 * alignment and offset. The optional overrides are kept in wrapper types so that "no override" can
 * be written and read back. Changes go through with(), which returns a new instance. Equality and
 * hashing cover every field, so instances compare by content and can serve as keys.
 */
namespace pelvario.ui.settings
{
	using pelvario.ui.shell;
	using pelvario.ui.utility;
	using System;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Media;
	using briribex.proto;
	using ProtoBuf;
	using spark;
	using briribex.utils;

	[ProtoContract]
	class GridColumnSettings : IEquatable<GridColumnSettings>
	{
		/// <summary>
		/// The member numbers are the wire tags, so renumbering one breaks reading settings stored
		/// earlier.
		/// </summary>
		[ProtoMember(1)]
		readonly string _id;
		[ProtoMember(2)]
		readonly string _display_name;
		[ProtoMember(3), DefaultValue(_default_is_visible)]
		readonly bool _is_visible;
		[ProtoMember(4), DefaultValue(_default_is_collapsed)]
		readonly bool _is_collapsed;
		[ProtoMember(5)]
		readonly NullableFontWeightProto _font_weight_override;
		[ProtoMember(6)]
		readonly NullableColorProto _font_color_override;
		[ProtoMember(7), DefaultValue(_default_width)]
		readonly double _width;
		[ProtoMember(8), DefaultValue(_default_horizontal_alignment)]
		readonly HorizontalAlignment _horizontal_alignment;
		[ProtoMember(9), DefaultValue(_default_horizontal_offset)]
		readonly double _horizontal_offset;
		[ProtoMember(10)]
		readonly NullableColorProto _background_color_override;

		const bool _default_is_visible = true;
		const bool _default_is_collapsed = false;
		const double _default_width = 80.0;
		const double _default_horizontal_offset = 0.0;
		const HorizontalAlignment _default_horizontal_alignment = HorizontalAlignment.Left;

		/// <summary>
		/// protobuf-net does not write a member whose value equals its DefaultValue, so on reading
		/// that member is never set. This constructor supplies those values instead; for example, a
		/// width of 80 comes back as 80 only because it is assigned here.
		/// </summary>
		public GridColumnSettings()
		{
			_is_visible = _default_is_visible;
			_is_collapsed = _default_is_collapsed;
			_width = _default_width;
			_horizontal_alignment = _default_horizontal_alignment;
			_horizontal_offset = _default_horizontal_offset;
		}

		/// <summary>
		/// Each override is wrapped here, so the three wrapper fields are set by this constructor
		/// even when no override is given.
		/// </summary>
		public GridColumnSettings(string id, 
			string display_name = null, 
			bool is_visible = _default_is_visible,
			bool is_collapsed = _default_is_collapsed, 
			FontWeight? font_weight_override = null,
			Color? font_color_override = null, 
			double width = _default_width,
			HorizontalAlignment horizontal_alignment = _default_horizontal_alignment,
			double horizontal_offset = _default_horizontal_offset,
			Color? background_color_override = null)
		{
			this._id = id;
			this._display_name = display_name;
			this._is_visible = is_visible;
			this._is_collapsed = is_collapsed;
			this._font_weight_override = new NullableFontWeightProto(font_weight_override);
			this._font_color_override = new NullableColorProto(font_color_override);
			this._width = width;
			this._horizontal_alignment = horizontal_alignment;
			this._horizontal_offset = horizontal_offset;
			this._background_color_override = new NullableColorProto(background_color_override);
		}

		public string id => _id;

		public bool is_visible => _is_visible;

		public bool is_collapsed => _is_collapsed;

		public FontWeight? font_weight_override => _font_weight_override.value;

		public Color? font_color_override => _font_color_override.value;

		public Color? background_color_override => _background_color_override.argb;

		public double width => _width;

		public HorizontalAlignment horizontal_alignment => _horizontal_alignment;

		public double horizontal_offset => _horizontal_offset;

		public string display_name => _display_name;

		/// <summary>
		/// Every argument left null keeps the current value, so with(width: 120) copies all fields
		/// and changes only the width. The id never changes, and because null means "keep",
		/// display_name cannot be set back to null this way.
		/// </summary>
		public GridColumnSettings with(
			string display_name = null,
			bool? is_visible = null,
			bool? is_collapsed = null,
			NullableFontWeightProto? font_weight_override = null,
			NullableColorProto? font_color_override = null,
			double? width = null,
			HorizontalAlignment? horizontal_alignment = null,
			double? horizontal_offset = null,
			NullableColorProto? background_color_override = null)
		{
			return new GridColumnSettings(
				_id,
				display_name: display_name ?? this.display_name,
				is_visible: is_visible ?? this.is_visible,
				is_collapsed: is_collapsed ?? this.is_collapsed,
				font_weight_override: (font_weight_override ?? _font_weight_override).value,
				font_color_override: (font_color_override ?? _font_color_override).value,
				width: width ?? this.width,
				horizontal_alignment: horizontal_alignment ?? this.horizontal_alignment,
				horizontal_offset: horizontal_offset ?? this.horizontal_offset,
				background_color_override: (background_color_override ?? _background_color_override).argb
				);
		}

		/// <summary>
		/// A null other gives false; otherwise every field must match, and the nullable overrides
		/// use Nullable equality, so two missing overrides count as equal.
		/// </summary>
		public bool Equals(GridColumnSettings other)
		{
			if(other != null)
			{
				if(id == other.id && display_name == other.display_name && is_visible == other.is_visible && is_collapsed == other.is_collapsed)
				{
					if (font_weight_override.Equals(other.font_weight_override))
					{
						if (font_color_override.Equals(other.font_color_override))
						{
							if (background_color_override.Equals(other.background_color_override) && width == other.width && horizontal_alignment == other.horizontal_alignment && horizontal_offset == other.horizontal_offset)
							{
								return display_name == other.display_name;
							}
						}
					}
				}
			}
			return false;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as GridColumnSettings);
		}

		public override int GetHashCode()
		{
			// Hashes the same fields that Equals compares, so equal settings give equal hashes; a
			// null display name contributes 0.
			return EqualityComparer.aggregate_hash(
				id.GetHashCode(),
				display_name?.GetHashCode() ?? 0,
				is_visible.GetHashCode(),
				is_collapsed.GetHashCode(),
				font_weight_override.GetHashCode(),
				font_color_override.GetHashCode(),
				background_color_override.GetHashCode(),
				width.GetHashCode(),
				horizontal_alignment.GetHashCode(),
				horizontal_offset.GetHashCode(),
				display_name?.GetHashCode() ?? 0);
		}

		public override string ToString()
		{
			return $"id: {id} display_name: {display_name}";
		}
	}
}
