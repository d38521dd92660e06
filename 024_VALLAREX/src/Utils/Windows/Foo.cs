/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace VALLAREX.Utils.Windows
{
	public class Foo
	{
		public Foo()
		{
		}
	}
}
