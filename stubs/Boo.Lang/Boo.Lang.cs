// Stand-in for the one member of the UnityScript runtime (Boo.Lang) that src/ calls; NuGet serves no Boo.Lang.
namespace Boo.Lang
{
    public interface ICallable
    {
        object Call(object[] args);
    }
}
