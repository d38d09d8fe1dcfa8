/*
 * Wraps any object in a dynamic proxy whose member reads and writes reach the target's instance
 * properties and fields, public or not, through reflection. as_public creates the proxy. Each
 * dynamic access looks up a property by name first and falls back to a field.
 */
using System;
using System.Reflection;
using System.Dynamic;

namespace pelvario.tests
{
    class MakePublic : DynamicObject
    {
        public object Target { get; private set; }
        BindingFlags _flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        Type _type;

        public MakePublic(object target)
        {
            this.Target = target;
            // The runtime type is captured once, so a null target throws here, and lookups see the
            // members of the object's actual type rather than its static type.
            this._type = target.GetType();
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            var member = _type.GetProperty(binder.Name, _flags);
            if (member != null)
            {
                member.SetValue(Target, value);
                return true;
            }
            var field = _type.GetField(binder.Name, _flags);
            if (field != null)
            {
                field.SetValue(Target, value);
                return true;
            }
            // Returning false leaves the dynamic binder to report the member as missing.
            return false;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            var member = _type.GetProperty(binder.Name, _flags);
            if (member != null)
            {
                result = member.GetValue(Target);
                return true;
            }
            var field = _type.GetField(binder.Name, _flags);
            if (field != null)
            {
                result = field.GetValue(Target);
                return true;
            }
            result = null;
            return false;
        }
    }


    public static class MakePublicExtension
    {
        public static dynamic as_public(this object me)
        {
            return new MakePublic(me);          
        }
    }
}
