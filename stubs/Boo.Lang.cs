// Stand-in for Boo's runtime (Boo.Lang.Runtime): the addition FPS.cs calls, which joins its operands as text.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object op_Addition(object left, object right) {
			return string.Concat(left, right);
		}
	}
}
