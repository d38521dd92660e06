/*
 * An empty class with only a parameterless constructor and no state.
 */
namespace VALLAREX.SIO.Client.Libraries
{
	public class Foo
	{
		public Foo()
		{
		}
	}
}
