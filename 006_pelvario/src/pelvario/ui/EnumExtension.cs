/*
 * Provides enum values to XAML. EnumBindingSourceExtension returns a list of an enum's values,
 * leaving out the names given in Except. When no Type is given, it instead waits for the target
 * Selector's SelectedValue and takes the enum type from that value. EnumExtension parses one named
 * value of a given enum type.
 */
using System;
using System.Windows.Markup;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace pelvario.ui
{
    public class EnumBindingSourceExtension : MarkupExtension
    {
        public EnumBindingSourceExtension() {}

        public EnumBindingSourceExtension(Type Type): this(Type,null) {}
      
        public EnumBindingSourceExtension(Type Type, string Except) 
        {
            this.Type = Type; 
            this.Except = Except;
        }

        #region Properties
        [ConstructorArgument("Type")]
        public Type Type { get; set; }
        [ConstructorArgument("Except")]
        public string Except { get; set; }
        #endregion

        #region MarkupExtension
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            
            if (Type == null)
            {
                // With no Type, the target must be a Selector. The property being set is captured
                // so the callback below can fill it later.
                var target = serviceProvider.GetTargetObj<Selector>();
                var target_prop = serviceProvider.GetTargetProperty();
                if(target != null)
                {
                    // When SelectedValue becomes non-null, its runtime type is stored in Type and
                    // the full value list from EnumHelper.get_values is written into the captured
                    // target property. Except is applied only on the direct path further down.
                    target.ObserveProperty(Selector.SelectedValueProperty, (s,e) =>
                         {
                             var val = target.GetValue(Selector.SelectedValueProperty);
                             if (val != null)
                             {
                                 Type = val.GetType();
                                 target.SetValue(target_prop, utility.EnumHelper.get_values(this.Type));
                             }
                         });
                }
                // Until the callback runs, the target gets an empty sequence.
                return Enumerable.Empty<object>();
            }
                

            var values = utility.EnumHelper.get_values(Type).Cast<object>();
            if (!string.IsNullOrEmpty(Except))
            {
                // Except is a space-separated list of names compared with each value's ToString,
                // ignoring case. For example, Except="none all" drops the values named None and
                // All, and repeated spaces are ignored.
                var except_vals = Except.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                values = values.Where(v => !except_vals.Any(ev => string.Equals(ev, v.ToString(), StringComparison.CurrentCultureIgnoreCase)));
            }
            
            // ToList runs the deferred filter once, so the target receives a fixed list.
            return values.ToList();
        }
        #endregion
    }

    public class EnumExtension : MarkupExtension
    {
        public EnumExtension()
        {
        }

        public EnumExtension(string Value)
        {
            this.Value = Value;
        }

        public EnumExtension(string Value, Type Type)
        {
            this.Value = Value;
            this.Type = Type;
        }

        #region Properties
        [ConstructorArgument("Type")]
        public Type Type { get; set; }
        [ConstructorArgument("Value")]
        public string Value { get; set; }
        #endregion

        #region MarkupExtension
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Type == null)
                throw new InvalidOperationException("EnumType must be specified");
            if (!Type.IsEnum)
                throw new ArgumentException("EnumType must be an enum");
            try
            {
                // Parsing ignores case. Enum.Parse also accepts comma-separated flag names and
                // numeric strings, so "1" returns the value with that number. A null or unknown
                // Value is rethrown as an ArgumentException that names the text and the enum type.
                return Enum.Parse(Type, Value, true);
            }
            catch (Exception ex)
            {
                throw new ArgumentException(APIExtensions.fmt("Unable to parse {0} as {1}", Value, Type.FullName), ex);
            }
        }
        #endregion
    }
    
}
