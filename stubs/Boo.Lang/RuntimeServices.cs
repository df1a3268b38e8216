// Stand-in for Boo's runtime (Boo.Lang.dll, which Unity ships for UnityScript): only the member the scripts call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition (string lhs, string rhs)
		{
			return lhs + rhs;
		}
	}
}
