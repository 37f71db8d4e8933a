/*
 * Holds one shared static flag, false until some code sets it.
 */
namespace MiniSqlQuery.Core.Commands {

	public static class Context {
		public static bool Error { get; set; }
	}
}
