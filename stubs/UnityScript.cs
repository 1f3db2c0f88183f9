// Stand-in for the two members of UnityScript's runtime (Boo.Lang) that the converted scripts
// call; NuGet serves no Boo.Lang.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>UnityScript's "+" where an operand is a string: the two operands joined as text.</summary>
		public static string op_Addition (object left, object right)
		{
			return string.Concat (left, right);
		}
	}
}

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length (string s) { return s.Length; }
		public static int get_length (System.Array a) { return a.Length; }
	}
}
