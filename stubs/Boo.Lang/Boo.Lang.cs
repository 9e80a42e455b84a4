// Stand-in for the two members of the UnityScript runtime (Boo.Lang) that src/ calls; NuGet serves no Boo.Lang.
using System.Reflection;

namespace Boo.Lang
{
    public interface ICallable
    {
        object Call(object[] args);
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Sets the public field or property of that name on the target by reflection.
        public static object SetProperty(object target, string name, object value)
        {
            FieldInfo field = target.GetType().GetField(name);
            if (field != null) field.SetValue(target, value);
            else target.GetType().GetProperty(name).SetValue(target, value);
            return value;
        }
    }
}
