namespace VALLAREX.Windows
{
	public class Foo 
	{
		public Foo()
		{
		}
	}
}
